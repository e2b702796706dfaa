/*
 * Wraps one AttributeMaster with the domain, the acting user code and a string IsTest marker.
 */
namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeMasterRequest
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public string IsTest { get; set; }
        public AttributeMaster objAttributeMaster { get; set; }
    }
}
