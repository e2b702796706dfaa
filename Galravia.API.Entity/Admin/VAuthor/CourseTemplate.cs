/*
 * Holds one course template: identifiers, descriptive text, paths to its package, thumbnail and
 * layout image, display flags and ordering, and separate horizontal and vertical image sets built
 * from TemplateImage entries.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseTemplate
    {
        public Guid CourseTemplateCode { get; set; }
        public string TemplateName { get; set; }
        public string TemplateIdentifier { get; set; }
        public string TemplateDescription { get; set; }
        public string FolderName { get; set; }
        /// <summary>
        /// Sits beside the Guid CourseTemplateCode as a second key; nothing here ties one to the
        /// other.
        /// </summary>
        public long CourseTemplateId { get; set; }
        public string TemplateThumbnailImage { get; set; }
        public bool TemplateMobileCompatibility { get; set; }
        public string TemplatePackagePath { get; set; }
        public string LayoutImagePath { get; set; }
        public bool IsActive { get; set; }
        public bool IsHorizontalTemplate { get; set; }
        public bool IsVerticalTemplate { get; set; }
        public string TemplateType { get; set; }
        public int DisplaySequence { get; set; }
        public bool IsChecked { get; set; }
        /// <summary>
        /// Each orientation's images appear twice, as a TemplateImage list and as single path and
        /// name strings, and this class does not keep the two forms in step.
        /// </summary>
        public List<TemplateImage> TemplateHorizontalImagePath { get; set; }
        public List<TemplateImage> TemplateVerticalImagePath { get; set; }
        public string TemplateHorizontalImage { get; set; }
        public string TemplateVerticalImage { get; set; }
        public string TemplateHorizontalImageName { get; set; }
        public string TemplateVerticalImageName { get; set; }
    }
}
