/*
 * Agenda row for a user in which only TrainingID is numeric; batch and timing ids, seat counts,
 * flags and ranges are all strings. IsAutoAccepted and IsSelfNominate are text here, unlike the
 * bools in ClsTrainingBatchDetail.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsUserAgendaList
    {
        public long TrainingID { get; set; }
        public string TrainingBatch_ID { get; set; }
        public string Timing_ID { get; set; }
        public string BatchID { get; set; }
        public string TrainingName { get; set; }
        public string Category_Name { get; set; }
        public string NominationType { get; set; }
        public string SessionName { get; set; }
        public string SessionStartDate { get; set; }
        public string StartTime { get; set; }
        public string SessionEndDate { get; set; }
        public string EndTime { get; set; }
        public string IsAutoAccepted { get; set; }
        public string IsSelfNominate { get; set; }
        public string AvailableSeats { get; set; }
        public string WaitingSeats { get; set; }
        /// <summary>
        /// EquivalentStatus sits beside UserStatus and ManagerStatus with no rule here tying them
        /// together.
        /// </summary>
        public string EquivalentStatus { get; set; }
        public string UserConfirmed { get; set; }
        public string UserStatus { get; set; }
        public string ManagerStatus { get; set; }
        public string AcceptanceRange { get; set; }
        public string SelfNominationRange { get; set; }
        /// <summary>
        /// start and AGENDADATE are strings, as in the manager and trainer agenda rows.
        /// </summary>
        public string start { get; set; }
        public string AGENDADATE { get; set; }
        public string ProviderName { get; set; }
    }
}
