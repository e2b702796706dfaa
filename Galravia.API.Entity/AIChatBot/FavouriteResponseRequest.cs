/*
 * Carries a flag, an int chat history id and a checked state for one entry.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class FavouriteResponseRequest
    {
        public string Flag { get; set; }
        public int Ref_ChatHistoryId { get; set; }
        public bool IsChecked { get; set; }
    }
}
