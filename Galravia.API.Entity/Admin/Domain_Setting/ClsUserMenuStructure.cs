/*
 * Describes one menu entry with a parent id for nesting, an order, a name, a page URL and an image
 * path.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsUserMenuStructure
    {
        public long Ref_MenuStructure_ID { get; set; }
        public long Parent_ID { get; set; }
        public int Sequence { get; set; }
        public string Name { get; set; }
        public string PageUrl { get; set; }
        public string ImagePath { get; set; }
    }
}
