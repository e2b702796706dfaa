/*
 * Pairs a module id with its name.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainModules
    {
        public long moduleID { get; set; }
        public string moduleName { get; set; }
    }
}
