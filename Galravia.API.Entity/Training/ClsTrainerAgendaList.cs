/*
 * Flat agenda row for a trainer's view in which every field, ids and seat counts included, is a
 * string. IsFeedBackOn and InitiateFeedbackOn are text, so a flag or date must be parsed before
 * use. QrCodeFilePath and CompilationFilePath carry paths exactly as given.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainerAgendaList
    {
        public string TrainingBatch_ID { get; set; }
        public string Timing_ID { get; set; }
        public string BatchID { get; set; }
        public string TrainingName { get; set; }
        public string Category_Name { get; set; }
        public string ProviderName { get; set; }
        public string SessionName { get; set; }
        public string SessionStartDate { get; set; }
        public string StartTime { get; set; }
        public string SessionEndDate { get; set; }
        public string EndTime { get; set; }
        public string IsFeedBackOn { get; set; }
        public string InitiateFeedbackOn { get; set; }
        public string Trainee_FF_ID { get; set; }
        public string Trainer_Satus { get; set; }
        public string AvailableSeats { get; set; }
        public string AcceptanceRange { get; set; }
        public string QrCodeFilePath { get; set; }
        public string CompilationFilePath { get; set; }
        public string start { get; set; }
        public string AGENDADATE { get; set; }
    }
}
