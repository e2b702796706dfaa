/*
 * Describes an app release for one platform in a domain by major, minor and patch numbers. It also
 * holds flags for prompting the user and for a required update, release notes, and a submission
 * date.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsAppRevision
    {
        public string AppBundleID { get; set; }
        public string PlatFormName { get; set; }
        public int MajorRevision { get; set; }
        public int MinorRevision { get; set; }
        public int PatchRevision { get; set; }
        public bool PromptToUser { get; set; }
        public bool IsUpdateRequired { get; set; }
        public string ReleaseNote { get; set; }
        public DateTime RevisionSubmissionDate { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
