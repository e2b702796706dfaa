/*
 * One language version of a signature: signature code and identifier, language code, name and
 * optional id, the content and a jsonTemplate string.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class SignatureDetails
    {
        public string signatureCode { get; set; }
        public string identifier { get; set; }
        public string languageCode { get; set; }
        public string languageName { get; set; }
        public long? refLanguageID { get; set; }
        public string signatureContent { get; set; }
        public string jsonTemplate { get; set; }
    }
}
