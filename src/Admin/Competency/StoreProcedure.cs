namespace Galravia.API.DataAccessLayer.Admin.Competency
{
    /// <summary>
    /// Schema and procedure names run by CompetencyDataAccessLayer; each member's name is the name passed to the database.
    /// </summary>
    public enum StoreProcedure
    {
        API,
        AddModifyCompetency,
        AddModifyCompetencyType,
        AddModifyObjectLanguageMapping,
        AddModifyProficiency,
        GetCompetencyAndType,
        GetCompetencyDetails,
        GetCompetencyTypeDetails,
        GetProficiencyDetails,
        ManageCompetency,
        ManageProficiency,
        SP_CompetencyProficiencyMapping,
        SP_InsertCompetencyMaster,
        USP_GEN_COMPETENCY_CRUD,
        USP_GEN_PROFICIENCY_CRUD
    }
}
