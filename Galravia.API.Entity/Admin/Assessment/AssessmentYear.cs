/*
 * Ties one assessment year to a domain and a user through a Guid code, and a DBParameter built
 * from that code without a type sends it as DbType.Guid.
 */
using System;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class AssessmentYear
    {
        public long Ref_Domain_ID { get; set; }
        public long Ref_User_ID { get; set; }
        public long Assessment_Year { get; set; }
        public Guid Assessment_Code { get; set; }
        public bool Is_Active { get; set; }
        public long Ref_AssessmentYear_ID { get; set; }
    }
}
