/*
 * Three long ids, with the all-lowercase name domainid, plus logData held as a single raw string.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserScormLogData
    {
        public long domainid { get; set; }
        public long courseId { get; set; }
        public long userId { get; set; }
        public string logData { get; set; }
    }
}
