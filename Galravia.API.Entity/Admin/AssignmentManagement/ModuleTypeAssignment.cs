/*
 * One module type in a domain with a checked flag and its values packed into a single string.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ModuleTypeAssignment
    {
        public string Module_Type { get; set; }
        public bool IsChecked { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string ModuleTypeValues { get; set; }
    }
}
