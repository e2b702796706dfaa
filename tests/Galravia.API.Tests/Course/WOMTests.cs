/*
 * Checks the WOM layer, where customers, customer settings and packages each go through one
 * procedure. A @dbOperation code selects what that procedure does. Reads map rows into typed
 * lists, and saves pass the caller's operation code through. The manage calls are expected to send
 * "A" for both delete and activate, with the chosen action in @actionKey.
 */
using Galravia.API.DataAccessLayer.Admin.WOM;
using Galravia.API.Entity.Admin.WOM;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class WOMTests
    {
        private readonly WOMDataAccessLayer dal = Create<WOMDataAccessLayer>();
        /// <summary>
        /// Fixed dates let the datetime columns and parameters be compared exactly.
        /// </summary>
        private static readonly DateTime Enrolled = new DateTime(2026, 1, 2), Expires = new DateTime(2027, 1, 2);

        [Fact]
        public async Task CustomersAreListedSavedAndActedOn()
        {
            // The null Customer_Code cell is expected to map to a null Guid? rather than fail.
            Answer("dbo.ManageWOMCustomer", Table("Customer_Code:uniqueidentifier, CustomerName:nvarchar, EnrollmentDate:datetime, ExpiryDate:datetime, AccountManager:nvarchar, Is_Active:bit", new object[] { null, "Acme", Enrolled, Expires, "Bo", true }));
            var customer = (await dal.GetCustomer(3)).lstCustomer.Single();
            Assert.Equal(((Guid?)null, "Acme", Expires), (customer.Customer_Code, customer.CustomerName, customer.ExpiryDate));
            Assert.Equal(3L, Sent("dbo.ManageWOMCustomer")["@Ref_Domain_ID"]);

            Answer("dbo.ManageWOMCustomer");
            // With no result set answered, the save is expected to return -1. The operation code
            // "I" is passed through as given.
            Assert.Equal(-1L, await dal.SaveCustomer(new CustomerRequestInfo { Ref_Domain_ID = 3, UserCode = "u1", objCustomer = new Customer { Customer_Code = Code, CustomerName = "Acme", EnrollmentDate = Enrolled, ExpiryDate = Expires } }, "I"));
            Assert.Equal((Code, Enrolled, "I"), ((Guid)Sent("dbo.ManageWOMCustomer")["@Customer_Code"], (DateTime)Sent("dbo.ManageWOMCustomer")["@EnrollmentDate"], (string)Sent("dbo.ManageWOMCustomer")["@dbOperation"]));

            // No new answer is set, so the one registered for the save also covers this call.
            await dal.ManageCustomer(new CustomerRequestInfo { selectedCustomers = "c1,c2", actionKey = "DELETE" });
            Assert.Equal(("c1,c2", "DELETE", "A"), ((string)Sent("dbo.ManageWOMCustomer")["@selectedCustomers"], (string)Sent("dbo.ManageWOMCustomer")["@actionKey"], (string)Sent("dbo.ManageWOMCustomer")["@dbOperation"]));
        }

        [Fact]
        public async Task CustomerSettingsAreReadSavedAndActedOn()
        {
            Answer("dbo.ManageWOMCustomerSetting", One("CustomerSetting_Code:uniqueidentifier, CustomerSettingName:nvarchar, Customer_Code:uniqueidentifier, ConfigSettingName:nvarchar, CustomerName:nvarchar, Is_Active:bit", ("CustomerName", "Acme")));
            var setting = (await dal.GetCustomerSetting(3)).lstCustomerSetting.Single();
            Assert.Equal(("Acme", (Guid?)Code), (setting.CustomerName, setting.Customer_Code));

            Answer("dbo.ManageWOMCustomerSetting");
            await dal.SaveCustomerSetting(new CustomerSettingRequestInfo { Ref_Domain_ID = 3, UserCode = "u1", objCustomerSetting = new CustomerSetting { CustomerSettingName = "Theme", ConfigSettingName = "dark" } }, "U");
            // A setting with no customer code is expected to send DBNull for @Customer_Code.
            Assert.Equal(("Theme", (object)DBNull.Value, "U"), ((string)Sent("dbo.ManageWOMCustomerSetting")["@CustomerSettingName"], Sent("dbo.ManageWOMCustomerSetting")["@Customer_Code"], (string)Sent("dbo.ManageWOMCustomerSetting")["@dbOperation"]));

            await dal.ManageCustomerSetting(new CustomerSettingRequestInfo { selectedCustomerSettings = "s1", actionKey = "ACTIVE" });
            // The ACTIVE action is sent as dbOperation "A", the same code the DELETE actions use.
            Assert.Equal(("s1", "A"), ((string)Sent("dbo.ManageWOMCustomerSetting")["@selectedCustomerSettings"], (string)Sent("dbo.ManageWOMCustomerSetting")["@dbOperation"]));
        }

        [Fact]
        public async Task PackagesAreListedAndActedOn()
        {
            Answer("dbo.ManageWOMPackage", One("Package_Code:uniqueidentifier, CustomerName:nvarchar, ConfigSettingName:nvarchar, Customer_Code:uniqueidentifier, Course_Path:nvarchar, CourseName:nvarchar, Course_Code:bigint, Is_Active:bit", ("Course_Code", 57L)));
            var package = (await dal.GetPackage(3)).lstPackage.Single();
            // Course_Code comes back as a long, and Course_Path reads its column's default text.
            Assert.Equal((57L, "Course_Path"), (package.Course_Code, package.Course_Path));

            Answer("dbo.ManageWOMPackage");
            await dal.ManagePackage(new PackageRequestInfo { selectedPackages = "p1", actionKey = "DELETE" });
            Assert.Equal(("p1", "A"), ((string)Sent("dbo.ManageWOMPackage")["@selectedPackages"], (string)Sent("dbo.ManageWOMPackage")["@dbOperation"]));
        }
    }
}
