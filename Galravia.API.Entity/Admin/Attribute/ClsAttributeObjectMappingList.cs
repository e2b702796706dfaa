/*
 * One listed mapping between an attribute value and an object, with codes and display names for
 * both sides, the object type, and active and consider flags.
 */
namespace Galravia.API.Entity.Admin.Attribute
{
    public class ClsAttributeObjectMappingList
    {
        public string AttributeCode { get; set; }
        public string AttributeDataCode { get; set; }
        public string AttributeName { get; set; }
        public string AttributeDataName { get; set; }
        public string ObjectCodeOrID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public bool IsActive { get; set; }
        public bool isConsider { get; set; }
    }
}
