/*
 * Carries learning path search criteria; IsActive is a string while IsExpiry is a bool.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathSearch
    {
        public long DomainID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string CreationStrategy { get; set; }
        public string ExpiryDate { get; set; }
        public string IsActive { get; set; }
        public bool IsExpiry { get; set; }
    }
}
