/*
 * Describes one module inside a package with its type, id, name and value, an access count, and
 * its own validity in days.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainPackageModuleList
    {
        public string ModuleType { get; set; }
        public long moduleID { get; set; }
        public string moduleName { get; set; }
        public string moduleValue { get; set; }
        public int noOfTimeAccess { get; set; }
        public int validityInDays { get; set; }
    }
}
