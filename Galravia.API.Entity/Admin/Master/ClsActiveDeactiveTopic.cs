/*
 * Topic IDs packed in one string, with a long domain key, an action and a response.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsActiveDeactiveTopic
    {
        public long domainID { get; set; }
        public string topicIDs { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
