/*
 * Carries an interest string with its domain, creating user and a flag.
 */
namespace Galravia.API.Entity.Forum
{
    public class InterestBO
    {
        public string Interest { get; set; }
        public long Ref_Domain_Id { get; set; }
        public long Created_By { get; set; }
        public string Flag { get; set; }
    }
}
