/*
 * Describes a package offered in a domain, with cost, maximum discount, validity, an assignment
 * count and the modules it contains.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainPackageList
    {
        public long domainID { get; set; }
        public long packageID { get; set; }
        public string packageName { get; set; }
        public string packageType { get; set; }
        public string description { get; set; }
        public string packageThumbnail { get; set; }
        /// <summary>
        /// Decimal, so amounts keep exact base-10 digits such as 0.10.
        /// </summary>
        public decimal totalCost { get; set; }
        public decimal maxDiscountInAmount { get; set; }
        public int validityInDays { get; set; }
        public bool active_Flag { get; set; }
        public int assignmentCount { get; set; }
        public List<ClsDomainPackageModuleList> packageModule { get; set; }
    }
}
