/*
 * An activity option keyed by Guid, with the module it belongs to and a name.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class ModuleActivity
    {
        public Guid code { get; set; }
        public string moduleName { get; set; }
        public string name { get; set; }
    }
}
