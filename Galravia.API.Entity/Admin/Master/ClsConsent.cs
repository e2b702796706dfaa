/*
 * Describes one consent: domain and consent keys, what it is for, whether the site requires it, an
 * active flag, and its language versions in Versions.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Master
{
    public class ClsConsent
    {
        public long Ref_Domain_ID { get; set; }
        public long Ref_Consent_ID { get; set; }
        public string ConsentFor { get; set; }
        public bool RequireToUseSite { get; set; }
        public bool IsActive { get; set; }
        public string LastVersionDate { get; set; }
        public List<ClsConsentVersion> Versions { get; set; }
    }
}
