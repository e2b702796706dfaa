/*
 * One progressive filter option with a Guid code and its filter text.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ProgressiveFilter
    {
        public Guid Filter_Code { get; set; }
        public string Filter { get; set; }
    }
}
