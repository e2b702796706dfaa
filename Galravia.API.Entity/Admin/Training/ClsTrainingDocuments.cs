/*
 * Holds a training document's id and a free-text userOrTrainer marker.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingDocuments
    {
        public long trainingDocumentID { get; set; }
        public string userOrTrainer { get; set; }
    }
}
