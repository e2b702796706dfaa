/*
 * Identifies a post to delete and records the reason given.
 */
namespace Galravia.API.Entity.Forum
{
    public class DeletePostModal
    {
        public long Ref_Post_ID { get; set; }
        public string ReasonForDeletion { get; set; }
    }
}
