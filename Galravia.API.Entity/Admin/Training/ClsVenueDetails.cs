/*
 * Joins a venue detail with its provider, whether that provider uses OAuth, and a batch session's
 * name and schedule. Every date and time here is a string, unlike the DateTime fields of
 * ClsTrainingBatchTiming.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsVenueDetails
    {
        public long venueDetailID { get; set; }
        public long VCRProviderID { get; set; }
        public string ProviderName { get; set; }
        public bool OAuthEnabled { get; set; }
        public string name { get; set; }
        public string venueType { get; set; }
        public int capacity { get; set; }
        public string batchID { get; set; }
        public string sessionName { get; set; }
        public string sessionStartDate { get; set; }
        public string sessionStartTime { get; set; }
        public string sessionEndDate { get; set; }
        public string sessionEndTime { get; set; }
        /// <summary>
        /// response is free text with no fixed shape.
        /// </summary>
        public string response { get; set; }
    }
}
