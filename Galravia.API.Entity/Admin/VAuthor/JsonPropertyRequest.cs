/*
 * Wraps one ClsJsonProperty object together with a user code string.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class JsonPropertyRequest
    {
        public string UserCode { get; set; }
        public ClsJsonProperty objClsJsonProperty { get; set; }
    }
}
