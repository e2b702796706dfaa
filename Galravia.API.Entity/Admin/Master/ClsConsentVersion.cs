/*
 * Holds one language version of a consent: language key and name, title, policy and consent
 * statements, label, and flags for default and active.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsConsentVersion
    {
        public long Ref_ConsentVersion_ID { get; set; }
        public long Ref_Language_ID { get; set; }
        public string LanguageName { get; set; }
        public string ConsentType { get; set; }
        public string ConsentTitle { get; set; }
        public string PolicyStatement { get; set; }
        public string ConsentStatement { get; set; }
        public string ConsentLabel { get; set; }
        /// <summary>
        /// VersionNo and PPRTime are ints that are 0 when unset.
        /// </summary>
        public int VersionNo { get; set; }
        public int PPRTime { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }
}
