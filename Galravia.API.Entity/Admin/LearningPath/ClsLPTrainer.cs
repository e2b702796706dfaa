/*
 * Links one learning path, by ID and name, to one trainer's ID, code, email and name.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLPTrainer
    {
        public long Ref_LP_ID { get; set; }
        public string LearningPath_Name { get; set; }
        public long Ref_Trainer_ID { get; set; }
        public string TrainerUserCode { get; set; }
        public string TrainerUserEmail { get; set; }
        public string TrainerUserName { get; set; }
    }
}
