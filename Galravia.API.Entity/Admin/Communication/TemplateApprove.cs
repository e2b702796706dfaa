/*
 * Pairs a template Guid and language id with one named parameter and its string value.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class TemplateApprove
    {
        public Guid TemplateCode { get; set; }
        public long LanguageID { get; set; }
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
    }
}
