/*
 * A parent company master with its name, compulsory flag, sequence, view type and the data values
 * under it.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsParentCompanyMaster
    {
        public string companyMasterCode { get; set; }
        public string companyMasterName { get; set; }
        public bool isCompulsory { get; set; }
        public int sequence { get; set; }
        public string typeOfView { get; set; }
        /// <summary>
        /// Each item holds one data value's string code and name.
        /// </summary>
        public List<ClsParentCompanyMasterData> companyMasterData { get; set; }
    }
}
