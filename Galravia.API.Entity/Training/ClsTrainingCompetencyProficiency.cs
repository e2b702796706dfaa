/*
 * Same four fields as ClsUserObjectCompetency without the object id and type.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsTrainingCompetencyProficiency
    {
        public string CompetencyType { get; set; }
        public string CompetencyName { get; set; }
        public string ProficiencyName { get; set; }
        public string Color { get; set; }
    }
}
