/*
 * Nomination row for one user; seatAvailabillity and confirmed are strings, with userID the only
 * number.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainingNomination
    {
        public long userID { get; set; }
        public string userName { get; set; }
        public string userStatus { get; set; }
        public string managerStatus { get; set; }
        public string seatAvailabillity { get; set; }
        public string confirmed { get; set; }
    }
}
