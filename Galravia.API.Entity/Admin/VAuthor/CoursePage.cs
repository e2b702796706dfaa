/*
 * One page of a course as built for display: its view and content, script and file paths, section
 * and layout, sequence, identifiers and names, and lists of the page's layout content and layout
 * properties.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePage
    {
        /// <summary>
        /// The nullable members can carry no value at all. PageCode and LayoutCode cannot; they
        /// default to Guid.Empty. CoursePageCode and PageCode are separate fields, and setting one
        /// leaves the other unchanged.
        /// </summary>
        public Guid? CoursePageCode { get; set; }
        public string CoursePageName { get; set; }
        public string CoursePageDisplayName { get; set; }
        public string CoursePageView { get; set; }
        public string Content { get; set; }
        public string JsFilePath { get; set; }
        public string ExClusiveFilesPath { get; set; }
        public string HotspotFilesPath { get; set; }
        public int? InputField { get; set; }
        public Guid? CourseLanguageCode { get; set; }
        public bool? CSSStyleExist { get; set; }
        public bool? JsFrameworkExist { get; set; }
        public Guid PageCode { get; set; }
        public long SectionId { get; set; }
        public string PageTitle { get; set; }
        public Guid LayoutCode { get; set; }
        public Guid EnquiryCode { get; set; }
        public int PageSequence { get; set; }
        public string LayoutIdentifier { get; set; }
        public bool IsActive { get; set; }
        public string Type { get; set; }
        public string PageId { get; set; }
        public string SectionName { get; set; }
        public string SubSectionName { get; set; }
        /// <summary>
        /// Both lists stay null until assigned, so check them before iterating.
        /// </summary>
        public List<CoursePageLayoutContent> objCoursePageLayoutContentList { get; set; }
        public List<CoursePageLayoutProperty> objCoursePageLayoutPropertyList { get; set; }
        public string LayoutGroupName { get; set; }
        public string gamePath { get; set; }
        public Guid CopiedPageCode { get; set; }
    }
}
