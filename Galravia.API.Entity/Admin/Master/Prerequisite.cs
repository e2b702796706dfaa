/*
 * One prerequisite: domain and prerequisite keys, the object type and condition as strings, and
 * whether it is mandatory.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class Prerequisite
    {
        public long Ref_Domain_ID { get; set; }
        public long PrerequisiteID { get; set; }
        public string ObjectType { get; set; }
        public string ObjectCondition { get; set; }
        public bool IsMandatory { get; set; }
    }
}
