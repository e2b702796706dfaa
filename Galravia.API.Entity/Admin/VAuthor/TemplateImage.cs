/*
 * One image entry, a path and a name; CourseTemplate keeps horizontal and vertical lists of these.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class TemplateImage
    {
        public string TemplateImagePath { get; set; }
        public string TemplateImageName { get; set; }
    }
}
