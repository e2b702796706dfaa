/*
 * Ties one attachment string and its title to a question id.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentQuestionAttachment
    {
        public long qid { get; set; }
        public string attachment { get; set; }
        public string attachmentTitle { get; set; }
    }
}
