/*
 * Holds one FAQ topic's numeric ID, name and description.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsFAQData
    {
        public long FAQRefTopicID { get; set; }
        public string FAQTopicName { get; set; }
        public string FAQTopicDesc { get; set; }
    }
}
