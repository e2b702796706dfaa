/*
 * One trainer's assignment to a batch session: trainer, timing and batch IDs, batch code, trainer
 * and user names, company, session dates and times as strings, trainer type, status and user type,
 * auto-accept and active flags, and a response string.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainerDetails
    {
        public long trainer_ID { get; set; }
        public long timing_ID { get; set; }
        public long trainingBatch_ID { get; set; }
        public string batch_ID { get; set; }
        public string trainerName { get; set; }
        public string user_Code { get; set; }
        public string userName { get; set; }
        public string company { get; set; }
        public string sessionName { get; set; }
        public string sessionStartDate { get; set; }
        public string sessionStartTime { get; set; }
        public string sessionEndDate { get; set; }
        public string sessionEndTime { get; set; }
        public string trainerType { get; set; }
        public string trainerSatus { get; set; }
        public string trainerUserType { get; set; }
        public bool autoAcceptStatus { get; set; }
        public bool isActive { get; set; }
        public string response { get; set; }
    }
}
