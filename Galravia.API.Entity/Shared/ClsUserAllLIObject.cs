/*
 * Pairs two long references with four object strings; ObjectID is text here even though
 * Ref_Object_ID holds a number.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserAllLIObject
    {
        public long Ref_Topic_ID { get; set; }
        public long Ref_Object_ID { get; set; }
        public string ObjectType { get; set; }
        public string ObjectID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectKeyword { get; set; }
    }
}
