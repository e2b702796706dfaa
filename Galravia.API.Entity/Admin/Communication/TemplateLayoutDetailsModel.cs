/*
 * One language's layout for a template layout: optional layout and content Guids, identifier,
 * language id, layout text, active and global flags and an optional domain.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class TemplateLayoutDetailsModel
    {
        public Guid? templateLayoutCode { get; set; }
        public string identifier { get; set; }
        public Guid? templateLayoutContentCode { get; set; }
        public long language_ID { get; set; }
        public string layout { get; set; }
        public bool isActive { get; set; }
        public long? refDomainID { get; set; }
        public bool isGlobal { get; set; }
    }
}
