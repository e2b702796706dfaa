/*
 * Pairs ManagerFeedBackID and Ref_FF_ID with a Period kept as text.
 */
namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsManagerFeedBackList
    {
        public long ManagerFeedBackID { get; set; }
        public long Ref_FF_ID { get; set; }
        public string Period { get; set; }
    }
}
