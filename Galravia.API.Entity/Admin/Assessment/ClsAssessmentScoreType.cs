/*
 * Describes one score type within a domain: identity, name and description, a marking type, a
 * deduction and an active flag.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentScoreType
    {
        public long Ref_Domain_ID { get; set; }
        public long ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Marking_Type { get; set; }
        /// <summary>
        /// Decimal, so a fractional deduction keeps its exact value.
        /// </summary>
        public decimal Deduction { get; set; }
        public bool IsActive { get; set; }
    }
}
