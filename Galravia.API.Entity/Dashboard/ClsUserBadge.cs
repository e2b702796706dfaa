/*
 * Holds one badge with a name, an image, type text and an integer count.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsUserBadge
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public int Count { get; set; }
        public string Type { get; set; }
    }
}
