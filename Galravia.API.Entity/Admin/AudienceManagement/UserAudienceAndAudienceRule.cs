/*
 * Returns a user's audiences and audience rules as two separate lists, each null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class UserAudienceAndAudienceRule
    {
        public List<UserAudience> UserAudiences { get; set; }
        public List<UserAudienceRule> UserAudienceRules { get; set; }
    }
}
