/*
 * Pairs a competency type's code with its name, both as plain strings.
 */
namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsCompetencyType
    {
        public string competencyTypeCode { get; set; }
        public string competencyTypeName { get; set; }
    }
}
