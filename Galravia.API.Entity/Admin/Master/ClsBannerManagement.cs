/*
 * Describes a banner to save: header, description, text, type, frequency and default flag, the
 * domain and banner keys, author names, and its files.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Master
{
    public class ClsBannerManagement
    {
        public string bannerHeader { get; set; }
        public string bannerDescription { get; set; }
        public string bannerContentType { get; set; }
        public string bannerText { get; set; }
        public string typeOfBanner { get; set; }
        public string frequency { get; set; }
        public bool defaultBannerStatus { get; set; }
        public long ref_Domain_ID { get; set; }
        public long bannerID { get; set; }
        public string createdBy { get; set; }
        public string lastUpdatedBy { get; set; }
        /// <summary>
        /// bannerFiles gives each file its own language and status, and stays null until assigned.
        /// </summary>
        public List<bannerFiles> bannerFiles { get; set; }
    }
}
