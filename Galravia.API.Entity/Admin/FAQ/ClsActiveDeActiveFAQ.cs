/*
 * Names FAQs by one ID string, a domain and an integer flag.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsActiveDeActiveFAQ
    {
        public string Ref_FAQ_IDs { get; set; }
        public long Ref_Domain_ID { get; set; }
        public int FAQFlag { get; set; }
    }
}
