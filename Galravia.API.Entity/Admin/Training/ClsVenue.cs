/*
 * Describes a venue and one of its detail entries: ids for domain, venue, detail, provider, time
 * zone and city, plus contact data, an address, an integer meters value and an active flag.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsVenue
    {
        public long domainID { get; set; }
        public long venueID { get; set; }
        public long venueDetailID { get; set; }
        public long VCR_ProviderID { get; set; }
        public long timeZoneID { get; set; }
        public long cityID { get; set; }
        public string name { get; set; }
        public string detailName { get; set; }
        public string description { get; set; }
        public string venueType { get; set; }
        public int capacity { get; set; }
        public string contactPerson { get; set; }
        public string company { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string address { get; set; }
        public string googleaddress { get; set; }
        public int meters { get; set; }
        /// <summary>
        /// Latitude and longitude are strings, so nothing here checks that they are numeric or in
        /// range.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
        public bool activeFlag { get; set; }
    }
}
