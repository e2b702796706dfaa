/*
 * An image URL paired with an ImagePixel string.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsLearningObjectsImages
    {
        public string ImageUrl { get; set; }
        public string ImagePixel { get; set; }
    }
}
