/*
 * Holds three lists together: users, their master mappings and their locked assessments.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsLockedAssessment
    {
        public List<ClsUsersList> users { get; set; }
        public List<ClsUserMasterMap> userMasters { get; set; }
        public List<ClsLockedAssessmentList> lockedAssessment { get; set; }
    }
}
