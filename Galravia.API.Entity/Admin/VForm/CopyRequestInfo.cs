/*
 * Names a source domain id, a target domain id, a user code and one module Guid.
 */
namespace Galravia.API.Entity.Admin.VForm
{
    public class CopyRequestInfo
    {
        public long From_Ref_Domain_Id { get; set; }
        public long To_Ref_Domain_Id { get; set; }
        public string UserCode { get; set; }
        public Guid ModuleCode { get; set; }
    }
}
