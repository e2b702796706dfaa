/*
 * Support request values as given: two long ids that default to 0 and four strings, FileURL among
 * them, with no checks here.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsSupportRequest
    {
        public long DomainID { get; set; }
        public long DepartmentID { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string FileURL { get; set; }
        public string UserEmail { get; set; }
    }
}
