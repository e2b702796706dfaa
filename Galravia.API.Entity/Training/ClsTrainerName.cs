/*
 * A trainer's name and type, both strings; ClsTrainingSessions holds a list of these.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainerName
    {
        public string trainerName { get; set; }
        public string trainerType { get; set; }
    }
}
