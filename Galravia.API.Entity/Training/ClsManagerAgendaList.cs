/*
 * Flat agenda row for a manager's view where every field, ids and seat counts included, is a
 * string. TrainingBatch_ID is text here though ClsTrainingBatchDetail holds it as a long, so
 * copying between them needs a conversion. AvailableSeats, WaitingSeats and UserCounts must be
 * parsed before any arithmetic.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsManagerAgendaList
    {
        public string TrainingBatch_ID { get; set; }
        public string BatchID { get; set; }
        public string TrainingName { get; set; }
        public string Category_Name { get; set; }
        public string SessionName { get; set; }
        public string SessionStartDate { get; set; }
        public string StartTime { get; set; }
        public string SessionEndDate { get; set; }
        public string EndTime { get; set; }
        public string IsSelfNominate { get; set; }
        public string IsSendNominate { get; set; }
        public string AvailableSeats { get; set; }
        public string WaitingSeats { get; set; }
        public string UserCounts { get; set; }
        public string AcceptanceRange { get; set; }
        public string SendNominationRange { get; set; }
        public string start { get; set; }
        public string AGENDADATE { get; set; }
        public string ProviderName { get; set; }
    }
}
