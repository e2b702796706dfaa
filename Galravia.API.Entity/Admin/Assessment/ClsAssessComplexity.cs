/*
 * Holds one complexity level of a domain with a name, description, response text and active flag,
 * and its id is not nullable.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessComplexity
    {
        public long domainID { get; set; }
        public long complexityID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string response { get; set; }
        public bool active_flag { get; set; }
    }
}
