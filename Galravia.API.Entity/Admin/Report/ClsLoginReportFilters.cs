/*
 * Login report filters: user field, audience, last action, first login and last login dates, login
 * status, browser, and int From/To bounds for login hits, duration and days.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLoginReportFilters : ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string LastActionDate { get; set; }
        public string FirstLoginDate { get; set; }
        public string LastLoginDate { get; set; }
        /// <summary>
        /// These int bounds default to 0, so an unset bound reads the same as a bound of 0.
        /// </summary>
        public int LoginHitsFrom { get; set; }
        public int LoginHitsTo { get; set; }
        public int DurationFrom { get; set; }
        public int DurationTo { get; set; }
        public int DaysFrom { get; set; }
        public int DaysTo { get; set; }
        public string LoginStatus { get; set; }
        public string Browser { get; set; }
    }
}
