/*
 * One FAQ row for export: question ID, question and answer text, sequence number and search
 * keywords.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsFAQExport
    {
        public long QuestionID { get; set; }
        public string FAQ_Question_Text { get; set; }
        public string FAQ_Answer { get; set; }
        public int Set_FAQ_Sequence_No { get; set; }
        public string Keywords_For_Search { get; set; }
    }
}
