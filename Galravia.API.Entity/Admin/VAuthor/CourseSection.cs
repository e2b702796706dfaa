namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseSection
    {
        public Guid CourseCode { get; set; }
        public long SectionId { get; set; }
        public string SectionName { get; set; }
        public long SectionParentId { get; set; }
        public string SectionSequence { get; set; }
        public bool IsActive { get; set; }
        public string Type { get; set; }
        public long CopiedSectionId { get; set; }
        public List<CourseSection> objCourseSectionChildList { get; set; }
        public CourseSubSectionPageList objCourseSubSectionPageList { get; set; }
    }
}
