/*
 * Wraps the WOM stored procedures for customers, customer settings and packages in async methods.
 * Each method builds a DBParameterCollection and passes it to the shared MSSqlDBHelper. Reads map
 * the returned DataTable into entity lists; writes return the helper's ExecuteNonQuery value. Each
 * entity's procedure serves every call on it, and the parameter set picks the variant: reads send
 * only @Ref_Domain_ID, saves send the record fields plus a caller-chosen @dbOperation, and bulk
 * actions send a selection string, an action key and @dbOperation "A". Packages have only read and
 * bulk-action calls, and every helper call runs inside Task.Run on a thread-pool thread.
 */
using System.Data;
using Galravia.API.Entity.Admin.WOM;
using Galravia.API.DataHelper.DataHelper;

using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataAccessLayer.Admin.WOM
{
    public class WOMDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Kept only to construct the helper; no method reads it afterwards.
        /// </summary>
        private IConfiguration _configuration;
        /// <summary>
        /// Created once per instance and shared by every method, so all calls on one instance go
        /// through the same helper object.
        /// </summary>
        public MSSqlDBHelper objDBHelper;
        public WOMDataAccessLayer(IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;

            // Built eagerly so the instance is ready to query as soon as it is constructed; the
            // helper receives the same configuration this class was given.
            objDBHelper = new MSSqlDBHelper(_configuration);
        }

        public async Task<CustomerResponseInfo> GetCustomer(long Ref_Domain_ID)
        {
            // Result has three shapes: a null table gives a response with no list assigned, a
            // table with zero rows gives a response holding an empty list, and otherwise every row
            // is mapped to a Customer.
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = Ref_Domain_ID });
                List<Customer> lstCustomer = new List<Customer>();
                DataTable dt = new DataTable();
                // The DataTable created just above is replaced here, so only the helper's returned
                // table is used.
                dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[ManageWOMCustomer]", dBParameterCollection, CommandType.StoredProcedure));
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Customer_Code and the string columns accept DBNull, but Field<DateTime>
                        // and Field<bool> throw InvalidCastException on DBNull. A null
                        // EnrollmentDate, ExpiryDate or Is_Active in any row therefore fails the
                        // whole read.
                        lstCustomer = dt.AsEnumerable()
                        .Select(row => new Customer
                        {
                            Customer_Code = row.Field<Guid?>("Customer_Code"),
                            CustomerName = row.Field<string>("CustomerName"),
                            EnrollmentDate = row.Field<DateTime>("EnrollmentDate"),
                            ExpiryDate = row.Field<DateTime>("ExpiryDate"),
                            AccountManager = row.Field<string>("AccountManager"),
                            Is_Active = row.Field<bool>("Is_Active")
                        }).ToList();
                    }


                    // Returned even when no rows matched, so callers get an empty list here rather
                    // than an unassigned one.
                    return new CustomerResponseInfo { lstCustomer = lstCustomer };
                }
                return new CustomerResponseInfo();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<long> SaveCustomer(CustomerRequestInfo objRequest, string Flag)
        {
            // Stays 0 only if the call throws, and in that case it is never returned.
            long res = 0;

            try
            {
                // objRequest.objCustomer must be non-null; otherwise the parameter building below
                // throws NullReferenceException before the database is reached.
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequest.Ref_Domain_ID });
                dBParameterCollection.Add(new() { Name = "@Customer_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequest.objCustomer.Customer_Code });
                dBParameterCollection.Add(new() { Name = "@CustomerName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objCustomer.CustomerName });
                dBParameterCollection.Add(new() { Name = "@EnrollmentDate", ParamDirection = ParameterDirection.Input, Type = DbType.DateTime, Value = objRequest.objCustomer.EnrollmentDate });
                dBParameterCollection.Add(new() { Name = "@ExpiryDate", ParamDirection = ParameterDirection.Input, Type = DbType.DateTime, Value = objRequest.objCustomer.ExpiryDate });
                dBParameterCollection.Add(new() { Name = "@AccountManager", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objCustomer.AccountManager});
                dBParameterCollection.Add(new() { Name = "@Is_Active", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequest.objCustomer.Is_Active });
                dBParameterCollection.Add(new() { Name = "@Is_Deleted", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequest.objCustomer.Is_Deleted });
                // The caller's Flag is passed straight through; the procedure, not this method,
                // decides what each flag value does with the record fields.
                dBParameterCollection.Add(new() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                dBParameterCollection.Add(new() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.UserCode });
                // The helper's integer result is widened to long for the caller.
                res = await Task.Run(() =>  objDBHelper.ExecuteNonQuery("[dbo].[ManageWOMCustomer]", dBParameterCollection, CommandType.StoredProcedure));
                
            }
            catch
            {
                // A bare throw rethrows the caught exception with its original stack trace.
                throw;
            }
            return res;
        }

        public async Task<int> ManageCustomer(CustomerRequestInfo objRequestInfo)
        {
            // Returned as-is from the helper; this method does not interpret the count.
            int _result = 0;
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                
                // All chosen customers travel as one string; how it is split or parsed is up to
                // the procedure. No domain ID or UserCode is sent on this path.
                dBParameterCollection.Add(new() { Name = "@selectedCustomers", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCustomers });
                dBParameterCollection.Add(new() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                // Fixed "A" routes the procedure to its bulk-action branch, and actionKey selects
                // what is done to the listed customers.
                dBParameterCollection.Add(new() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                _result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageWOMCustomer]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return _result;
        }

        //Customer Setting 


        public async Task<long> SaveCustomerSetting(CustomerSettingRequestInfo objRequest, string Flag)
        {
            // Same pattern as SaveCustomer but against ManageWOMCustomerSetting;
            // objRequest.objCustomerSetting must be non-null, and Customer_Code ties the setting
            // to a customer.
            long res = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequest.Ref_Domain_ID });
                dBParameterCollection.Add(new() { Name = "@CustomerSetting_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequest.objCustomerSetting.CustomerSetting_Code });
                dBParameterCollection.Add(new() { Name = "@CustomerSettingName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objCustomerSetting.CustomerSettingName });
                dBParameterCollection.Add(new() { Name = "@Customer_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequest.objCustomerSetting.Customer_Code });
                dBParameterCollection.Add(new() { Name = "@ConfigSettingName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objCustomerSetting.ConfigSettingName });
                dBParameterCollection.Add(new() { Name = "@Is_Active", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequest.objCustomerSetting.Is_Active });
                dBParameterCollection.Add(new() { Name = "@Is_Deleted", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequest.objCustomerSetting.Is_Deleted });
                // As with customers, Flag is forwarded unchanged and the procedure interprets it.
                dBParameterCollection.Add(new() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                dBParameterCollection.Add(new() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.UserCode });
                res = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageWOMCustomerSetting]", dBParameterCollection, CommandType.StoredProcedure));
                
            }
            catch
            {
                throw;
            }
            return res;
        }

        public async Task<int> ManageCustomerSetting(CustomerSettingRequestInfo objRequestInfo)
        {
            // Bulk counterpart for settings: the selection string, actionKey and fixed "A" mirror
            // ManageCustomer exactly, with the setting procedure as target.
            int _result = 0;
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new() { Name = "@selectedCustomerSettings", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCustomerSettings });
                dBParameterCollection.Add(new() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                // Same "A" value as the customer and package bulk calls, so each procedure is
                // expected to treat it as the bulk-action branch.
                dBParameterCollection.Add(new() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                _result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageWOMCustomerSetting]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return _result;
        }

        public async Task<CustomerSettingResponseInfo> GetCustomerSetting(long Ref_Domain_ID)
        {
            // Same null versus empty-table handling as GetCustomer, applied to
            // ManageWOMCustomerSetting with only @Ref_Domain_ID sent.
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = Ref_Domain_ID });
                List<CustomerSetting> lstCustomerSetting = new List<CustomerSetting>();
                DataTable dt = new DataTable();
                dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[ManageWOMCustomerSetting]", dBParameterCollection, CommandType.StoredProcedure));
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // CustomerName is read back here although SaveCustomerSetting never sends
                        // it, so the procedure's result set must supply that column. A DBNull
                        // Is_Active throws InvalidCastException.
                        lstCustomerSetting = dt.AsEnumerable()
                        .Select(row => new CustomerSetting
                        {
                            CustomerSetting_Code = row.Field<Guid?>("CustomerSetting_Code"),
                            CustomerSettingName = row.Field<string>("CustomerSettingName"),
                            Customer_Code = row.Field<Guid?>("Customer_Code"),
                            ConfigSettingName = row.Field<string>("ConfigSettingName"),
                            CustomerName = row.Field<string>("CustomerName"),
                            Is_Active = row.Field<bool>("Is_Active")
                        }).ToList();
                    }


                    return new CustomerSettingResponseInfo { lstCustomerSetting = lstCustomerSetting };
                }
                return new CustomerSettingResponseInfo();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Package

        public async Task<int> ManagePackage(PackageRequestInfo objRequestInfo)
        {
            // Package bulk action with the same three-parameter shape as the customer and setting
            // versions; no save method exists for packages.
            int _result = 0;
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new() { Name = "@selectedPackages", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedPackages });
                dBParameterCollection.Add(new() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                // Fixed "A" selects the bulk branch of ManageWOMPackage, as it does in the other
                // two procedures.
                dBParameterCollection.Add(new() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                _result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageWOMPackage]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return _result;
        }

        public async Task<PackageResponseInfo> GetPackage(long Ref_Domain_ID)
        {
            // Same null versus empty-table handling as the other reads, using ManageWOMPackage.
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = Ref_Domain_ID });
                List<Package> lstPackage = new List<Package>();
                DataTable dt = new DataTable();
                dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[ManageWOMPackage]", dBParameterCollection, CommandType.StoredProcedure));
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Course_Code is read as non-nullable long and Is_Active as bool, so
                        // DBNull in either column throws InvalidCastException; the Guid? and
                        // string columns tolerate nulls.
                        lstPackage = dt.AsEnumerable()
                        .Select(row => new Package
                        {
                            Package_Code = row.Field<Guid?>("Package_Code"),
                            CustomerName = row.Field<string>("CustomerName"),
                            ConfigSettingName = row.Field<string>("ConfigSettingName"),
                            Customer_Code = row.Field<Guid?>("Customer_Code"),
                            Course_Path = row.Field<string>("Course_Path"),
                            CourseName = row.Field<string>("CourseName"),
                            Course_Code = row.Field<long>("Course_Code"),
                            Is_Active = row.Field<bool>("Is_Active")
                        }).ToList();
                    }


                    return new PackageResponseInfo { lstPackage = lstPackage };
                }
                return new PackageResponseInfo();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Present so callers can place the class in a using block; it releases nothing itself.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
