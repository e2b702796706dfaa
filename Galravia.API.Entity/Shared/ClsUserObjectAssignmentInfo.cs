/*
 * VersionNo is the only number; ObjectStatus and AssignmentDate are plain strings, not parsed
 * values.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserObjectAssignmentInfo
    {
        public int VersionNo { get; set; }
        public string ObjectName { get; set; }
        public string ObjectStatus { get; set; }
        public string AssignmentDate { get; set; }
    }
}
