/*
 * A module event option: Guid code plus a string identifier.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class ModuleEvent
    {
        public Guid code { get; set; }
        public string identifier { get; set; }
    }
}
