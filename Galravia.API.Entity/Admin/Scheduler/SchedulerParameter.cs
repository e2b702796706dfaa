/*
 * Carries the eleven scalar scheduler fields also found in SchedulerData, declared in a different
 * order and without the template list, so values can be copied across one to one by name.
 */
namespace Galravia.API.Entity.Admin.Scheduler
{
    public class SchedulerParameter
    {
        public string identifier { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string audienceCodes { get; set; }
        public Guid eventCode { get; set; }
        public string frequency { get; set; }
        public string schedules { get; set; }
        public string objectType { get; set; }
        public string objectID { get; set; }
        public bool isActive { get; set; }
        public Guid schedulerCode { get; set; }
    }
}
