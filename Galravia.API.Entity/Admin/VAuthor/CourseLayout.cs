/*
 * A course layout tied to a form and form version, a layout group, a workflow group and a course
 * template, with images for both orientations. Display names sit beside their codes.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseLayout
    {
        public Guid LayoutCode { get; set; }
        public string LayoutName { get; set; }
        public Guid FormCode { get; set; }
        public Guid FormVersionCode { get; set; }
        public Guid LayoutGroupCode { get; set; }
        /// <summary>
        /// CourseTypeCodes holds several codes in one string, while CourseTypeName is a single
        /// string.
        /// </summary>
        public string CourseTypeCodes { get; set; }
        public string LayoutImage { get; set; }
        public string PortraitLayoutImage { get; set; }
        public bool IsActive { get; set; }
        public string LayoutIdentifier { get; set; }
        public bool IsChecked { get; set; }
        public string FormName { get; set; }
        public string FormVersionName { get; set; }
        public string LayoutGroupName { get; set; }
        public string CourseTypeName { get; set; }
        /// <summary>
        /// Only WorkflowGroupCode is nullable; the other Guid codes default to Guid.Empty.
        /// </summary>
        public Guid? WorkflowGroupCode { get; set; }
        public string WorkflowGroupName { get; set; }
        public Guid CourseTemplateCode { get; set; }
    }
}
