/*
 * Training IDs packed in one string, with a long domain key, an action and a response.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsActiveDeactiveTraining
    {
        public long domainID { get; set; }
        public string trainingIDs { get; set; }
        public string Action { get; set; }
        public string response { get; set; }
    }
}
