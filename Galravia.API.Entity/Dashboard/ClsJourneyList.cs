/*
 * Holds one completed module in a user's journey. The score, completion date and year are strings,
 * so ordering by them compares text rather than numbers or dates.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsJourneyList
    {
        public string UserName { get; set; }
        public long ModuleID { get; set; }
        public string ModuleName { get; set; }
        public string ModuleType { get; set; }
        public string ModuleScore { get; set; }
        public string CompletionDate { get; set; }
        public bool IsCertificate { get; set; }
        public string Year { get; set; }
        public string Image { get; set; }
    }
}
