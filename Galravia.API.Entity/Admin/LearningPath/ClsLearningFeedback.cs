/*
 * Describes one feedback item within a stage with rating and remark ID strings, name, actor and
 * audience, mandatory and open-text flags, active flag and response.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningFeedback
    {
        public long DomainID { get; set; }
        public long FeedbackID { get; set; }
        public long StageID { get; set; }
        public string RatingID { get; set; }
        public string RemarkID { get; set; }
        public string FeedbackName { get; set; }
        public string ActionBy { get; set; }
        public string VisibleTo { get; set; }
        public bool IsRemarkMandatory { get; set; }
        public bool IsRatingMandatory { get; set; }
        public bool RemarkOpenText { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
