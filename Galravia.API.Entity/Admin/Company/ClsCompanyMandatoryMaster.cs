/*
 * Wraps a single Guid naming a mandatory company master, used as a list item.
 */
using System;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyMandatoryMaster
    {
        public Guid mandatoryCompanyMasterCode { get; set; }
    }
}
