/*
 * Describes one document attached to a learning path step, with step name and number, document and
 * version IDs, URL, name, upload path and a primary flag.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathDocuments
    {
        public string Step { get; set; }
        public int StepNo { get; set; }
        public long DocumentID { get; set; }
        public long DocumentVersionID { get; set; }
        public string DocumentUrl { get; set; }
        public string name { get; set; }
        public string uploadpath { get; set; }
        public bool isPrimary { get; set; }
    }
}
