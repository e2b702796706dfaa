/*
 * Parameter bag for a report or process call: process and procedure names, search fields,
 * master-data and audience ID strings, user field filters, and lists of user codes and emails.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class APIRequestParameters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportName { get; set; }
        public string SearchCriteria { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        /// <summary>
        /// These two lists are null unless assigned, whereas the ID fields above pack several
        /// values into one string.
        /// </summary>
        public List<string> UserCodes { get; set; }
        public List<string> UserEmails { get; set; }
    }
}
