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
        public string preLogin { get; set; }
        public string appearAfter { get; set; }
        public string disappearAfter { get; set; }
        public string allAudience { get; set; }
        public string typeName { get; set; }
        public bool isActive { get; set; }
        public string response { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
