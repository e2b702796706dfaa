/*
 * Full detail for one training batch as one user sees it, in one flat object: batch facts, the
 * user's and manager's statuses, feedback settings, nomination windows, seat counts, costs and
 * organiser contacts. Only TrainingBatch_ID, UserCounts and Ref_TraineeFeedBack_ID are numbers,
 * and six flags are bools; every date, range, seat count and cost is a string, so no parsing or
 * checking happens here. ClsUserAgendaDetails carries a list of these.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainingBatchDetail
    {
        public long TrainingBatch_ID { get; set; }
        public string BatchID { get; set; }
        public string BatchStatus { get; set; }
        public string CategoryName { get; set; }
        public string TrainingName { get; set; }
        public string Language { get; set; }
        public string Level { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string UserStatus { get; set; }
        public string ManagerStatus { get; set; }
        public string TrainerStatus { get; set; }
        public string UserType { get; set; }
        public int UserCounts { get; set; }
        public long Ref_TraineeFeedBack_ID { get; set; }
        public string FeedBackStatus { get; set; }
        public string FeedBackAvailableOn { get; set; }
        public string InitiateFeedbackOn { get; set; }
        /// <summary>
        /// The three FeedBackOn flags default to false when unset.
        /// </summary>
        public bool FeedBackOnSession { get; set; }
        public bool FeedBackOnVenue { get; set; }
        public bool FeedBackOnTrainer { get; set; }
        public string NominationType { get; set; }
        public string NominatedBy { get; set; }
        /// <summary>
        /// Capacity, AvailableSeat and NoOfWaitingSeats are strings, so any seat arithmetic must
        /// parse them first.
        /// </summary>
        public string Capacity { get; set; }
        public string SeatStatus { get; set; }
        public string AvailableSeat { get; set; }
        public string NoOfWaitingSeats { get; set; }
        public string Confirmed { get; set; }
        public string Attended { get; set; }
        public string IsCertificate { get; set; }
        /// <summary>
        /// SelfNomination, SendNomination and IsAutoAccepted are bools here, while
        /// ClsUserAgendaList keeps IsSelfNominate and IsAutoAccepted as strings, so copying between
        /// the two needs a conversion.
        /// </summary>
        public bool SelfNomination { get; set; }
        public bool SendNomination { get; set; }
        public bool IsAutoAccepted { get; set; }
        /// <summary>
        /// Each range exists both as one string and, below, as separate start and end date strings;
        /// nothing here keeps the two in agreement.
        /// </summary>
        public string AcceptanceRange { get; set; }
        public string SelfNominationRange { get; set; }
        public string SendNominationRange { get; set; }
        public string SelfNominationStartDate { get; set; }
        public string SelfNominationEndDate { get; set; }
        public string SendNominationStartDate { get; set; }
        public string SendNominationEndDate { get; set; }
        public string AcceptanceRangeStartDate { get; set; }
        public string AcceptanceRangeEndDate { get; set; }
        public string WaitingListRejectionDate { get; set; }
        public string TrainingClosureDate { get; set; }
        public string ManDay { get; set; }
        public string ManHours { get; set; }
        public string Agenda { get; set; }
        public string Objective { get; set; }
        public string Prerquisites { get; set; }
        public string TrainingEquipment { get; set; }
        public string Travel { get; set; }
        public string Hotel { get; set; }
        public string Other { get; set; }
        public string HotelNeeded { get; set; }
        public string OrganiserName { get; set; }
        public string OrganiserEmail { get; set; }
        public string OrganiserPhone { get; set; }
        public string UserRejectionReason { get; set; }
        public string ManagerRejectionReason { get; set; }
        public string LearningPath { get; set; }
    }
}
