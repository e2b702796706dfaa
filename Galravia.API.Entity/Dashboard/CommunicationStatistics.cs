/*
 * Holds counts of assignment, reminder and welcome emails for one domain, as ints that default to
 * 0.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class CommunicationStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public int AssignmentEmails { get; set; }
        public int ReminderEmails { get; set; }
        public int WelcomeEmails { get; set; }
    }
}
