/*
 * Request for a bulk action on complexities in a domain; same shape as ClsManageCategories, with
 * IDs held as one string plus a response.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsManageComplexity
    {
        public long domainID { get; set; }
        public string complexityIDs { get; set; }
        public string Action { get; set; }
        public string response { get; set; }
    }
}
