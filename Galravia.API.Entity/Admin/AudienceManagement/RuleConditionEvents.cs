/*
 * One event option with a Guid activity code and its name.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class RuleConditionEvents
    {
        public Guid Activity_Code { get; set; }
        public string Activity_Name { get; set; }
    }
}
