/*
 * Filter input for user assignment lookups: a domain, a search field and value, master-data IDs in
 * one string, an object ID and a rule code.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignmentFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string ObjectID { get; set; }
        public string RuleCode { get; set; }
    }
}
