/*
 * One document link with two version-related ids. Size, Type and Version_Number are strings, and
 * IsDownloaded is an int rather than a bool, so values other than 0 and 1 fit.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsDocument
    {
        public long DocumentID { get; set; }
        public long DocumentVersionID { get; set; }
        public string Name { get; set; }
        public string Size { get; set; }
        public string Url { get; set; }
        public string Type { get; set; }
        public int IsDownloaded { get; set; }
        public string UserOrTrainer { get; set; }
        public string Doctype { get; set; }
        public string Version_Number { get; set; }
        public string DocPath { get; set; }
        public long DocumentLinkID { get; set; }
    }
}
