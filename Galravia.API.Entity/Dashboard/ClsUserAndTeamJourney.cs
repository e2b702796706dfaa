/*
 * Pairs journey entries with certificate counts per module type; both lists start null.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Dashboard
{
    public class ClsUserAndTeamJourney
    {
        public List<ClsJourneyList> Journey { get; set; }
        public List<ClsCertificateCount> CertificateCount { get; set; }
    }
}
