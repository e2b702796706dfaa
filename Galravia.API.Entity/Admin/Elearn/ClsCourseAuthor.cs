/*
 * Describes a course author in a domain with a name, description, email, phone and a response
 * string.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsCourseAuthor
    {
        public long domainID { get; set; }
        public long AuthorID { get; set; }
        public string AuthorName { get; set; }
        public string AuthorDescription { get; set; }
        public string emailID { get; set; }
        public string phoneNo { get; set; }
        public string response { get; set; }
    }
}
