/*
 * Holds three achievement values as strings, one each for the user, the team and the organisation.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsAchievement
    {
        public string UserAchievement { get; set; }
        public string TeamAchievement { get; set; }
        public string OrganisationAchievement { get; set; }
    }
}
