/*
 * Declares no members, so instances carry no data.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseStatusActionHistory
    {
    }
}
