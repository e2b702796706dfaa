/*
 * Action on one nomination by id; UserType, Action and RejectionReason are free-text strings.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsAcceptRejectCancel
    {
        public long NominationID { get; set; }
        public string UserType { get; set; }
        public string RejectionReason { get; set; }
        public string Action { get; set; }
    }
}
