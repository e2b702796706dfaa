/*
 * Mirrors LISKUMapping for display: it carries the item's name and the audience's name where that
 * class carries ids.
 */
using System;

namespace Galravia.API.Entity.Admin.Cost
{
    public class LISKUs
    {
        public Guid mappingCode { get; set; }
        public string lIType { get; set; }
        public string lIName { get; set; }
        public bool isActive { get; set; }
        public string SKUs { get; set; }
        public string audienceName { get; set; }
        public int validity { get; set; }
    }
}
