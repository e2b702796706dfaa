namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class MissingData
    {
        public string Ref_Assignment_ID { get; set; }
        public string CourseStatus { get; set; }
        public string AssessmentStatus { get; set; }
        public string RawScore { get; set; }
        public string TotalAccessTime { get; set; }
        public string CourseCompletionDate { get; set; }
        public string LastAccessedDate { get; set; }
        public string Reason { get; set; }
        public string DomainID { get; set; }
    }
}
