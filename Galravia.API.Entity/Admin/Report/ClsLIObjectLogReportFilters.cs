/*
 * LI object log filters: object type, object IDs and a log date range, all strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLIObjectLogReportFilters : ClsCommonReportFilters
    {
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        public string LogDateRange { get; set; }
    }
}
