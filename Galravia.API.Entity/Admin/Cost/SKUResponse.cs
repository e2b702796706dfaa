/*
 * Returns SKUs as a list that stays null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Cost
{
    public class SKUResponse
    {
        public List<SKU> sKUs { get; set; }
    }
}
