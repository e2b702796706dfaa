/*
 * Requests an action on a forum answer: the answer, domain, acting user, an action value and a
 * flag string.
 */
namespace Galravia.API.Entity.Forum
{
    public class AnswerActionModel
    {
        public long Ref_Answer_Id { get; set; }
        public string Action_Value { get; set; }
        public long Ref_Domain_Id { get; set; }
        public long CreatedBy { get; set; }
        public string Flag { get; set; }
    }
}
