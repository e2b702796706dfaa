/*
 * Minimal reply shape: a string id and a message, both null until assigned.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class ResponseModel
    {
        public string id { get; set; }
        public string message { get; set; }
    }
}
