/*
 * One value belonging to an attribute, linked through attribute_Code, with its own code, display
 * text, placeholder, extras and active and compulsory flags.
 */
using System;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeData
    {
        public Guid attributeData_Code { get; set; }
        public Guid attribute_Code { get; set; }
        public string attributeName { get; set; }
        public string identifier { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string extras { get; set; }
        public bool is_Active { get; set; }
        public bool isCompulsory { get; set; }
        public string placeholder { get; set; }
        /// <summary>
        /// The parent is held here as a string, while AttributeDataParent expresses the same kind
        /// of link as a pair of Guids.
        /// </summary>
        public string parentAttributeData { get; set; }
    }
}
