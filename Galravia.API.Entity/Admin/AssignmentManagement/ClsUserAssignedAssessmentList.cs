/*
 * Bundles users, their master mappings and their assigned assessments as separate lists, which can
 * be linked through the Ref_User_ID that each element type carries.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedAssessmentList
    {
        public List<ClsUsersList> users { get; set; }
        public List<ClsUserMasterMap> userMasters { get; set; }
        public List<ClsUserAssignedAssessment> assignedAssessment { get; set; }
    }
}
