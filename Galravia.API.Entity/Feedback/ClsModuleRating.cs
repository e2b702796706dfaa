/*
 * Carries module rating figures: an option count and value, total votes, a decimal average and a
 * response string.
 */
namespace Galravia.API.Entity.Feedback
{
    public class ClsModuleRating
    {
        public int Counts { get; set; }
        public int Rating { get; set; }
        public int Total_Votes { get; set; }
        public decimal AVGRating { get; set; }
        public string Response { get; set; }
    }
}
