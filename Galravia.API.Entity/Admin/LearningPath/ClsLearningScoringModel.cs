/*
 * Holds a scoring model's domain and model keys, name, description, active flag and a Response
 * string; score cards point to it through ScoringModelID.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningScoringModel
    {
        public long DomainID { get; set; }
        public long ScoringModelID { get; set; }
        public string ScoringModelName { get; set; }
        public string ScoringModelDescription { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
