/*
 * Carries a flag, an int chat history id and a free-text value for one entry.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class LikedDislikedResponseRequest
    {
        public string Flag { get; set; }
        public int Ref_ChatHistoryId { get; set; }
        public string Value { get; set; }
    }
}
