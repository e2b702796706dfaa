/*
 * Wraps a list of MissingData rows so they travel together as one payload; the list is null until
 * assigned.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsSyncUserCourseMissingData
    {
        public List<MissingData> missingData { get; set; }
    }
}
