/*
 * Attachment for a question keyed by qid, so several rows can belong to one question.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserAssessmentQuestionAttachment
    {
        public long qid { get; set; }
        public string attachment { get; set; }
        public string attachmentTitle { get; set; }
    }
}
