/*
 * Gathers a user's competency list and the competency types, with submission, attempt and
 * rejection flags for both the user and the manager, feedback text, a domain ID and three Guid
 * codes. The Guid fields are non-nullable, so when unset they hold Guid.Empty.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Competency
{
    public class ClsUserCompetencies
    {
        public List<ClsUserCompetency> Competencies { get; set; }
        public string Comments { get; set; }
        public bool Is_User_Submit { get; set; }
        public bool Is_Manager_Submit { get; set; }
        public bool Is_Attempt_All_User { get; set; }
        public bool Is_Attempt_All_Manager { get; set; }
        public bool Is_Rejected { get; set; }
        public bool Is_Current_Role { get; set; }
        public bool Is_Most_Suited_Role { get; set; }
        public string ManagerOverAllFeedback { get; set; }
        public List<ClsUserCompetencyType> Competency_Types { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid UCMM_Code { get; set; }
        public Guid MCMM_Code { get; set; }
        public Guid StageCode { get; set; }
    }
}
