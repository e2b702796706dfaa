/*
 * Links an object to its topic by ID and name. CreatedDate and EndDate are preformatted strings,
 * not DateTime values.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsRecentAddedObjects
    {
        public long TopicID { get; set; }
        public long ObjectID { get; set; }
        public string TopicName { get; set; }
        public string ObjectName { get; set; }
        public string CreatedDate { get; set; }
        public string EndDate { get; set; }
    }
}
