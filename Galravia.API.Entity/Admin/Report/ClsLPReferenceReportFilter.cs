namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLPReferenceReportFilter : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string DocumentIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string ReferenceAttached { get; set; }
        public string ReferenceOrDocument { get; set; }
        public string ViewAndDownload { get; set; }
        public string ViewAndDownloadCount { get; set; }
        public string ActiveFlag { get; set; }
    }
}
