/*
 * Describes one feedback: domain, type and own IDs, name, description, display settings, timing
 * and audience flags, a response text and per-language entries.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsFeedback
    {
        public long domainID { get; set; }
        public long feedbackTypeID { get; set; }
        public long feedbackID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string displayType { get; set; }
        public bool preLogin { get; set; }
        /// <summary>
        /// appearAfter and disappearAfter are plain ints with no unit or order check between them.
        /// </summary>
        public int appearAfter { get; set; }
        public int disappearAfter { get; set; }
        public bool allAudience { get; set; }
        public string typeName { get; set; }
        public bool isActive { get; set; }
        public string response { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
