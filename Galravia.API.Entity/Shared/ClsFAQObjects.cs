/*
 * One FAQ hit in a global search: the question, answer, topic and the question's sequence number.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsFAQObjects
    {
        public long Ref_QuestionAnswer_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public string Topic_Name { get; set; }
        public string FAQ_Question { get; set; }
        public string FAQ_Answer { get; set; }
        public int Question_SequenceNo { get; set; }
    }
}
