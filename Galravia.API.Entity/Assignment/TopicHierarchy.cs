/*
 * One topic node with parent id, name, image, description and an int IsAssignmentAvailable value.
 */
namespace Galravia.API.Entity.Assignment
{
    public class TopicHierarchy
    {
        public long Ref_Topic_ID { get; set; }
        public string Topic_Name { get; set; }
        public long Parent_ID { get; set; }
        public string Topic_image { get; set; }
        public string Topic_Description { get; set; }
        public int IsAssignmentAvailable { get; set; }
    }
}
