/*
 * Gathers a domain's file and hosting settings: its URL, abbreviation, file location, server
 * address, hosted zone id, application path, a Vimeo token and an API URL.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsFileUpload
    {
        public string DomainUrl { get; set; }
        public string Abbreviation { get; set; }
        public string File_Location { get; set; }
        /// <summary>
        /// A string rather than a bool, as is CDNRequired, so the code that reads it decides which
        /// values count.
        /// </summary>
        public string SFTPRequired { get; set; }
        public string ServerIPAddess { get; set; }
        public string HostedZoneID { get; set; }
        public string CDNRequired { get; set; }
        public string ApplicationPath { get; set; }
        public string VimeoAccessToken { get; set; }
        public string ApiUrl { get; set; }
    }
}
