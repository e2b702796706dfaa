/*
 * Carries a user id, a user name and whether that entry is selected.
 */
namespace Galravia.API.Entity.Admin.Competency
{
    public class Competency_Master
    {
        public long Ref_UserMaster_ID { get; set; }
        public string UserMaster_Name { get; set; }
        public bool Selected { get; set; }
    }
}
