/*
 * One batch document entry: name, pre- and post-training document strings, file size as text and a
 * userOrTrainer marker.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsGeneralDocuments
    {
        public string documentName { get; set; }
        public string pre_TrainingDoc { get; set; }
        public string post_TrainingDoc { get; set; }
        public string filesize { get; set; }
        public string userOrTrainer { get; set; }
    }
}
