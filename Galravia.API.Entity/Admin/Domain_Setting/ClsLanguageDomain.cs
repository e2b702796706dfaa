/*
 * Describes a language with its name, a nullable default flag and a subscriber count.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsLanguageDomain
    {
        public long Ref_Language_ID { get; set; }
        public string Language_Name { get; set; }
        public bool? DefaultLanguage { get; set; }
        public int Subscribers { get; set; }
    }
}
