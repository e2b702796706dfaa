/*
 * Bundles a domain, a string of codes, an action and a response text.
 */
namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsManageCompetency
    {
        public long DomainID { get; set; }
        public string CPCodes { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
