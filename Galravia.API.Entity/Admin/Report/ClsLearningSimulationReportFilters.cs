namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLearningSimulationReportFilters : ClsCommonReportFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string ReportType { get; set; }
        public string ReportName { get; set; }
        public string TopicIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string AssignedDate { get; set; }
        public string procName { get; set; }
        public string CategoryIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string VenueIDs { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
    }
}
