/*
 * Holds a pending rating for a module: IDs, module name and type, a mandatory flag as an int, and
 * its rating options.
 */
using System.Collections.Generic;
using Galravia.API.Entity.Shared;

namespace Galravia.API.Entity.Feedback
{
    public class ClsUserPendingRating
    {
        public long ratingID { get; set; }
        public long moduleID { get; set; }
        public string moduleName { get; set; }
        public string moduleType { get; set; }
        public int isMandatory { get; set; }
        public List<ClsRatingOption> RatingOption { get; set; }
    }
}
