/*
 * Links a JSON property to a page's layout field, carrying the layout, page and field identities
 * together with the layout and property names.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageLayoutProperty
    {
        public Guid JsonPropertyCode { get; set; }
        public Guid LayoutCode { get; set; }
        public string LayoutIdentifier { get; set; }
        public Guid EnquiryCode { get; set; }
        public Guid FormCreatorFieldCode { get; set; }
        public Guid FormFieldVersionCode { get; set; }
        public string LayoutName { get; set; }
        public Guid PageCode { get; set; }
        public string PageId { get; set; }
        public string PropertyName { get; set; }
    }
}
