/*
 * Carries a course category's id and name within a domain, plus a response.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class AdminClsCourseCategory
    {
        public long domainID { get; set; }
        public long categoryID { get; set; }
        public string name { get; set; }
        public string response { get; set; }
    }
}
