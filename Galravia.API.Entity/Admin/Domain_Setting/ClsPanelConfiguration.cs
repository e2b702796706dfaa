/*
 * Configures one panel in a domain with an identifier, name, API and child API URLs, an int size,
 * a string sequence, a login visibility flag, an active flag and a response.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsPanelConfiguration
    {
        public long DomainID { get; set; }
        public long PanelID { get; set; }
        public string PanelIdentifier { get; set; }
        public string PanelName { get; set; }
        public string APIUrl { get; set; }
        public string ChildAPIUrl { get; set; }
        public int PanelSize { get; set; }
        public string PanelSequence { get; set; }
        public bool ViewAfterLogin { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
