/*
 * A flattened JSON property that adds its file's name, the data type's text beside its id, and an
 * active flag; ClsFieldPropertyVO's filter lists hold these.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ClsJsonPropertyList
    {
        public Guid JsonPropertyCode { get; set; }
        public string JsonPropertyName { get; set; }
        public Guid JsonFileCode { get; set; }
        public string JsonFileName { get; set; }
        public string PropertyDescription { get; set; }
        public int DisplaySequence { get; set; }
        public int DataTypeId { get; set; }
        public string DataType { get; set; }
        public bool IsActive { get; set; }
    }
}
