/*
 * One field value on a page layout: control type, one or two values, page and form field codes,
 * and for image areas the same type, size and position fields as AreaCoordinate.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageLayoutContent
    {
        public string ControlTypeName { get; set; }
        public string EnquiryFieldValue { get; set; }
        public string EnquiryFieldValue2 { get; set; }
        public Guid EnquiryCode { get; set; }
        public Guid FormCreatorFieldCode { get; set; }
        public Guid FormFieldVersionCode { get; set; }
        public string FormCreatorFieldName { get; set; }
        public string AreaType { get; set; }
        public int Height { get; set; }
        public int ImageX { get; set; }
        public int ImageY { get; set; }
        public int Width { get; set; }
    }
}
