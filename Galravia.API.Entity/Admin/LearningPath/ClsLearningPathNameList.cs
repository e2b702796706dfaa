/*
 * Holds a learning path's ID and name with depth, active and expiry flags.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathNameList
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public bool DepthExceed { get; set; }
        public bool IsActive { get; set; }
        public bool IsExpired { get; set; }
    }
}
