/*
 * Holds one topic with its own and parent keys, name, image, icon, path, sequence and active flag.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsTopicDetails
    {
        public long domainID { get; set; }
        public long topicID { get; set; }
        public long parentID { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public string description { get; set; }
        /// <summary>
        /// isParent is an int, not a bool, so it can hold values other than 0 and 1.
        /// </summary>
        public int isParent { get; set; }
        public string response { get; set; }
        public bool isActive { get; set; }
        public string icon { get; set; }
        public string path { get; set; }
        public int sequence { get; set; }
        public string topicUseBy { get; set; }
    }
}
