/*
 * Gives a short view of one assessment: its id, topic and assignment ids, version, name, status,
 * int score, duration, and due, start, end and last-update times, all times kept as strings.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsQuickViewAssessment
    {
        public long id { get; set; }
        public long Ref_Topic_ID { get; set; }
        public long AssignmentID { get; set; }
        public int AssignmentVersionNo { get; set; }
        public string name { get; set; }
        public string status { get; set; }
        public int score { get; set; }
        public string duration { get; set; }
        public string DueDateTime { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string LAST_UPDATED_DATETIME { get; set; }
    }
}
