/*
 * Holds a competency record with underscore-named properties. Both the competency and its type
 * appear as a display name plus a Guid code.
 */
using System;

namespace Galravia.API.Entity.Admin.Competency
{
    public class CompetencyMaster
    {
        public string Competency_Name { get; set; }
        public Guid Competency_Code { get; set; }
        public string Competency_Type { get; set; }
        public Guid Competency_Type_Code { get; set; }
        public string Competency_Description { get; set; }
        public bool Is_Active { get; set; }
    }
}
