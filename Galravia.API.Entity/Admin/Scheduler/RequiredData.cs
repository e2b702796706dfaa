/*
 * Groups the seven scheduler lookup lists (frequencies, parameters, reference points, events,
 * modes, templates and activities) in one object. Each list is null until assigned, so readers
 * must check before iterating.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class RequiredData
    {
        public List<Frequency> frequencies { get; set; }
        public List<Parameter> parameters { get; set; }
        public List<ModuleReferencePoint> referencePoints { get; set; }
        public List<ModuleEvent> events { get; set; }
        public List<Mode> modes { get; set; }
        public List<ModuleTemplate> templates { get; set; }
        public List<ModuleActivity> activities { get; set; }
    }
}
