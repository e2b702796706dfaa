/*
 * Trainer assigned to a session timing, with Ref_User_ID and TrainerID as separate longs and
 * QrCodeFilePath holding a path string.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainer
    {
        public long TimingID { get; set; }
        public long Ref_User_ID { get; set; }
        public long TrainerID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string SessionName { get; set; }
        public string Status { get; set; }
        public string QrCodeFilePath { get; set; }
    }
}
