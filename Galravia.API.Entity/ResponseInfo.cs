/*
 * A basic reply with an integer status and a message.
 */
namespace Galravia.API.Entity
{
    public class ResponseInfo
    {
        public int Status { get; set; }
        public string Message { get; set; }
    }
}
