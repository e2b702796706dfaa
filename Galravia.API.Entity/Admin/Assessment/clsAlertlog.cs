/*
 * Holds only an assessment name string.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class clsAlertlog
    {
        public string AssessmentName { get; set; }
    }
}
