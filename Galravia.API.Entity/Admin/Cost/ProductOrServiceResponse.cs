/*
 * Returns products or services as a list, each of which can nest further items through Children.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Cost
{
    public class ProductOrServiceResponse
    {
        public List<ProductOrService> productOrServices { get; set; }
    }
}
