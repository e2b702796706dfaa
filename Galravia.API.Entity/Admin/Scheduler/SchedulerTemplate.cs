/*
 * One template attached to a scheduler: mapping code, identifier, module, activity, basis,
 * comparison type and value, plus to, cc and bcc strings.
 */
using System;

namespace Galravia.API.Entity.Admin.Scheduler
{
    public class SchedulerTemplate
    {
        public Guid scheduleTemplateModeMappingCode { get; set; }
        public string identifier { get; set; }
        public string moduleName { get; set; }
        public string activity { get; set; }
        public string basedOn { get; set; }
        public string comparisionType { get; set; }
        /// <summary>
        /// A string here, while SchedulerTemplateParameter holds value, fromValue and toValue as
        /// ints, so moving between the two needs parsing.
        /// </summary>
        public string value { get; set; }
        public string to { get; set; }
        public string cc { get; set; }
        public string bcc { get; set; }
    }
}
