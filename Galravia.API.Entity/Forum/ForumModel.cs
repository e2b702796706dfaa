/*
 * Holds a forum's definition: name, identifier, description, rules, topic, audience object type
 * and values, visibility, admin users, posting rights and an active flag.
 */
namespace Galravia.API.Entity.Forum
{
    public class ForumModel
    {
        public long Ref_Forum_ID { get; set; }
        public string ForumName { get; set; }
        public string ForumIdentifier { get; set; }
        public string ForumDescription { get; set; }
        public string ForumRule { get; set; }
        public long Ref_Topic_ID { get; set; }
        public string objectType { get; set; }
        public string objectValues { get; set; }
        public bool IsPublic { get; set; }
        public string Filepath { get; set; }
        public string AdminUsers { get; set; }
        public bool Is_Active { get; set; }
        public long Ref_Domain_ID { get; set; }
        /// <summary>
        /// Flag is a free string, and this type does not limit which values it takes.
        /// </summary>
        public string Flag { get; set; }
        public string PostRight { get; set; }
        public string ReplyOnPostRight { get; set; }
    }
}
