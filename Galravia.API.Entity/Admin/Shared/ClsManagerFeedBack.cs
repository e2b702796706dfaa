/*
 * A manager feedback entry: a long ID and an int period.
 */
namespace Galravia.API.Entity.Admin.Shared
{
    public class ClsManagerFeedBack
    {
        public long ManagerFeedBackID { get; set; }
        public int ManagerFeedBackPeriod { get; set; }
    }
}
