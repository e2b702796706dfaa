/*
 * One user's result on one assessment of a batch session, with user, session and assessment fields
 * and int marks; ClsTrainingBatchSessionList holds these in its pre and post lists.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchAssessmentStatus
    {
        public string UserCode { get; set; }
        public string UserEmail { get; set; }
        public string UserName { get; set; }
        public string AssessmentType { get; set; }
        public long SessionID { get; set; }
        public int SessionOrderNo { get; set; }
        public string AssessmentName { get; set; }
        public string AssessmentStatus { get; set; }
        public int AssessmentMarks { get; set; }
    }
}
