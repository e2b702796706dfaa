/*
 * Status update for one attempt in a domain, with several flag IDs packed into one string, a
 * status and a remark.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserCaptureStatus
    {
        public long DomainID { get; set; }
        public long AttemptID { get; set; }
        public string FlagIDs { get; set; }
        public string Status { get; set; }
        public string Remark { get; set; }
    }
}
