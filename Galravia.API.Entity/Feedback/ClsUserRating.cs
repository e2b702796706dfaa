/*
 * Carries a rating choice for a module: domain, module, selected option, a mode string and a
 * count.
 */
namespace Galravia.API.Entity.Feedback
{
    public class ClsUserRating
    {
        public long DomainID { get; set; }
        public long ModuleID { get; set; }
        public string ModuleType { get; set; }
        public long OptionID { get; set; }
        public string Mode { get; set; }
        public long Count { get; set; }
    }
}
