namespace Galravia.API.Entity.Admin.Report
{
    public class ClsTrainerLearningPathFilters : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string ReportType { get; set; }
        public string AssignmentIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string AssignmentStartDate { get; set; }
        public string CerficationDate { get; set; }
        public string TrainerCode { get; set; }
        public string AssignedBy { get; set; }
    }
}
