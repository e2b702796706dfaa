/*
 * One attribute category identified by a Guid code, with identifier, name, description, free-form
 * extras and active and compulsory flags.
 */
using System;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeCategory
    {
        public Guid category_Code { get; set; }
        public string identifier { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string extras { get; set; }
        public bool isActive { get; set; }
        public bool isCompulsory { get; set; }
    }
}
