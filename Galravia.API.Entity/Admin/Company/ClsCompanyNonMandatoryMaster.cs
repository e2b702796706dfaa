/*
 * Wraps a single Guid naming a non-mandatory company master, used as a list item.
 */
using System;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyNonMandatoryMaster
    {
        public Guid nonMandatoryCompanyMasterCode { get; set; }
    }
}
