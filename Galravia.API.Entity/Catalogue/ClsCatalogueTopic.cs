/*
 * Describes one catalogue topic with its parent link. IsParent and IsContentAvailable are ints
 * rather than bools, so any integer value is accepted.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsCatalogueTopic
    {
        public long Topic_ID { get; set; }
        public long ParentID { get; set; }
        public int IsParent { get; set; }
        public string Topic_Name { get; set; }
        public string Topic_image { get; set; }
        public string Topic_Description { get; set; }
        public int IsContentAvailable { get; set; }
    }
}
