/*
 * Maps one item, given by a type and an id string, to a SKUs string, an audience Guid and an
 * integer validity.
 */
using System;

namespace Galravia.API.Entity.Admin.Cost
{
    public class LISKUMapping
    {
        public Guid mappingCode { get; set; }
        public string lIType { get; set; }
        public string lIID { get; set; }
        public bool isActive { get; set; }
        public string SKUs { get; set; }
        public Guid audienceCode { get; set; }
        public int validity { get; set; }
    }
}
