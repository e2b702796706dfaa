/*
 * One user matched by an audience rule, with rule, audience and trigger names alongside the user's
 * code, name and email.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class UserAudienceRule
    {
        public Guid RuleCode { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string RuleName { get; set; }
        public string AudienceName { get; set; }
        public string TriggerName { get; set; }
    }
}
