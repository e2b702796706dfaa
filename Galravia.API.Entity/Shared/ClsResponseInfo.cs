/*
 * Carries a message, a numeric ObjectID and two operation strings; unset values stay null or 0.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsResponseInfo
    {
        public string message { get; set; }
        public long ObjectID { get; set; }
        public string operationId { get; set; }
        public string Operation { get; set; }
    }
}
