/*
 * Describes one price type by Guid code, identifier, name and description, with an active flag and
 * an Extras string.
 */
using System;

namespace Galravia.API.Entity.Admin.Cost
{
    public class PriceType
    {
        public Guid PriceTypeCode { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Is_Active { get; set; }
        public string Extras { get; set; }
    }
}
