/*
 * List row for a template layout: optional Guid code, identifier, and active and global flags.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class TemplateLayoutListModel
    {
        public Guid? templateLayoutCode { get; set; }
        public string identifier { get; set; }
        public bool isActive { get; set; }
        public bool isGlobal { get; set; }
    }
}
