/*
 * Same shape as the batch request but for venue detail IDs, without a cancellation reason.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsActiveDeactiveVenue
    {
        public long domainID { get; set; }
        public string venueDetailIDs { get; set; }
        public string Action { get; set; }
        public string response { get; set; }
    }
}
