/*
 * A mode option keyed by a Guid code with a display name.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class Mode
    {
        public Guid code { get; set; }
        public string name { get; set; }
    }
}
