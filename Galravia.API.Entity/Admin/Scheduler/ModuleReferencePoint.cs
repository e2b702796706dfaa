/*
 * A reference point option keyed by Guid with a display name.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class ModuleReferencePoint
    {
        public Guid code { get; set; }
        public string name { get; set; }
    }
}
