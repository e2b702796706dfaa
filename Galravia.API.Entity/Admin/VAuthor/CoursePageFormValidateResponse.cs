/*
 * Result of a page form check: two lists of section and page pairs, one of them for image pages
 * that lack an area, and a list of languages.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageFormValidateResponse
    {
        public List<CoursePageFormContent> objCoursePageFormContentList { get; set; }
        public List<CoursePageFormContent> objCoursePageImageMissingAreaList { get; set; }
        public List<CoursePageOtherFormContent> objCoursePageOtherFormContentList { get; set; }
    }
}
