/*
 * Names one assessment with its topic, plus expired and active flags that both default to false.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentName
    {
        public long assessmentID { get; set; }
        public long topicID { get; set; }
        public string name { get; set; }
        public bool IsExpired { get; set; }
        public bool isActive { get; set; }
    }
}
