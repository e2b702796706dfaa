/*
 * Records one API call: its URL, payload, HTTP method, status code and any error message.
 */
namespace Galravia.API.Entity.OpenAPI
{
    public class ApiLog
    {
        public string RequestUrl { get; set; }
        public string Payload { get; set; }
        public string HttpMethod { get; set; }
        public long StatusCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
