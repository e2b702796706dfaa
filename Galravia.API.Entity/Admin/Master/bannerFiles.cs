/*
 * One banner file: path, content type, language key, status and the banner key it belongs to.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class bannerFiles
    {
        public string bannerFilePath { get; set; }
        public string bannerContentType { get; set; }
        public long languageID { get; set; }
        public string bannerStatus { get; set; }
        public long bannerID { get; set; }
    }
}
