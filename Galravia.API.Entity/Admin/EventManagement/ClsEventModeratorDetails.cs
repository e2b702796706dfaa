/*
 * Identifies one moderator by ID, code, type, job profile and role ID.
 */
namespace Galravia.API.Entity.Admin.EventManagement
{
    public class ClsEventModeratorDetails
    {
        public long Ref_Moderator_ID { get; set; }
        public string ModeratorCode { get; set; }
        public string ModeratorType { get; set; }
        public string JobProfile { get; set; }
        /// <summary>
        /// The role is numeric while the moderator type is free text.
        /// </summary>
        public long Ref_Role_ID { get; set; }
    }
}
