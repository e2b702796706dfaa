/*
 * Report filter option: a master data Guid and name, with parent masters and parent id as strings.
 */
using System;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyMasterDataForReports
    {
        public Guid MasterDataCode { get; set; }
        public string MasterDataName { get; set; }
        public string ParentMasters { get; set; }
        public string ParentID { get; set; }
    }
}
