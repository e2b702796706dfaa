/*
 * Wraps one text message as the only member of this object.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsAdminResponseInfo
    {
        public string message { get; set; }
    }
}
