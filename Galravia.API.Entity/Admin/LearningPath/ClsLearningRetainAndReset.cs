/*
 * Four plain strings: object type, its code or ID, audience type and action.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningRetainAndReset
    {
        public string objectType { get; set; }
        public string objectCodeOrID { get; set; }
        public string audienceType { get; set; }
        public string action { get; set; }
    }
}
