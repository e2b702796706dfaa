/*
 * Links a competency to a level with long keys and a mandatory flag.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class Competency
    {
        public long competencyID { get; set; }
        public long levelID { get; set; }
        public bool isMandatory { get; set; }
    }
}
