/*
 * A resume option given as a long id and a name.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseResumeOption
    {
        public long Option_Id { get; set; }
        public string Name { get; set; }
    }
}
