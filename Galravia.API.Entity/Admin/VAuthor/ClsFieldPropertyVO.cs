/*
 * Maps a form field on a layout to up to two JSON properties and a JSON file, with one filter list
 * for each property. The nullable Guids let a missing property or file be told apart from
 * Guid.Empty.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ClsFieldPropertyVO
    {
        public Guid LayoutCode { get; set; }
        public Guid FormFieldVersionCode { get; set; }
        public Guid? JsonPropertyCode { get; set; }
        public Guid? JsonPropertyCode2 { get; set; }
        public Guid FormCreatorFieldCode { get; set; }
        public string FormCreatorFieldName { get; set; }
        public Guid? JsonFileCode { get; set; }
        public List<ClsJsonPropertyList> FilterData { get; set; }
        public List<ClsJsonPropertyList> FilterData2 { get; set; }
    }
}
