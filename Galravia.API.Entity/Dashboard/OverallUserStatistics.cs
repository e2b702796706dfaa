/*
 * Holds totals across all domains of active admin users, active sessions and active users.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class OverallUserStatistics
    {
        public int AllDomainActiveAdminUser { get; set; }
        public int AllDomainActiveSessions { get; set; }
        public int AllDomainActiveUser { get; set; }
    }
}
