/*
 * Mirrors a Mailgun domain entry: name, state and spam action, SMTP login and password strings,
 * and a WildCard flag.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class MailgunDomains
    {
        /// <summary>
        /// CreatedAt stays a string, and no date conversion happens here.
        /// </summary>
        public string CreatedAt { get; set; }
        public string Name { get; set; }
        public string SMTPLogin { get; set; }
        public string SMTPPassword { get; set; }
        public string SpamAction { get; set; }
        public string State { get; set; }
        public bool WildCard { get; set; }
    }
}
