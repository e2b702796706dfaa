/*
 * Participant row that repeats batch-wide values, batchStatus and the two seat counts as strings,
 * on each user.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsParticipantsList
    {
        public long userID { get; set; }
        public string userName { get; set; }
        public string userStatus { get; set; }
        public string managerStatus { get; set; }
        public string userConfirmed { get; set; }
        public string batchStatus { get; set; }
        public string availableSeats { get; set; }
        public string waitingSeats { get; set; }
    }
}
