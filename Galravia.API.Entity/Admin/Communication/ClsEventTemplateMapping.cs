/*
 * Links a template, by Guid templateCode, to an event identifier and an eventStatus string, with
 * an isActive flag.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class ClsEventTemplateMapping
    {
        public Guid templateCode { get; set; }
        public string identifier { get; set; }
        public string eventStatus { get; set; }
        public bool isActive { get; set; }
    }
}
