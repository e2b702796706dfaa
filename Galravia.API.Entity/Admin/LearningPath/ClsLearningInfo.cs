/*
 * Describes one info item under a topic: name, description, image, type, file URL, popup flag,
 * audience, active flag and response.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningInfo
    {
        public long DomainID { get; set; }
        public long TopicID { get; set; }
        public long InfoID { get; set; }
        public string InfoName { get; set; }
        public string Description { get; set; }
        public string InfoImage { get; set; }
        public string InfoType { get; set; }
        public string FileUrl { get; set; }
        public bool ViewInPopup { get; set; }
        public string VisibleTo { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
