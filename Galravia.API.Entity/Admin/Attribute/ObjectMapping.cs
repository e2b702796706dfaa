/*
 * One mapping between an attribute value and an object in a domain, with an Action string naming
 * the operation and a consider flag.
 */
namespace Galravia.API.Entity.Admin.Attribute
{
    public class ObjectMapping
    {
        public long DomainID { get; set; }
        public string AttributeCode { get; set; }
        public string AttributeDataCode { get; set; }
        public string ObjectCodeOrID { get; set; }
        public string ObjectType { get; set; }
        public string Action { get; set; }
        public bool isConsider { get; set; }
    }
}
