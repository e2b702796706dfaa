/*
 * Filter criteria for template searches in one domain: mode, module codes, template keys, body
 * text and versions as strings, plus an isCompulsory flag.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class Templates_Model_ForFilters
    {
        public long refDomainID { get; set; }
        public string mode_Code { get; set; }
        public string module_Codes { get; set; }
        public string templateKeys { get; set; }
        public string searchInBody { get; set; }
        public string versions { get; set; }
        public bool isCompulsory { get; set; }
    }
}
