/*
 * Describes one competency with type, code and name, a proficiency code and name, and a numeric
 * ID.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathCompetency
    {
        public string competencyType { get; set; }
        public string competencyCode { get; set; }
        public string competencyName { get; set; }
        public string proficiencyCode { get; set; }
        public string proficiencyName { get; set; }
        public long ID { get; set; }
    }
}
