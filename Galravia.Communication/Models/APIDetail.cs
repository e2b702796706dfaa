using Galravia.API.Security;
using Newtonsoft.Json;

namespace Galravia.Communication.Models.Configuration
{
    /// <summary>
    /// A provider's configuration: its name, endpoint (API), credentials and, for SMTP, the login
    /// kept in Extras.
    /// </summary>
    public class APIDetail
    {
        public Guid APIDetails_Code { get; set; }
        public Guid Mode_Code { get; set; }
        public string Mode { get; set; }
        public string TenantID { get; set; }
        public string ServiceProvider { get; set; }
        public string API { get; set; }
        public string APIKey { get; set; }
        public string SecretKey { get; set; }
        public string Extras { get; set; }
        public int Sequence { get; set; }
        public bool IsExtraColumnUsed { get; set; }
        public long Ref_Domain_ID { get; set; }
        public SMTPDetails SMTPDetails { get; set; }
        public string division { get; set; }
        public string subDivisionId { get; set; }

        /// <summary>
        /// The SMTP login stored as JSON in Extras ({"Username":..,"Password":..}, each encrypted with
        /// the key unless blank), decrypted; null when there is no JSON.
        /// </summary>
        public static SMTPDetails GetSMTPDetails(string extras, string key)
        {
            SMTPDetails details = string.IsNullOrWhiteSpace(extras) ? null : JsonConvert.DeserializeObject<SMTPDetails>(extras);
            if (details != null)
            {
                details.Username = string.IsNullOrWhiteSpace(details.Username) ? details.Username : ClsEncryption.DecryptString(details.Username, key);
                details.Password = string.IsNullOrWhiteSpace(details.Password) ? details.Password : ClsEncryption.DecryptString(details.Password, key);
            }
            return details;
        }
    }

    public class SMTPDetails
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
