/*
 * Holds an SMTP username and password as two plain strings.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class SMTPDetails
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
