/*
 * Calendar entry whose lowercase title, url, start, end, className and description sit beside
 * batch fields; every field is a string, the ids and the start and end times included.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainingCalendar
    {
        public string TrainingBatch_ID { get; set; }
        public string BatchID { get; set; }
        public string TrainingName { get; set; }
        public string SessionName { get; set; }
        public string IsSelfNominate { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        public string start { get; set; }
        public string end { get; set; }
        public string className { get; set; }
        public string description { get; set; }
        public string IsSendNominate { get; set; }
        public string Timing_ID { get; set; }
    }
}
