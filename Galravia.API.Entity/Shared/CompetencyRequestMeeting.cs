/*
 * Competency entry keyed by a Guid, with a name and a long Sequence.
 */
using System;

namespace Galravia.API.Entity.Shared
{
    public class CompetencyRequestMeeting
    {
        public Guid Competency_Code { get; set; }
        public string Competency_Name { get; set; }
        public long Sequence { get; set; }
    }
}
