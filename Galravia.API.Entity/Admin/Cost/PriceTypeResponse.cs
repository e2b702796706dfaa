/*
 * Returns price types as a list that stays null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Cost
{
    public class PriceTypeResponse
    {
        public List<PriceType> priceTypes { get; set; }
    }
}
