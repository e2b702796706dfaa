/*
 * Describes one rating with its type, name, color, shape, active flag and list of options.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsRating
    {
        public long DomainID { get; set; }
        public long ID { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public string Shape { get; set; }
        /// <summary>
        /// A plain string kept apart from the RatingOption list; nothing here checks that the IDs
        /// it names and the listed options don't overlap.
        /// </summary>
        public string DeletedOptionIDs { get; set; }
        public bool IsActive { get; set; }
        public string response { get; set; }
        public List<AdminClsRatingOption> RatingOption { get; set; }
    }
}
