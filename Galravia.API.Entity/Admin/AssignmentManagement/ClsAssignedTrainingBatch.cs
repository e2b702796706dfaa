/*
 * Wraps a list of ClsTrainingsAndUers entries under training.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsAssignedTrainingBatch
    {
        public List<ClsTrainingsAndUers> training { get; set; }
    }
}
