/*
 * Pairs a form code with its form name; both members are strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsFormsList
    {
        public string FormCode { get; set; }
        public string FormName { get; set; }
    }
}
