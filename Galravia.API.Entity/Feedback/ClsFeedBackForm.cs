/*
 * Defines a form container and a question row. ClsFeedBackForm, with a capital B, holds a list of
 * ClsFeedbackForm rows plus a FeedbackRating list. C# is case-sensitive, so the two names are
 * distinct types.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Feedback
{
    public class ClsFeedBackForm
    {
        public List<ClsFeedbackForm> FeedbackForm { get; set; }
        public List<FeedbackRating> FeedbackRating { get; set; }
    }

    /// <summary>
    /// Each row ties a question to its category and form through IDs, with sequence numbers that
    /// set category and question order.
    /// </summary>
    public class ClsFeedbackForm
    {
        public long Ref_FC_ID { get; set; }
        public long Ref_FF_ID { get; set; }
        public long Ref_FQ_ID { get; set; }
        public long Ref_CQM_ID { get; set; }
        public string Feedback_CategoryType { get; set; }
        public string Feedback_CategoryName { get; set; }
        public string Feedback_Question { get; set; }
        public string FeedBack_FormIndicator { get; set; }
        public string QuestionType { get; set; }
        public int Category_SequenceNo { get; set; }
        public int FQuestion_SequenceNo { get; set; }
        public bool CategoryViewOnFeedback { get; set; }
        public bool IsMandatory { get; set; }
    }
}
