/*
 * One row of a banner list: a long key, strings for header, file path, content type, text, status,
 * type and frequency, and a default flag.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsBannerList
    {
        public long refBannerID { get; set; }
        public string bannerHeader { get; set; }
        public string bannerFilepath { get; set; }
        public string bannerContenttype { get; set; }
        public string bannerText { get; set; }
        public string bannerStatus { get; set; }
        public string typeOfbanner { get; set; }
        public string frequency { get; set; }
        public bool defaultStatus { get; set; }
    }
}
