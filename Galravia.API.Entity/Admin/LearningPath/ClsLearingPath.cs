/*
 * Declares an empty class with no members.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearingPath
    {
    }
}
