/*
 * Bundles users, their master mappings and their assigned surveys as separate lists, linkable by
 * Ref_User_ID.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedSurveyList
    {
        public List<ClsUsersList> users { get; set; }
        public List<ClsUserMasterMap> userMasters { get; set; }
        public List<ClsUserAssignedSurvey> assignedSurvey { get; set; }
    }
}
