/*
 * Request for a bulk action on assessments in one domain, with all assessment IDs packed into one
 * string plus a response string.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsManageAssessment
    {
        public long domainID { get; set; }
        public string assessmentIDs { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
