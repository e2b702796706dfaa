/*
 * Bundles users, their master mappings and their assigned learning paths as separate lists,
 * linkable through the shared Ref_User_ID.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedLearningPathList
    {
        public List<ClsUsersList> users { get; set; }
        public List<ClsUserMasterMap> userMasters { get; set; }
        public List<ClsUserAssignedLearningPath> assignedLearningPath { get; set; }
    }
}
