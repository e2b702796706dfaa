/*
 * One row of an individual OJT report: form, task group, objectives, task, status, completion date
 * as text, an int rating and a comment.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsOJTReportList
    {
        public string Form_Name { get; set; }
        public string TaskGroup_Name { get; set; }
        public string Objectives { get; set; }
        public string Task_Name { get; set; }
        public string Status { get; set; }
        public string CompletedDate { get; set; }
        public int Rating { get; set; }
        public string Comment { get; set; }
    }
}
