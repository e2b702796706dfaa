/*
 * Holds a rectangle on an image, given by type, size and X/Y position, tied to an attachment Guid.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class AreaCoordinate
    {
        public string AreaType { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int ImageX { get; set; }
        public int ImageY { get; set; }
        public Guid EnquiryAttachment_Code { get; set; }
    }
}
