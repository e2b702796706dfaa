/*
 * Describes one library document in a listing: identity, topic and version log, display and
 * download details, size, page location and rating data.
 */
using Galravia.API.Entity.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Library
{
    public class ClsDocumentList
    {
        public long id { get; set; }
        public long Topic_ID { get; set; }
        public long DocumentVersionLog_ID { get; set; }
        public string type { get; set; }
        public string Document { get; set; }
        public string Keywords { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string downloadurl { get; set; }
        public string IMG_DOCTYPE { get; set; }
        public string thumbImage { get; set; }
        /// <summary>
        /// The version is an int, while LastVersionDate below is a string.
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// The two decimal ratings here, the string array AvgRating and the RatingOption list
        /// further down are separate fields, and nothing keeps them in agreement.
        /// </summary>
        public decimal rating { get; set; }
        public decimal AVGRating { get; set; }
        /// <summary>
        /// IsDownloaded is an int flag that sits alongside the bools IsDownloadable and SaveAs.
        /// </summary>
        public int IsDownloaded { get; set; }
        public int PPRTime { get; set; }
        public string DownloadAllowedID { get; set; }
        public bool SaveAs { get; set; }
        public bool IsDownloadable { get; set; }
        public int DownloadCount { get; set; }
        public string documentSize { get; set; }
        public int PageLocation { get; set; }
        public string createdAt { get; set; }
        public string LastVersionDate { get; set; }
        public string[] AvgRating { get; set; }
        public List<ClsRatingOption> RatingOption { get; set; }
    }
}
