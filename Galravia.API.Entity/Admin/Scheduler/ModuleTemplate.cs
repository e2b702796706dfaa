/*
 * A template option keyed by Guid, tied to an event code and a mode code.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class ModuleTemplate
    {
        public Guid eventCode { get; set; }
        public Guid modeCode { get; set; }
        public Guid code { get; set; }
        public string identifier { get; set; }
    }
}
