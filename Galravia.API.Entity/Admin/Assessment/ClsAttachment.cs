/*
 * Title and image string for one attachment, listed by both Question and
 * ClsQuestionsAndQuestionBank.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAttachment
    {
        public string attachmentTitle { get; set; }
        public string attachmentImage { get; set; }
    }
}
