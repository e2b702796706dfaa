namespace Galravia.API.Entity.Report
{
    public class ClsLearningAssignmentBatchReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public long DomainID { get; set; }
        public string MasterDataIDs { get; set; }
        public string LearningAssignmentIDs { get; set; }
        public string AssignmentStartDate { get; set; }
        public string ReportType { get; set; }
    }
}
