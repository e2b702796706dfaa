/*
 * Input for one scheduler template mapping: scheduler, mode and template codes, to, cc and bcc
 * strings, and a condition made of activity, reference point, negation, comparison type and int
 * values.
 */
namespace Galravia.API.Entity.Admin.Scheduler
{
    public class SchedulerTemplateParameter
    {
        public Guid schedulerCode { get; set; }
        public Guid modeCode { get; set; }
        public Guid templateCode { get; set; }
        public string to { get; set; }
        public string cc { get; set; }
        public string bcc { get; set; }
        /// <summary>
        /// Even when isConditionBased is false, the condition fields below still hold value-type
        /// defaults rather than null.
        /// </summary>
        public bool isConditionBased { get; set; }
        public Guid activityCode { get; set; }
        public Guid referencePointCode { get; set; }
        public bool isNegate { get; set; }
        public string comparisionType { get; set; }
        public int value { get; set; }
        public int fromValue { get; set; }
        public int toValue { get; set; }
    }
}
