/*
 * One session of a batch with its trainers in trainerName, a list of ClsTrainerName that is null
 * until set. QRCodePerSession is an int and Unique_ID a string, whereas QRCode holds Unique_ID as
 * a Guid.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Training
{
    public class ClsTrainingSessions
    {
        public long trainingBatchID { get; set; }
        public string batchID { get; set; }
        public long timingID { get; set; }
        public string trainingName { get; set; }
        public string sessionName { get; set; }
        public string startDate { get; set; }
        public string startTime { get; set; }
        public string endDate { get; set; }
        public string endTime { get; set; }
        public int QRCodePerSession { get; set; }
        public string Unique_ID { get; set; }
        public List<ClsTrainerName> trainerName { get; set; }
    }
}
