/*
 * A course section that forms a tree: each section holds its child sections and its own pages, and
 * records its parent id, so a whole outline nests in one object. Pages here use the nested
 * CoursePage type.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseSection
    {
        public Guid CourseCode { get; set; }
        public long SectionId { get; set; }
        public string SectionName { get; set; }
        public long SectionParentId { get; set; }
        /// <summary>
        /// SectionSequence is a string, so when sorted as text "10" comes before "2".
        /// </summary>
        public string SectionSequence { get; set; }
        public bool IsActive { get; set; }
        public string Type { get; set; }
        public long CopiedSectionId { get; set; }
        public List<CourseSection> objCourseSectionChildList { get; set; }
        public List<CoursePage> objCourseSubSectionPageList { get; set; }

        /// <summary>
        /// Inside CourseSection, the name CoursePage means this nested class.
        /// objCourseSubSectionPageList therefore holds these lighter page records and not the
        /// namespace's CoursePage.
        /// </summary>
        public class CoursePage
        {
            public Guid PageCode { get; set; }
            public string PageTitle { get; set; }
            public int PageSequence { get; set; }
            public Guid LayoutCode { get; set; }
            public long SectionId { get; set; }
            public bool IsActive { get; set; }
            public Guid? EnquiryCode { get; set; }
            public long TocLevel { get; set; }
            public string ParentSectionName { get; set; }
            public bool? HasVideoTheme { get; set; }
            public string VideoThemeTitle { get; set; }
            public string VideoThemeUrl { get; set; }
            public long? VideoThemeOptionId { get; set; }
            public int? CourseResumeOptionId { get; set; }
            public bool? CourseResumeStatic { get; set; }
            public bool? CourseResumeDependent { get; set; }
            public Guid? CopiedPageCode { get; set; }
            public bool? IsCopied { get; set; }
            /// <summary>
            /// FormData stays null until assigned, and the nullable members keep an absent value
            /// distinct from false, zero or Guid.Empty.
            /// </summary>
            public Dictionary<string, string> FormData { get; set; }
        }
    }
}
