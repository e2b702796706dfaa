/*
 * Wraps a single response string and carries nothing else.
 */
namespace Galravia.API.Entity.Shared
{
    public class IntergrationResponse
    {
        public string response { get; set; }
    }
}
