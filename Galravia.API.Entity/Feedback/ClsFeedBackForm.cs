namespace Galravia.API.Entity.Feedback
{
    public class ClsFeedBackForm
    {
        public string FeedbackForm { get; set; }
        public string FeedbackRating { get; set; }
    }

    public class ClsFeedbackForm
    {
        public string Ref_FC_ID { get; set; }
        public string Ref_FF_ID { get; set; }
        public string Ref_FQ_ID { get; set; }
        public string Ref_CQM_ID { get; set; }
        public string Feedback_CategoryType { get; set; }
        public string Feedback_CategoryName { get; set; }
        public string Feedback_Question { get; set; }
        public string FeedBack_FormIndicator { get; set; }
        public string QuestionType { get; set; }
        public string Category_SequenceNo { get; set; }
        public string FQuestion_SequenceNo { get; set; }
        public string CategoryViewOnFeedback { get; set; }
        public string IsMandatory { get; set; }
    }
}
