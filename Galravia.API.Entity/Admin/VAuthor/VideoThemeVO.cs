/*
 * Pairs a numeric option id with a display name.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class VideoThemeVO
    {
        public long Option_Id { get; set; }
        public string Name { get; set; }
    }
}
