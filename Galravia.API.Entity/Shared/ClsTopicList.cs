/*
 * One topic entry; IsParent and IsContentAvailable are plain ints, not bools, so any value fits,
 * and ParentID is a long defaulting to 0.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsTopicList
    {
        public long Topic_ID { get; set; }
        public string Topic_Name { get; set; }
        public string Topic_image { get; set; }
        public string Topic_Description { get; set; }
        public int IsParent { get; set; }
        public int IsContentAvailable { get; set; }
        public long ParentID { get; set; }
    }
}
