/*
 * Links one user, by Ref_User_ID, to a master name together with that master's selected value and
 * its ID.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserMasterMap
    {
        public long Ref_User_ID { get; set; }
        public string MasterName { get; set; }
        public long UserMasterID { get; set; }
        public string UserMaster { get; set; }
    }
}
