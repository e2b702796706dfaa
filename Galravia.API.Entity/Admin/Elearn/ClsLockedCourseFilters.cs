/*
 * Carries a domain ID, a search field and value, and three multi-ID strings; nothing here parses
 * or checks them.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsLockedCourseFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string TopicIDs { get; set; }
        public string CourseIDs { get; set; }
    }
}
