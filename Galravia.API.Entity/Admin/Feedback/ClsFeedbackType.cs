/*
 * Holds one feedback type's domain, ID, name, description, active flag and response text.
 */
namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsFeedbackType
    {
        public long domainID { get; set; }
        public long feedBackTypeID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isActive { get; set; }
        public string response { get; set; }
    }
}
