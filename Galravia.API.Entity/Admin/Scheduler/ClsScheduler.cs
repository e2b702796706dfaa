/*
 * Summary of a scheduler: its Guid code, identifier, name, description and whether it is active.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class ClsScheduler
    {
        public Guid schedulerCode { get; set; }
        public string identifier { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isActive { get; set; }
    }
}
