/*
 * Holds a domain, a master name, a count, and a condition with its value, none of them validated.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsRankFilter
    {
        public long DomainID { get; set; }
        public string MasterName { get; set; }
        public int Count { get; set; }
        public string Condition { get; set; }
        public string Value { get; set; }
    }
}
