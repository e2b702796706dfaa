/*
 * Request for a bulk action on categories in a domain; same shape as ClsManageComplexity, with IDs
 * held as one string plus a response.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsManageCategories
    {
        public long domainID { get; set; }
        public string categoryIDs { get; set; }
        public string Action { get; set; }
        public string response { get; set; }
    }
}
