/*
 * One master-data entry for reports: its master's long ID and name, its own long ID and name, and
 * parent masters and parent ID as strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsMasterDataForReports
    {
        public long MasterID { get; set; }
        public string MasterName { get; set; }
        public long MasterDataID { get; set; }
        public string MasterDataName { get; set; }
        public string ParentMasters { get; set; }
        public string ParentID { get; set; }
    }
}
