/*
 * Holds one blog post: domain and blog keys, title, content, image and link URLs, author, an
 * Action string and a Response string.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsBlogs
    {
        public long DomainID { get; set; }
        public long BlogID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string ImageUrl { get; set; }
        public string LinkUrl { get; set; }
        public string AuthorName { get; set; }
        /// <summary>
        /// PublishedDate is a string, so it is not checked as a date here.
        /// </summary>
        public string PublishedDate { get; set; }
        public string ExtraInfo { get; set; }
        public string Action { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
