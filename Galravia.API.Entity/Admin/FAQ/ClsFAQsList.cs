/*
 * One FAQ list row with its FAQ and topic IDs, topic name, question, keywords, sequence and active
 * flag.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsFAQsList
    {
        public long Ref_FAQ_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public string TopicName { get; set; }
        public string Question { get; set; }
        public string FAQ_Keywords { get; set; }
        public int Sequence { get; set; }
        public bool Active_Flag { get; set; }
    }
}
