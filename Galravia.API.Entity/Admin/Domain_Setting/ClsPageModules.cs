/*
 * Ties a page to module ids held in one string, along with the creating and updating user ids.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsPageModules
    {
        public long PageID { get; set; }
        public string PageName { get; set; }
        public string ModuleID { get; set; }
        public long CREATED_BY { get; set; }
        public long LAST_UPDATED_BY { get; set; }
    }
}
