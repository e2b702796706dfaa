/*
 * One row linking a user to a training batch, with seat counts, batch status, user and manager
 * statuses and rejection reasons, and nomination settings. Every member except Ref_Assignment_ID
 * is a string, including the seat counts and yes/no flags such as IsAutoAccepted, so comparing or
 * summing them needs parsing first.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsAssignedBatch
    {
        public long Ref_Assignment_ID { get; set; }
        public string TrainingBatch_ID { get; set; }
        public string BatchID { get; set; }
        public string TrainingName { get; set; }
        public string Category_Name { get; set; }
        public string NominationType { get; set; }
        public string IsAutoAccepted { get; set; }
        public string User_Code { get; set; }
        public string UserName { get; set; }
        public string User_Email { get; set; }
        public string TrainerName { get; set; }
        public string AvailableSeats { get; set; }
        public string WaitingSeats { get; set; }
        public string BatchStatus { get; set; }
        public string UserConfirmed { get; set; }
        public string UserStatus { get; set; }
        public string UserRejectionReason { get; set; }
        public string ManagerRejectionReason { get; set; }
        public string ManagerStatus { get; set; }
        public string AcceptanceRange { get; set; }
        public string IsSelfNominate { get; set; }
        public string IsSendNominate { get; set; }
        public string SelfNominationRange { get; set; }
        public string SendNominationRange { get; set; }
    }
}
