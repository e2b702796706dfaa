/*
 * Names a page by section name and page title.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageFormContent
    {
        public string SectionName { get; set; }
        public string PageTitle { get; set; }
    }
}
