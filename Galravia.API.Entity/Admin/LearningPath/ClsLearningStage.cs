/*
 * Holds one stage with domain and stage keys, name, description, an int Sequence and an active
 * flag; Sequence is 0 when not set.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningStage
    {
        public long DomainID { get; set; }
        public long StageID { get; set; }
        public string StageName { get; set; }
        public string StageDescription { get; set; }
        public int Sequence { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
