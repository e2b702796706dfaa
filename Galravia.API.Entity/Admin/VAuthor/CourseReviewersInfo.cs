/*
 * Links a reviewer id and a user code to a course in a domain; both ids are strings.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseReviewersInfo
    {
        public Guid CourseCode { get; set; }
        public string Reviewer_Id { get; set; }
        public string User_Code { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
