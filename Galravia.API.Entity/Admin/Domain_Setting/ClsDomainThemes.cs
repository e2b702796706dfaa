/*
 * Describes one theme available in a domain: its type and URL, primary and secondary colours as
 * strings, a thumbnail, a description and an active flag.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainThemes
    {
        public long domainID { get; set; }
        public long themeID { get; set; }
        public string themeName { get; set; }
        public string themeType { get; set; }
        public string themeUrl { get; set; }
        public string primaryColor { get; set; }
        public string secondaryColor { get; set; }
        public string themeThumbnail { get; set; }
        public string description { get; set; }
        public bool active_Flag { get; set; }
    }
}
