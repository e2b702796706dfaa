/*
 * Represents a product or service node that nests instances of its own type through Children, with
 * an optional parent code.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Cost
{
    public class ProductOrService
    {
        public Guid ProductCode { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid? ParentProductCode { get; set; }
        public bool Is_Active { get; set; }
        /// <summary>
        /// Set separately from Children, so nothing here keeps the flag and the list consistent.
        /// </summary>
        public bool HasChildren { get; set; }
        public List<ProductOrService> Children { get; set; }
    }
}
