/*
 * Describes one feedback category with domain, category and type IDs, name, description, active
 * flag, response text and per-language entries.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsFeedbackCategory
    {
        public long domainID { get; set; }
        public long categoryID { get; set; }
        public long categoryTypeID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isActive { get; set; }
        public string response { get; set; }
        /// <summary>
        /// Null unless assigned, so readers must check before iterating.
        /// </summary>
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
