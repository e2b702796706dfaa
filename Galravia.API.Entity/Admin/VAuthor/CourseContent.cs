/*
 * A piece of course content keyed by Guid, with an mp3 URL and a text flag.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseContent
    {
        public Guid Code { get; set; }
        public string Content { get; set; }
        public string mp3url { get; set; }
        public string Flag { get; set; }
    }
}
