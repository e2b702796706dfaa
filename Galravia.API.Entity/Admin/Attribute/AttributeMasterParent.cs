/*
 * Links an attribute to a parent attribute and marks whether that parent is mandatory.
 */
using System;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeMasterParent
    {
        public Guid parentAttribute_Code { get; set; }
        public Guid attribute_Code { get; set; }
        public bool isMandatory { get; set; }
    }
}
