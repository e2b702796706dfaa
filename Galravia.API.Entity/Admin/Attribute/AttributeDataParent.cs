/*
 * Links one attribute data code to its parent data code, both as Guids.
 */
using System;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeDataParent
    {
        public Guid attributeData_code { get; set; }
        public Guid parentAttributeData_Code { get; set; }
    }
}
