/*
 * One data value under a parent master: a string code and name.
 */
namespace Galravia.API.Entity.Admin.Company
{
    public class ClsParentCompanyMasterData
    {
        public string companyMasterDataCode { get; set; }
        public string companyMasterDataName { get; set; }
    }
}
