/*
 * A course category whose parent category ID lets categories nest. It also holds the domain,
 * sequence, URL, thumbnail, and active and deleted flags.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsCourseCategory
    {
        public long CategoryID { get; set; }
        public long ParentCategory_ID { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public long Sequence { get; set; }
        public string CourseURL { get; set; }
        public string Thumbnail { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public string Flag { get; set; }
        /// <summary>
        /// Flag and TM_IDS are kept as plain strings.
        /// </summary>
        public string TM_IDS { get; set; }
    }
}
