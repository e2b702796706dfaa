/*
 * One prerequisite entry for a topic. ObjectSequence is an int defaulting to 0 and IsMandatory a
 * bool defaulting to false, so an unset entry has sequence 0 and is not mandatory.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserPrerequisiteObject
    {
        public long topicID { get; set; }
        public long PrerequisiteID { get; set; }
        public string PrerequisiteName { get; set; }
        public string ObjectType { get; set; }
        public string ObjectCodeOrID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectStatus { get; set; }
        public string ObjectCondition { get; set; }
        public int ObjectSequence { get; set; }
        public bool IsMandatory { get; set; }
    }
}
