/*
 * Report filter group: a key Guid and name, a view type string, a parent flag, and its options in
 * FilterCol.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyMasterForReports
    {
        public Guid KeyCode { get; set; }
        public string KeyName { get; set; }
        public string TypeOfView { get; set; }
        public bool HasParent { get; set; }
        public List<ClsCompanyMasterDataForReports> FilterCol { get; set; }
    }
}
