/*
 * Applies one action key and value to several selected codes packed into a single string; IsTest
 * here is a long, unlike the string IsTest in other requests.
 */
namespace Galravia.API.Entity.Admin.Attribute
{
    public class ManageActionRequest
    {
        public string selectedCodes { get; set; }
        public string actionKey { get; set; }
        public long Ref_Domain_ID { get; set; }
        public long IsTest { get; set; }
        public string actionValue { get; set; }
        public string UserCode { get; set; }
    }
}
