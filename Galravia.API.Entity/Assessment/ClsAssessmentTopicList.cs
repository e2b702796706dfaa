/*
 * Describes one topic node: parent id, name, image, description, int counts per status, and
 * IsParent and IsContentAvailable held as ints rather than bools.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentTopicList
    {
        public long Topic_ID { get; set; }
        public long ParentID { get; set; }
        public string Topic_Name { get; set; }
        public string Topic_image { get; set; }
        public string Topic_Description { get; set; }
        public int Completed { get; set; }
        public int InProgress { get; set; }
        public int NotDeclared { get; set; }
        public int UnderEvaluation { get; set; }
        public int NotStarted { get; set; }
        public int IsParent { get; set; }
        public int IsContentAvailable { get; set; }
    }
}
