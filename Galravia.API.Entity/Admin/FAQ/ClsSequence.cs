/*
 * Assigns one sequence number to one question in one domain.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsSequence
    {
        public long DomainID { get; set; }
        public long Ref_Question_ID { get; set; }
        public int Sequence { get; set; }
    }
}
