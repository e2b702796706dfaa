/*
 * One user belonging to an audience, with the audience code and name and the user's code, name and
 * email.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class UserAudience
    {
        public Guid AudienceCode { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string AudienceName { get; set; }
    }
}
