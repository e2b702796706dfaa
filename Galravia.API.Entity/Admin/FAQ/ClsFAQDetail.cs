/*
 * Holds one FAQ's question, answer and search text with its FAQ, domain and topic IDs, its
 * sequence number and active flag.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsFAQDetail
    {
        public string Question { get; set; }
        public string Answer { get; set; }
        public string FAQSearch { get; set; }
        public long Ref_FAQ_ID { get; set; }
        public long Ref_Domain_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public int Sequence { get; set; }
        public bool Active_Flag { get; set; }
    }
}
