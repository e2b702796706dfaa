/*
 * Reads and writes learning-path records for an admin API by calling stored procedures in the API
 * schema through the SQL helper, which is built afresh from the injected configuration inside
 * every method. AddModifyLearningPath saves the path row first and takes the key the procedure
 * returns. It then writes each child mapping under that key: steps, competencies, equivalences,
 * documents, retain-and-reset rules, languages, parameters, templates, images and experts. Finally
 * it picks a status string and evicts the cached copy of a modified path. The other methods send a
 * few filter or action parameters, run the procedure on a thread-pool thread, and map the rows of
 * the returned table into entity lists, returning an empty list when nothing comes back. The
 * configuration and the cache service are held as instance state and are used by every call made
 * on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;

using Microsoft.Extensions.Configuration;
using SQLHelper = Galravia.API.DataHelper.DataHelper.MSSqlDBHelper;
using Galravia.API.DataHelper.DataHelper;
using System.Linq;
using Galravia.API.Entity.Admin.LearningPath;
using System.Net;
using System.Threading.Tasks;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        // Configuration Object for reading valuse from appsettings.json 
        private IConfiguration _configuration;
        /// <summary>
        /// Used by AddModifyLearningPath to drop the cached entry keyed by a path's id once a
        /// modification of that path has been saved; no new or read path touches it here.
        /// </summary>
        private readonly RedisCacheService _cache;
        /// <summary>
        /// Runs once, before the first instance is created, so the callback is registered before
        /// any instance method runs; because it uses += it adds to, and does not replace, callbacks
        /// registered elsewhere in the process.
        /// </summary>
        static LearningPathDataAccessLayer()
        {
            // The callback is added to the process-wide ServicePointManager once per process, when
            // the type is first used, so it affects all outbound connections that consult it. It
            // accepts a certificate only when there are no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// Neither dependency is checked for null here, so a null value only shows up later, in
        /// whichever call first uses it.
        /// </summary>
        public LearningPathDataAccessLayer(IConfiguration iconfiguration, RedisCacheService cache)
        {
            _cache = cache;
            _configuration = iconfiguration;
        }

        #region public string AddModifyLearningPath(string UserCode, ClsLearningPathDetails ObjLearningPath)       

        /// <summary>
        /// To Add new LearningPath Details to DB
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjLearningPath"></param>
        /// <returns></returns>
        public string AddModifyLearningPath(string UserCode, ClsLearningPathDetails ObjLearningPath)
        {
            // The catch block at the end only rethrows, so an exception from building parameters,
            // from the parent save or from any child save leaves the method at once, and the
            // mappings after the failing one are not written.
            try
            {
                //Create New DBParameter Collection Object
                DBParameterCollection paramCol = new DBParameterCollection();

                //Initialize Parmaeter objects 
                DBParameter param = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                paramCol.Add(param);

                // The incoming id is sent as is; the status check at the end treats an incoming id
                // of 0 as an add and a positive id as a modify.
                param = new DBParameter("@Ref_LP_ID", ObjLearningPath.id, DbType.Int64);
                paramCol.Add(param);

                // The reference ids from category through language are passed as Int64 exactly as
                // set on the entity; no lookup, default or range check is made in this method.
                param = new DBParameter("@Ref_Category_ID", ObjLearningPath.categoryID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Training_ID", ObjLearningPath.trainingID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Topic_ID", ObjLearningPath.topicID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Level_ID", ObjLearningPath.levelID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Rating_ID", ObjLearningPath.ratingID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_FF_ID", ObjLearningPath.feedbackID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Template_ID", ObjLearningPath.templateID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_PageTemplate_ID", ObjLearningPath.pageTemplateID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_ContentType_ID", ObjLearningPath.contentTypeID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Certificate_ID", ObjLearningPath.certificateID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@LanguageID", ObjLearningPath.languageID, DbType.Int64);
                paramCol.Add(param);

                // @PathID is a string and is separate from the numeric @Ref_LP_ID.
                param = new DBParameter("@PathID", ObjLearningPath.pathID, DbType.String);
                paramCol.Add(param);

                // The name goes unchanged; the only failure status this method returns,
                // LEARNINGPATHNAMEALREADYEXISTS, is chosen whenever the returned key is not
                // positive.
                param = new DBParameter("@LPName", ObjLearningPath.name, DbType.String);
                paramCol.Add(param);

                // The description is URL-decoded once before saving. For example
                // "Intro%20to%20SQL+basics" is stored as "Intro to SQL basics", because UrlDecode
                // turns both %20 and + into spaces. Text that was sent without encoding can still
                // change: any plus sign becomes a space. Every other string field is stored as
                // sent.
                param = new DBParameter("@Description", HttpUtility.UrlDecode(ObjLearningPath.description), DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@ImagePath", ObjLearningPath.imagePath, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@ImageName", ObjLearningPath.imageName, DbType.String);
                paramCol.Add(param);

                // Both dates are sent as text, not DateTime, so this method does no parsing or
                // format check and the stored value keeps whatever format the caller supplied.
                param = new DBParameter("@ExpiryDate", ObjLearningPath.expiryDate, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@DueDate", ObjLearningPath.dueDate, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@DisplayType", ObjLearningPath.displayType, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@LearningPathType", ObjLearningPath.learningPathType, DbType.String);
                paramCol.Add(param);

                // @ManDays is the only Decimal parameter of the parent save, taken from the entity
                // without rounding here.
                param = new DBParameter("@ManDays", ObjLearningPath.manDays, DbType.Decimal);
                paramCol.Add(param);

                param = new DBParameter("@IsCertificate", ObjLearningPath.isCertificate, DbType.Boolean);
                paramCol.Add(param);

                // Manager feedback ids and periods are each sent as one string; this method passes
                // them whole, without splitting them or pairing ids with periods.
                param = new DBParameter("@ManagerFeedBackIDs", ObjLearningPath.managerFeedBackIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@ManagerFeedBackPeriods", ObjLearningPath.managerFeedBackPeriods, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsFeedbackMandatory", ObjLearningPath.isFeedbackMandatory, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@FeedbackAppearInPopUp", ObjLearningPath.feedbackAppearInPopUp, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@VisibleInCatelogue", ObjLearningPath.visibleInCatelogue, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsDirectLaunch", ObjLearningPath.isDirectLaunch, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsAutoPlayOn", ObjLearningPath.isAutoPlayOn, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsRatingMandatory", ObjLearningPath.IsRatingMandatory, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@RatingAppearInPopUp", ObjLearningPath.RatingAppearInPopUp, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@SearchKeywords", ObjLearningPath.keywords, DbType.String);
                paramCol.Add(param);

                // @AllowVersion is sent as a string while @DisplayVersion is a Boolean, so the two
                // version settings reach the procedure with different types.
                param = new DBParameter("@AllowVersion", ObjLearningPath.allowVersion, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@DisplayVersion", ObjLearningPath.displayVersion, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@AdminMessage", ObjLearningPath.adminMessage, DbType.String);
                paramCol.Add(param);

                // @IsMailSend is typed as a string, not as a Boolean like the Is flags above, so
                // it carries whatever text the entity holds.
                param = new DBParameter("@IsMailSend", ObjLearningPath.isMailSend, DbType.String);
                paramCol.Add(param);

                // The UserCode argument is used for the parent save and for every child mapping
                // except the ask-to-expert call at the end, which uses the entity's own userCode.
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // Every branch of the status check below assigns this, so its initial empty value
                // is never returned.
                string strOutValue = "";
                // One helper instance serves the parent save and every child call in this method.
                SQLHelper objDBHelper = new SQLHelper(_configuration);

                // The scalar result is the path key used for every child row. For an add the
                // incoming id is 0 and this holds the new id, for example 0 in and 57 out; for a
                // modify it normally equals the incoming id. A null result converts to 0, whereas
                // a database null would make Convert.ToInt64 throw.
                long Ref_LP_ID = Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyLearningPath]", paramCol, CommandType.StoredProcedure));

                // Child mappings are written only for a positive key, so when the parent save
                // returns zero or less nothing else is written and the method falls through to the
                // name-exists status.
                if (Ref_LP_ID > 0)
                {
                    // Unlike the collections below, stepDetails has no null check, so the entity
                    // must carry a list, possibly empty, whenever the parent save succeeds; steps
                    // are sent one by one in list order.
                    ObjLearningPath.stepDetails.ForEach(obj =>
                    {
                        // Create New parameterCollection
                        DBParameterCollection paramLPDetailsCol = new DBParameterCollection();
                        DBParameter paramDetails;

                        paramDetails = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                        paramLPDetailsCol.Add(paramDetails);

                        // The step's path id comes from the returned key, not from
                        // ObjLearningPath.id, so steps of a new path are attached to its newly
                        // created id.
                        paramDetails = new DBParameter("@LP_ID", Ref_LP_ID, DbType.Int64);
                        paramLPDetailsCol.Add(paramDetails);

                        paramDetails = new DBParameter("@AssignObjectType", obj.assignObjectType, DbType.String);
                        paramLPDetailsCol.Add(paramDetails);

                        paramDetails = new DBParameter("@AssignObjectID", obj.assignObjectID, DbType.Int64);
                        paramLPDetailsCol.Add(paramDetails);

                        paramDetails = new DBParameter("@IsMandatory", obj.isMandatory, DbType.Boolean);
                        paramLPDetailsCol.Add(paramDetails);

                        // @Sequence and @Rollups are the only Int32 values of a step and are taken
                        // from the step as given; this method neither renumbers nor validates
                        // them, so duplicate sequence values are passed through.
                        paramDetails = new DBParameter("@Sequence", obj.sequence, DbType.Int32);
                        paramLPDetailsCol.Add(paramDetails);

                        paramDetails = new DBParameter("@Rollups", obj.rollups, DbType.Int32);
                        paramLPDetailsCol.Add(paramDetails);

                        // Both timestamps come from the path's single activityTime, so every step
                        // written in one call gets the same created and modified time, even on a
                        // modify.
                        paramDetails = new DBParameter("@CreatedOn", ObjLearningPath.activityTime, DbType.DateTime);
                        paramLPDetailsCol.Add(paramDetails);

                        paramDetails = new DBParameter("@ModifiedOn", ObjLearningPath.activityTime, DbType.DateTime);
                        paramLPDetailsCol.Add(paramDetails);

                        paramDetails = new DBParameter("@UserCode", UserCode, DbType.String);
                        paramLPDetailsCol.Add(paramDetails);

                        // The returned data set is discarded; each step is its own procedure call,
                        // so a list of N steps means N separate calls after the parent save.
                        objDBHelper.ExecuteDataSet("[API].[AddModifyLearningPathDetails]", paramLPDetailsCol, CommandType.StoredProcedure);
                    });

                    #region Competency

                    // Each optional collection below is skipped when null, and an empty list
                    // writes nothing. This method only sends add-or-modify calls for the items
                    // present; it issues no delete for items absent from a list.
                    if (ObjLearningPath.competency != null)
                    {
                        ObjLearningPath.competency.ForEach(competency =>
                        {
                            // Create New parameterCollection
                            DBParameterCollection paramLPCompetencyCol = new DBParameterCollection();
                            DBParameter paramCompetency;

                            paramCompetency = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramLPCompetencyCol.Add(paramCompetency);

                            // Every child mapping uses the returned key, Ref_LP_ID, so the rows
                            // of a new path, whose incoming id is zero, land under its new id.
                            paramCompetency = new DBParameter("@Ref_Object_ID", Ref_LP_ID, DbType.Int64);
                            paramLPCompetencyCol.Add(paramCompetency);

                            // LEARNINGPATH is the object type sent by most mappings below; the
                            // retain-and-reset call sends the char 'L' and the template call sends
                            // "L" as a category type instead.
                            paramCompetency = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                            paramLPCompetencyCol.Add(paramCompetency);

                            paramCompetency = new DBParameter("@Ref_Competency_ID", competency.competencyID, DbType.Int64);
                            paramLPCompetencyCol.Add(paramCompetency);

                            // The same @Ref_Level_ID name that the parent save uses for the path's
                            // own level carries the competency's level here.
                            paramCompetency = new DBParameter("@Ref_Level_ID", competency.levelID, DbType.Int64); 
                            paramLPCompetencyCol.Add(paramCompetency);

                            paramCompetency = new DBParameter("@IsMandatory", competency.isMandatory, DbType.Boolean);
                            paramLPCompetencyCol.Add(paramCompetency);

                            paramCompetency = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramLPCompetencyCol.Add(paramCompetency);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyObjectCompetency]", paramLPCompetencyCol, CommandType.StoredProcedure);
                        });

                       
                    }

                    #endregion Competency

                    #region Equivalence

                        // Equivalences follow the competency pattern, with the same object type
                        // and key, but send no mandatory flag.
                        if (ObjLearningPath.equivalence != null)
                        {
                        ObjLearningPath.equivalence.ForEach(equivalence =>
                        {
                            // Create New parameterCollection
                            DBParameterCollection paramLPEquivalenceCol = new DBParameterCollection();
                            DBParameter paramEquivalence;

                            paramEquivalence = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramLPEquivalenceCol.Add(paramEquivalence);

                            paramEquivalence = new DBParameter("@Ref_Object_ID", Ref_LP_ID, DbType.Int64);
                            paramLPEquivalenceCol.Add(paramEquivalence);

                            paramEquivalence = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                            paramLPEquivalenceCol.Add(paramEquivalence);

                            paramEquivalence = new DBParameter("@Ref_Equivalence_ID", equivalence.equivalenceID, DbType.Int64);
                            paramLPEquivalenceCol.Add(paramEquivalence);

                            paramEquivalence = new DBParameter("@Ref_Level_ID", equivalence.levelID, DbType.Int64);
                            paramLPEquivalenceCol.Add(paramEquivalence);

                            paramEquivalence = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramLPEquivalenceCol.Add(paramEquivalence);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyObjectEquivalence]", paramLPEquivalenceCol, CommandType.StoredProcedure);
                        });

                    

                    }

                    #endregion Equivalence

                    #region Document

                    // Each document entry is written under the path key with its version, path and
                    // link id.
                    if (ObjLearningPath.documents != null)
                        {
                        ObjLearningPath.documents.ForEach(documents =>
                        {

                            DBParameterCollection paramDocumentCol = new DBParameterCollection();
                            DBParameter paramdocs;

                            paramdocs = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramDocumentCol.Add(paramdocs);

                            paramdocs = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                            paramDocumentCol.Add(paramdocs);

                            paramdocs = new DBParameter("@ObjectID", Ref_LP_ID, DbType.Int64);
                            paramDocumentCol.Add(paramdocs);

                            paramdocs = new DBParameter("@ObjVersion", documents.Version_Number, DbType.String);
                            paramDocumentCol.Add(paramdocs);

                            paramdocs = new DBParameter("@DocPath", documents.DocPath, DbType.String);
                            paramDocumentCol.Add(paramdocs);

                            // The public flag is fixed at 1 for every document saved through this
                            // method; no field of the entry changes it.
                            paramdocs = new DBParameter("@PublicFlag", 1, DbType.Int32);
                            paramDocumentCol.Add(paramdocs);

                            paramdocs = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramDocumentCol.Add(paramdocs);

                            paramdocs = new DBParameter("@DocumentLinkID", documents.DocumentLinkID, DbType.Int64);
                            paramDocumentCol.Add(paramdocs);

                            // Documents are the only child rows written with ExecuteNonQuery; the
                            // other loops use ExecuteDataSet and discard its result.
                            objDBHelper.ExecuteNonQuery("[API].[ManageObjectDocuments]", paramDocumentCol, CommandType.StoredProcedure);
                        });

                       

                    }
                    #endregion Document

                    #region Retain & Reset  

                    // Retain & Reset //
                    if (ObjLearningPath.retainAndReset != null)
                        {
                        ObjLearningPath.retainAndReset.ForEach(retain =>
                        {
                            DBParameterCollection paramRetainCol = new DBParameterCollection();
                            DBParameter paramRetain;

                            paramRetain = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramRetainCol.Add(paramRetain);

                            // The object type is the char 'L' given with DbType.String, not the
                            // LEARNINGPATH text most other mappings send.
                            paramRetain = new DBParameter("@ObjectType", 'L', DbType.String);
                            paramRetainCol.Add(paramRetain);

                            // The returned key is used here too, so a new path gets its own id.
                            paramRetain = new DBParameter("@ObjectID", Ref_LP_ID, DbType.Int64);
                            paramRetainCol.Add(paramRetain);

                            // Retain is sent as a Boolean and ActiveFlag as an Int32, both taken
                            // from each entry as given.
                            paramRetain = new DBParameter("@Retain", retain.Retain, DbType.Boolean);
                            paramRetainCol.Add(paramRetain);

                            paramRetain = new DBParameter("@ResetOption ", retain.ResetOption, DbType.String);
                            paramRetainCol.Add(paramRetain);

                            paramRetain = new DBParameter("@ActiveFlag", retain.ActiveFlag, DbType.Int32);
                            paramRetainCol.Add(paramRetain);

                            paramRetain = new DBParameter("@UserCode ", UserCode, DbType.String);
                            paramRetainCol.Add(paramRetain);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyRetainAndReset]", paramRetainCol, CommandType.StoredProcedure);


                        });
                      
                    }

                    #endregion Retain & Reset

                    #region Multilanguage Mapping

                    // Each language entry links this path's key, sent as ObjectID, to the entry's
                    // childLPID, sent as ChildObjectID, for the entry's LanguageID; the child id
                    // is passed as supplied and nothing is created for it here.
                    if (ObjLearningPath.multilingual != null)
                        {
                        ObjLearningPath.multilingual.ForEach(lang =>
                        {
                            DBParameterCollection paramLangCol = new DBParameterCollection();
                            DBParameter paramLang;

                            paramLang = new DBParameter("@Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramLangCol.Add(paramLang);

                            paramLang = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                            paramLangCol.Add(paramLang);

                            paramLang = new DBParameter("@ObjectID", Ref_LP_ID, DbType.Int64);
                            paramLangCol.Add(paramLang);

                            // childLPID is not checked against the returned key, so an entry can
                            // name the same id as the path itself.
                            paramLang = new DBParameter("@ChildObjectID", lang.childLPID, DbType.Int64);
                            paramLangCol.Add(paramLang);

                            paramLang = new DBParameter("@LanguageID", lang.LanguageID, DbType.Int64);
                            paramLangCol.Add(paramLang);

                            paramLang = new DBParameter("@UserCode ", UserCode, DbType.String);
                            paramLangCol.Add(paramLang);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyObjectLanguageMapping]", paramLangCol, CommandType.StoredProcedure);
                        });

                      

                    }

                    #endregion Multilanguage Mapping

                    #region Parameters Mapping

                    // Each entry maps one parameter id to a value for this path; the value is
                    // always sent as text whatever it represents.
                    if (ObjLearningPath.parametersMapping != null)
                        {
                        ObjLearningPath.parametersMapping.ForEach(param =>
                        {
                            DBParameterCollection paramLCol = new DBParameterCollection();
                            DBParameter paramL;

                            paramL = new DBParameter("@Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramLCol.Add(paramL);

                            paramL = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                            paramLCol.Add(paramL);

                            paramL = new DBParameter("@ObjectID", Ref_LP_ID, DbType.Int64);
                            paramLCol.Add(paramL);

                            paramL = new DBParameter("@Ref_ParameterID", param.ParameterID, DbType.Int64);
                            paramLCol.Add(paramL);

                            paramL = new DBParameter("@ParameterValue", param.ParameterValue, DbType.String);
                            paramLCol.Add(paramL);

                            paramL = new DBParameter("@UserCode ", UserCode, DbType.String);
                            paramLCol.Add(paramL);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyObjectParametersMapping]", paramLCol, CommandType.StoredProcedure);
                        });

                      
                    }

                    #endregion Parameters Mapping

                    #region Template Mapping

                    // Template mappings carry a template, page template and page type id per
                    // entry, in addition to the single template and page template ids sent with
                    // the parent row.
                    if (ObjLearningPath.templateMapping != null)
                        {
                        ObjLearningPath.templateMapping.ForEach(template =>
                        {
                            DBParameterCollection paramtempCol = new DBParameterCollection();
                            DBParameter paramtemp;

                            paramtemp = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramtempCol.Add(paramtemp);

                            paramtemp = new DBParameter("@CategoryType", "L", DbType.String);
                            paramtempCol.Add(paramtemp);

                            // The path key goes under @Ref_Category_ID with category type L, so
                            // here that parameter identifies the learning path itself, not the
                            // category id the parent save sent from categoryID.
                            paramtemp = new DBParameter("@Ref_Category_ID", Ref_LP_ID, DbType.Int64);
                            paramtempCol.Add(paramtemp);

                            paramtemp = new DBParameter("@Ref_Template_ID", template.TemplateID, DbType.Int64);
                            paramtempCol.Add(paramtemp);

                            paramtemp = new DBParameter("@Ref_PageTemplate_ID", template.PageTemplateID, DbType.Int64);
                            paramtempCol.Add(paramtemp);

                            paramtemp = new DBParameter("@Ref_PageType_ID ", template.PageTypeID, DbType.Int64);
                            paramtempCol.Add(paramtemp);

                            paramtemp = new DBParameter("@UserCode ", UserCode, DbType.String);
                            paramtempCol.Add(paramtemp);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyObjectTemplateMapping]", paramtempCol, CommandType.StoredProcedure);

                        });

                       

                    }

                    #endregion Template Mapping

                    #region Multiple Images


                    // Each image entry is written with its media type id, file name and path; the
                    // path's own imageName and imagePath were sent separately with the parent row.
                    if (ObjLearningPath.multiImages != null)
                        {
                        ObjLearningPath.multiImages.ForEach(multi =>
                        {
                            DBParameterCollection paramMulCol = new DBParameterCollection();
                            DBParameter paramMul;

                            paramMul = new DBParameter("@DomainID", ObjLearningPath.domainID, DbType.Int64);
                            paramMulCol.Add(paramMul);

                            paramMul = new DBParameter("@ObjectID", Ref_LP_ID, DbType.Int64);
                            paramMulCol.Add(paramMul);

                            paramMul = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                            paramMulCol.Add(paramMul);

                            paramMul = new DBParameter("@MediaTypeID", multi.MediaTypeID, DbType.Int64);
                            paramMulCol.Add(paramMul);

                            paramMul = new DBParameter("@FileName ", multi.ImageName, DbType.String);
                            paramMulCol.Add(paramMul);

                            paramMul = new DBParameter("@ImagePath", multi.ImagePath, DbType.String);
                            paramMulCol.Add(paramMul);

                            paramMul = new DBParameter("@UserCode ", UserCode, DbType.String);
                            paramMulCol.Add(paramMul);

                            objDBHelper.ExecuteDataSet("[API].[AddModifyMultiImageSettings]", paramMulCol, CommandType.StoredProcedure);

                        });

                    }

                    #endregion Multiple Images

                    #region AskToExpert Mapping

                    // Unlike the mappings above, the ask-to-expert call has no null check and no
                    // loop: it runs once for every successful save, even when ExpertEmailIds is
                    // null or empty, and sends all the emails as one string.
                    DBParameterCollection paramExpertCol = new DBParameterCollection();
                    DBParameter paramExpert = new DBParameter("@DomainID", ObjLearningPath.domainID, DbType.Int64);
                    paramExpertCol.Add(paramExpert);

                    paramExpert = new DBParameter("@ObjectType", "LEARNINGPATH", DbType.String);
                    paramExpertCol.Add(paramExpert);

                    paramExpert = new DBParameter("@ObjectID", Ref_LP_ID, DbType.Int64);
                    paramExpertCol.Add(paramExpert);

                    paramExpert = new DBParameter("@ExpertEmailIDs", ObjLearningPath.ExpertEmailIds, DbType.String);
                    paramExpertCol.Add(paramExpert);

                    paramExpert = new DBParameter("@ExpertType", ObjLearningPath.ExpertType, DbType.String);
                    paramExpertCol.Add(paramExpert);

                    // The entity's userCode field is used here instead of the UserCode argument,
                    // so this call can be recorded under a different user from the rest of the
                    // save.
                    paramExpert = new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String);
                    paramExpertCol.Add(paramExpert);

                    // The scalar result is ignored; only an exception from this call would change
                    // the outcome.
                    objDBHelper.ExecuteScalar("[API].[AddModifyObjectAskToExpertMapping]", paramExpertCol, CommandType.StoredProcedure);
                    #endregion
                }

                // Status comes from the incoming id and the returned key. Id 12 with key 12 gives
                // LEARNINGPATHMODIFIED, id 0 with key 57 gives LEARNINGPATHADDED, and a key of 0
                // with any id gives LEARNINGPATHNAMEALREADYEXISTS. A negative incoming id with a
                // positive key also reaches that last branch, after its child rows were written.
                if (ObjLearningPath.id > 0 && Ref_LP_ID > 0)
                {
                    strOutValue = "LEARNINGPATHMODIFIED";
                    // The cache key is LearningPath_ followed by the incoming id, for example
                    // LearningPath_12; it is removed only after every child call has succeeded,
                    // and nothing is evicted for a newly added path.
                    _cache.RemoveCache($"LearningPath_{Convert.ToString(ObjLearningPath.id)}");
                }
                else if (ObjLearningPath.id == 0 && Ref_LP_ID > 0)
                {
                    strOutValue = "LEARNINGPATHADDED";
                }
                else
                {
                    strOutValue = "LEARNINGPATHNAMEALREADYEXISTS";
                }

                return strOutValue;

            }

            catch (Exception)
            {
                // throw; rethrows the same exception object without resetting its stack trace, so
                // callers see where it was first raised.
                throw;
            }
        }

        #endregion public string AddModifyLearningPath(string UserCode, ClsLearningPathDetails ObjLearningPath)

        #region public List<ClsLearningPathNameList> GetLearningPathNameList(string UserCode, long DomainID)

        /// <summary>
        /// to get Learning Path Name List
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="DomainID"></param>
        /// <returns></returns>
        public async Task<List<ClsLearningPathNameList>> GetLearningPathNameList(string UserCode, long DomainID)
        {

            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                SQLHelper objDBHelper = new SQLHelper(_configuration);

                // Task.Run moves the synchronous ExecuteDataSet onto a thread-pool thread, so the
                // caller's thread is free while it runs, but a pool thread stays blocked for the
                // whole query.
                var DSLearningPath = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPathNameList]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningPathNameList> objLearningPathNameLists = new List<ClsLearningPathNameList>();

                // Only the first table is read, and only when it has at least one row; otherwise
                // the empty list created above is returned, never null.
                if (DSLearningPath != null && DSLearningPath.Tables.Count > 0 && DSLearningPath.Tables[0].Rows.Count > 0)
                {
                    // Field<T> casts each column by name: a database null in the long or bool
                    // columns throws InvalidCastException, while a null LearningPath_Name just
                    // gives a null Name, and a renamed column throws ArgumentException.
                    IList<ClsLearningPathNameList> products = (from row in DSLearningPath.Tables[0].AsEnumerable()
                                                               select new ClsLearningPathNameList
                                                               {
                                                                   ID = row.Field<long>("Ref_LP_ID"),
                                                                   Name = row.Field<string>("LearningPath_Name"),
                                                                   DepthExceed = row.Field<bool>("DepthExceed"),
                                                                   IsActive = row.Field<bool>("IsActive"),
                                                                   IsExpired = row.Field<bool>("IsExpired")
                                                               }).ToList();
                    objLearningPathNameLists.AddRange(products);
                }

                return objLearningPathNameLists;

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion public List<ClsLearningPathNameList> GetLearningPathNameList(string UserCode, long DomainID)

        #region public List<ClsManageExternalObject> ManageExternalLearningObject(string UserCode,ClsManageExternalObject ObjExternalObject)

        /// <summary>
        /// to manage External learning Object
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjExternalObject"></param>
        /// <returns></returns>
        public async Task<List<ClsManageExternalObject>> ManageExternalLearningObject(string UserCode, ClsManageExternalObject ObjExternalObject)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", ObjExternalObject.DomainID, DbType.Int64);
                paramCol.Add(param);

                // The id list and the action are both sent as plain strings and are not checked or
                // split in this method.
                param = new DBParameter("@ExternalObjectIDs", ObjExternalObject.ExternalObjectIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", ObjExternalObject.Action, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                SQLHelper objDBHelper = new SQLHelper(_configuration);

                // ExecuteDataTable returns a single table, so only a null and row-count check is
                // needed before mapping.
                var Dtobjects = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ManageExternalLearningObject]", paramCol, CommandType.StoredProcedure));

                List<ClsManageExternalObject> objManageExternalObject = new List<ClsManageExternalObject>();

                if (Dtobjects != null && Dtobjects.Rows.Count > 0)
                {
                    // Only the Response column is read; each returned row becomes one object whose
                    // other properties keep their defaults.
                    IList<ClsManageExternalObject> products = (from row in Dtobjects.AsEnumerable()
                                                    select new ClsManageExternalObject
                                                    {
                                                        Response = row.Field<string>("Response")
                                                    }).ToList();
                    objManageExternalObject.AddRange(products);
                }

                return objManageExternalObject;
            }
            catch (Exception)
            {

                throw;
            }
        }

        #endregion

        #region public List<ClsLearningPathList> GetLearningPaths(string UserCode,ClsLearningPathFilter ObjLearningPathFilter)

        /// <summary>
        /// to get learning paths
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjLearningPathFilter"></param>
        /// <returns></returns>
        public async Task<List<ClsLearningPathList>> GetLearningPaths(string UserCode, ClsLearningPathFilter ObjLearningPathFilter)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", ObjLearningPathFilter.DomainID, DbType.Int64);
                paramCol.Add(param);

                // The name and topic filters are passed unchanged; this method adds no wildcards,
                // trimming or empty-to-null conversion.
                param = new DBParameter("@LPName", ObjLearningPathFilter.LPName, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@LPTopic", ObjLearningPathFilter.LPTopic, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                SQLHelper objDBHelper = new SQLHelper(_configuration);

                var DSLearningPaths = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPaths]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningPathList> objLearningPathLists = new List<ClsLearningPathList>();

                if (DSLearningPaths != null && DSLearningPaths.Tables.Count > 0 && DSLearningPaths.Tables[0].Rows.Count > 0)
                {
                    // NoOfSteps and Active_Flag are read as int and IsMandatory as bool, so a
                    // database null in any of them, or in Ref_LP_ID, throws; ExpiryDate is read as
                    // text and may be null.
                    IList<ClsLearningPathList> products = (from row in DSLearningPaths.Tables[0].AsEnumerable()
                                                           select new ClsLearningPathList
                                                           {
                                                               ID = row.Field<long>("Ref_LP_ID"),
                                                               LearningPathID = row.Field<string>("LearningPathID"),
                                                               Name = row.Field<string>("LearningPath_Name"),
                                                               NoOfSteps = row.Field<int>("NoOfSteps"),
                                                               IsMandatory = row.Field<bool>("IsMandatory"),
                                                               ExpiryDate = row.Field<string>("ExpiryDate"),
                                                               Active_Flag = row.Field<int>("Active_Flag"),
                                                           }).ToList();
                    objLearningPathLists.AddRange(products);
                }

                return objLearningPathLists;

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion public List<ClsLearningPathList> GetLearningPaths(string UserCode, ClsLearningPathFilter ObjLearningPathFilter)

        #region public List<ClsLearningPathList> GetLearningPathList(string UserCode, ClsLearningPathSearch ObjSearch)
        /// <summary>
        /// Searches paths with more filters than GetLearningPaths and maps LearningPathType instead
        /// of IsMandatory into the same list type; as elsewhere, no rows give an empty list.
        /// </summary>
        public async Task<List<ClsLearningPathList>> GetLearningPathList(string UserCode, ClsLearningPathSearch ObjSearch)
        {

            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", ObjSearch.DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@LearningPath", ObjSearch.Name, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@LearningPathType", ObjSearch.Type, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@CreationStrategy", ObjSearch.CreationStrategy, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@ExpiryDate", ObjSearch.ExpiryDate, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // IsActive is sent as a string while IsExpiry is a Boolean, so the active filter
                // carries whatever text the search object holds rather than a strict true or
                // false.
                param = new DBParameter("@IsActive", ObjSearch.IsActive, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsExpiry", ObjSearch.IsExpiry, DbType.Boolean);
                paramCol.Add(param);



                SQLHelper objDBHelper = new SQLHelper(_configuration);

                // The query runs on a thread-pool thread, as in the other read methods, and only
                // its first table is mapped.
                var DSLearningPath = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPathList]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningPathList> objLearningPathList = new List<ClsLearningPathList>();

                if (DSLearningPath != null && DSLearningPath.Tables.Count > 0 && DSLearningPath.Tables[0].Rows.Count > 0)
                {
                    IList<ClsLearningPathList> products = (from row in DSLearningPath.Tables[0].AsEnumerable()
                                                           select new ClsLearningPathList
                                                           {
                                                               ID = row.Field<long>("Ref_LP_ID"),
                                                               Name = row.Field<string>("LearningPath_Name"),
                                                               LearningPathID = row.Field<string>("LearningPathID"),
                                                               LearningPathType = row.Field<string>("LearningPathType"),
                                                               NoOfSteps = row.Field<int>("NoOfSteps"),
                                                               ExpiryDate = row.Field<string>("ExpiryDate"),
                                                               Active_Flag = row.Field<int>("Active_Flag"),
                                                           }).ToList();
                    objLearningPathList.AddRange(products);
                }

                return objLearningPathList;

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion public List<ClsLearningPathList> GetLearningPathList(string UserCode, ClsLearningPathSearch ObjSearch)

        #region public List<ClsManageLearningPath> ManageLearningPath(string UserCode, ClsManageLearningPath ObjLearningPath)

        /// <summary>
        /// To manage Learning Path
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjLearningPath"></param>
        /// <returns></returns>
        public async Task<List<ClsManageLearningPath>> ManageLearningPath(string UserCode, ClsManageLearningPath ObjLearningPath)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", ObjLearningPath.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // All selected paths travel in one string, with the action sent beside it, so the
                // whole batch is handled by a single procedure call.
                param = new DBParameter("@LearningPathIDs", ObjLearningPath.LearningPathIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", ObjLearningPath.Action, DbType.String);
                paramCol.Add(param);
                // A fresh helper is built inside every method, so no helper object is shared
                // between calls on the same instance.
                SQLHelper objDBHelper = new SQLHelper(_configuration);
                var DSLearningPath = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[ManageLearningPath]", paramCol, CommandType.StoredProcedure));

                List<ClsManageLearningPath> objManageLearningPath = new List<ClsManageLearningPath>();

                if (DSLearningPath != null && DSLearningPath.Tables.Count > 0 && DSLearningPath.Tables[0].Rows.Count > 0)
                {
                    IList<ClsManageLearningPath> products = (from row in DSLearningPath.Tables[0].AsEnumerable()
                                                   select new ClsManageLearningPath
                                                   {
                                                       // The returned LearningPath column fills
                                                       // LearningPathIDs, so each result reuses the input
                                                       // property for that row's own path value;
                                                       // AssignmentCount must be a non-null bigint column
                                                       // or Field<long> throws.
                                                       LearningPathIDs = row.Field<string>("LearningPath"),
                                                       AssignmentCount = row.Field<long>("AssignmentCount"),
                                                       Response = row.Field<string>("Response")
                                                   }).ToList();
                    objManageLearningPath.AddRange(products);
                }

                return objManageLearningPath;
            }
            catch (Exception)
            {

                throw;
            }

        }
        #endregion public List<ClsManageLearningPath> ManageLearningPath(string UserCode, ClsManageLearningPath ObjLearningPath)


    }
}
