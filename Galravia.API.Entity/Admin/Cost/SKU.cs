/*
 * Describes one SKU with its product and price type. Each is given as a Guid code plus a name, and
 * the price type's identifier is included too.
 */
using System;

namespace Galravia.API.Entity.Admin.Cost
{
    public class SKU
    {
        public Guid SKUCode { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid ProductCode { get; set; }
        public string ProductName { get; set; }
        public Guid PriceTypeCode { get; set; }
        public string PriceTypeName { get; set; }
        /// <summary>
        /// Stored as a double, so binary rounding applies to amounts such as 0.1.
        /// </summary>
        public double Cost { get; set; }
        public bool Is_Active { get; set; }
        public string PriceTypeIdentifier { get; set; }
    }
}
