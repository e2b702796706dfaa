/*
 * A reply on a post, holding its own answer ID, a parent answer ID, the author, text, file and
 * domain.
 */
namespace Galravia.API.Entity.Forum
{
    public class ReplyModel
    {
        public long Ref_Post_ID { get; set; }
        public string Description { get; set; }
        public string FilePath { get; set; }
        public long AnsweredBy { get; set; }
        public long Ref_Answer_Id { get; set; }
        public long Parent_Answer_Id { get; set; }
        public long Ref_Domain_Id { get; set; }
    }
}
