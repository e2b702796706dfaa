/*
 * Describes one image by URL, name, path, pixel text and a media type id.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class MultiImage
    {
        public string ImageUrl { get; set; }
        public string ImagePixel { get; set; }
        public long MediaTypeID { get; set; }
        public string ImageName { get; set; }
        public string ImagePath { get; set; }
    }
}
