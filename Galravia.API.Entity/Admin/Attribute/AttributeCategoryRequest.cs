/*
 * Wraps one AttributeCategory with the domain, the acting user code and an IsTest marker held as a
 * string.
 */
namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeCategoryRequest
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public string IsTest { get; set; }
        public AttributeCategory objAttributeCategory { get; set; }
    }
}
