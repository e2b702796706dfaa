/*
 * OJT report filters that are standalone rather than derived from ClsCommonReportFilters. They
 * repeat DomainID and the audience, master-data, report and search fields, then add OBPFCodes,
 * task status and CreatedFrom.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsOJTFilters
    {
        public long DomainID { get; set; }
        public string AudienceIDs { get; set; }
        public string MasterDataIDs { get; set; }
        public string ReportName { get; set; }
        public string ReportType { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string OBPFCodes { get; set; }
        public string TaskStatus { get; set; }
        public string CreatedFrom { get; set; }
    }
}
