namespace Galravia.API.Entity.Admin.Report
{
    public class ClassroomTrainingBO : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string BatchIds { get; set; }
        public string BatchName { get; set; }
        public string CategoryIDs { get; set; }
        public string TopicIDs { get; set; }
        public string Level { get; set; }
        public string TrainerName { get; set; }
        public string TrainerCode { get; set; }
        public string VenueIDs { get; set; }
        public string TrainingStatus { get; set; }
        public string TrainingType { get; set; }
        public string TrainingStartDate { get; set; }
        public string TrainingEndDate { get; set; }
        public string UserAcceptanceRange { get; set; }
        public string EnrolRange { get; set; }
        public string NominationRange { get; set; }
        public string IsMandetory { get; set; }
        public string TrainingBatchType { get; set; }
        public string TrainingAcceptanceStatus { get; set; }
        public string ModeOfAttendance { get; set; }
        public string ReportBasedOn { get; set; }
        public string ReportType { get; set; }
        public string AssignedBy { get; set; }
    }
}
