/*
 * Holds one competency type's nullable code, its name and a colour string.
 */
using System;

namespace Galravia.API.Entity.Competency
{
    public class ClsUserCompetencyType
    {
        public Guid? Competency_Type_Code { get; set; }
        public string Type { get; set; }
        public string color { get; set; }
    }
}
