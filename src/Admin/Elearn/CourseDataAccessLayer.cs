/*
 * Reads and writes e-learning course data for the admin side by calling SQL Server stored
 * procedures in the API schema through MSSqlDBHelper, building a new helper for each call from the
 * injected configuration. Writes go through AddModifyCourse, which saves the course row first and
 * then uses the key the procedure returns to attach competency, equivalence, parameter, template,
 * question, file and ask-to-expert mappings. It then clears the Redis entry for a modified course.
 * Reads pass filters as named parameters, run the synchronous helper on the thread pool via
 * Task.Run, and map each returned row onto entity objects, or onto a JSON string for the
 * locked-course list. Between calls the class keeps only the configuration and cache service given
 * to its constructor.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Elearn;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.DataAccessLayer.Common;

namespace Galravia.API.DataAccessLayer.Admin.Elearn
{
    /// <summary>
    /// Holds only the configuration and cache passed in. Every method opens its own database
    /// helper, so no setup call or call order is needed before using any method. Dispose has an
    /// empty body, so disposing an instance releases nothing and does not stop later calls from
    /// working.
    /// </summary>
    public class CourseDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Configuration instance
        /// </summary>
        private IConfiguration _configuration;
        /// <summary>
        /// Used only by AddModifyCourse, to remove the cached entry of a course after it has been
        /// modified. None of the read methods here consult it.
        /// </summary>
        private readonly RedisCacheService _cache;

        /// <summary>
        /// Both dependencies are stored as given, with no null checks. A null configuration shows
        /// up only later, when ClsCommon or MSSqlDBHelper is built from it. A null cache shows up
        /// only when a course modification reaches the RemoveCache call.
        /// </summary>
        public CourseDataAccessLayer(IConfiguration iconfiguration, RedisCacheService cache)
        {
            _cache = cache;
            _configuration = iconfiguration;
        }

        #region Course
        /// <summary>
        /// Saves one course and its attached mappings and returns a status code string for the
        /// expected outcomes. The steps are a required-field check, a character check, and one call
        /// to [API].[AddModifyCourse] that returns the course key. Only for a positive key does it
        /// then make one stored-procedure call per mapping item, and finally it picks the code from
        /// the key and from objCourse.ref_CourseID (0 for an insert, above 0 for an update). Only
        /// database failures and null-reference failures leave the method as exceptions.
        /// </summary>
        public string AddModifyCourse(string UserCode, ClsCourse objCourse)
        {
            try
            {
                // Starts empty. A key that fits none of the four branches below leaves it empty,
                // and the caller receives that empty string. Examples are a return of -2, or a
                // positive key when ref_CourseID is negative.
                string ResponseTxt = "";
                // Built here only for its IsContainSpecialChar check. It receives the same
                // configuration as the database helper.
                ClsCommon objCommon = new ClsCommon(_configuration);

                //Valid input calue 
                string MatchChar = "[*|{|}|$|!|#|%|^|&|=|+|\\/|~|`|@|?|<|>]";
                // Trim is called directly on both values, so a null courseName or courseID raises
                // a NullReferenceException here instead of giving FIELDREQUIRED, and the catch
                // passes it on. A value of only spaces, such as "   ", trims to empty and gives
                // FIELDREQUIRED. The trimmed value is used only for this test; the untrimmed
                // strings are what go to the database.
                if (!string.IsNullOrEmpty(objCourse.courseName.Trim()) && !string.IsNullOrEmpty(objCourse.courseID.Trim()))
                {
                    // The name and the code are both checked against the same MatchChar string. If
                    // either matches, the method returns INVALIDINPUT without touching the
                    // database. Other text fields, such as description, keywords, paths and image
                    // names, are not checked at this point.
                    if (!objCommon.IsContainSpecialChar(objCourse.courseName, MatchChar) && !objCommon.IsContainSpecialChar(objCourse.courseID, MatchChar))
                    {
                        #region

                        // Every course field is sent on every call, for both insert and update.
                        // The only input that tells the two apart is @Ref_Course_ID, which is 0
                        // for a new course.
                        DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                        // @DomainID scopes the save. The same objCourse.domainID is reused for
                        // every mapping group below except templates, which take the domain from
                        // each item.
                        DBParameter ObjParameter = new DBParameter("@DomainID", objCourse.domainID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        // UserCode is sent with the course and again with every mapping call, so
                        // every procedure call in this method receives the same user code.
                        ObjParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        // ref_CourseID is the key of the course being edited, or 0 when adding.
                        // The same value later decides between COURSEADDED and COURSEMODIFIED and
                        // builds the cache key that is removed.
                        ObjParameter = new DBParameter("@Ref_Course_ID", objCourse.ref_CourseID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseTypeID", objCourse.courseTypeID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CategoryID", objCourse.categoryID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@TrainingID", objCourse.trainingID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@TopicID", objCourse.topicID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@Ref_FF_ID", objCourse.ref_FF_ID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@Ref_Rating_ID", objCourse.ratingId, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseLevelID", objCourse.courseLevelID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@LanguageID", objCourse.languageID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@MicrolearningCourseID", objCourse.microlearningCourseID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@Ref_Author_ID", objCourse.ref_Author_ID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ProviderID", objCourse.providerID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CertificateID", objCourse.certificateID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ContentTypeID", objCourse.contentTypeID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        // The name and code sent here are the untrimmed originals that passed the
                        // two checks above, so leading or trailing spaces reach the procedure.
                        ObjParameter = new DBParameter("@CourseName", objCourse.courseName, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseID", objCourse.courseID, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ExternalID", objCourse.externalID, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CoursePath", objCourse.coursePath, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseStartFile", objCourse.courseStartFile, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseDescription", objCourse.courseDescription, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ShortDescription", objCourse.shortDescription, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@Big_Image", objCourse.bigImage, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@Thumb_Image", objCourse.thumbImage, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@Demo_Video", objCourse.demoVideo, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ToolName", objCourse.toolName, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@SingleCourseFilePath", objCourse.singleCourseFilePath, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        // Width and height go as Int32, while nearly all the identifiers above go
                        // as Int64. Each DbType sets how the helper types the value for the
                        // procedure.
                        ObjParameter = new DBParameter("@CourseWidth", objCourse.courseWidth, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseHeight", objCourse.courseHeight, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseKeyword", objCourse.courseKeyword, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        // CourseActive and IsActive are two separate Boolean parameters taken from
                        // two separate properties, courseActive and isActive, and both are always
                        // sent.
                        ObjParameter = new DBParameter("@CourseActive", objCourse.courseActive, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        // Dates travel as strings rather than DbType.Date, so courseStartDate and
                        // courseEndDate reach the procedure in whatever format the caller put
                        // them. No date parsing or range check happens in this method.
                        ObjParameter = new DBParameter("@CourseStartDate", objCourse.courseStartDate, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseEndDate", objCourse.courseEndDate, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        // IsScorm goes as Int64, and GetCourseDetails reads the IsScorm column
                        // back as int. The value carried is a number, not a Boolean.
                        ObjParameter = new DBParameter("@IsScorm", objCourse.isScorm, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ScormItemID", objCourse.scormItemID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@UserCourseExpiryDate", objCourse.userCourseExpiryDate, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@UserCourseDueDate", objCourse.userCourseDueDate, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        // CourseTime goes as Double. GetElearnCoursesList and GetCourseDetails
                        // turn the Course_Time column back into a float with Convert.ToSingle,
                        // while CourseSearchDA reads it as int.
                        ObjParameter = new DBParameter("@CourseTime", objCourse.courseTime, DbType.Double);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ForumToUser", objCourse.forumToUser, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsActive", objCourse.isActive, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsVisible", objCourse.isVisible, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsCatalogue", objCourse.isCatalogue, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsMobile", objCourse.isMobile, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsOffline", objCourse.isOffline, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsCertificate", objCourse.isCertificate, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        // CourseMandatory and WorkPlace are sent as Boolean, while
                        // GetCourseDetails reads the CourseMandatory and WorkPlace columns back as
                        // int.
                        ObjParameter = new DBParameter("@CourseMandatory", objCourse.courseMandatory, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@WorkPlace", objCourse.workPlace, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@CourseOrientation", objCourse.courseOrientation, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        // ManDays is sent as Decimal. GetCourseDetails reads it back as decimal,
                        // but GetElearnCoursesList reads the same column name as double and
                        // narrows it to float.
                        ObjParameter = new DBParameter("@ManDays", objCourse.manDays, DbType.Decimal);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsRating", objCourse.isRating, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsRatingMandatory", objCourse.isRatingMandatory, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@RatingAppearInPopUp", objCourse.ratingAppearInPopUp, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsFeedback", objCourse.isFeedback, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsFeedBackInPopUp", objCourse.isFeedBackInPopUp, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsFeedBackMandatory", objCourse.isFeedBackMandatory, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        // Manager feedback IDs and periods travel as two separate strings, not as
                        // the paired list that GetCourseDetails builds from result table 1.
                        // Splitting and pairing them is left to the procedure.
                        ObjParameter = new DBParameter("@ManagerFeedBackIDs", objCourse.managerFeedBackIDs, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ManagerFeedBackPeriods", objCourse.managerFeedBackPeriods, DbType.String);
                        ObJParameterCOl.Add(ObjParameter);

                        // IsPackageUpdate and IsModifyReset are passed through as given. This
                        // method takes no different path for either value.
                        ObjParameter = new DBParameter("@IsPackageUpdate", objCourse.isPackageUpdate, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsModifyReset", objCourse.isModifyReset, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@PreAssessmentID", objCourse.preAssessmentID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@MidAssessmentID", objCourse.midAssessmentID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@PostAssessmentID", objCourse.postAssessmentID, DbType.Int64);
                        ObJParameterCOl.Add(ObjParameter);

                        // The values from CompletionPoint to IsFeatured are sent as they stand on
                        // the course object, with no range or consistency check here. For example,
                        // a CompletionPoint of 0 or below is sent unchanged.
                        ObjParameter = new DBParameter("@CompletionPoint", objCourse.CompletionPoint, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@PointSendByCourse", objCourse.PointSendByCourse, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@BadgeSendByCourse", objCourse.BadgeSendByCourse, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@ShowLeaderboard", objCourse.ShowLeaderboard, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsFeatured", objCourse.IsFeatured, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsLaunchInNewWindow", objCourse.isLaunchInNewWindow, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@IsSuggestionRequired", objCourse.isSuggestionRequired, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        ObjParameter = new DBParameter("@LockAfterCompleted", objCourse.LockAfterCompleted, DbType.Boolean);
                        ObJParameterCOl.Add(ObjParameter);

                        // MandatoryAttempts is the last course parameter. After it the collection
                        // is complete and is used for exactly one procedure call.
                        ObjParameter = new DBParameter("@MandatoryAttempts", objCourse.MandatoryAttempts, DbType.Int32);
                        ObJParameterCOl.Add(ObjParameter);

                        // One helper instance serves the course save and every mapping call below,
                        // which capture it in their lambdas. No transaction is opened in this
                        // method, so each call stands on its own.
                        MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                        // The single scalar result carries both the course key and the duplicate
                        // signals. A positive value is the saved key, 0 means the course ID is
                        // taken, and -1 means the course name is taken. Convert.ToInt64 turns a
                        // null result into 0, which reads as COURSEIDALREADYEXISTS, and a DBNull
                        // result makes it throw. For example, a return of 512 with ref_CourseID 0
                        // gives COURSEADDED, and every mapping below is saved against key 512.
                        Int64 Ref_Course_ID = Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyCourse]", ObJParameterCOl, CommandType.StoredProcedure));

                        // Mappings are written only when the course itself was saved.
                        if (Ref_Course_ID > 0)
                        {

                        //Insert Competency
                        if (objCourse.ModuleCompetency != null)
                        {
                            // Each competency item produces its own call to
                            // [API].[AddModifyModuleCompetencyMapping], in list order, with the
                            // saved course key as @Ref_Module_ID. An empty list makes no calls.
                            // This method issues no separate delete, so what becomes of mappings
                            // missing from the list is up to the procedure.
                            objCourse.ModuleCompetency.ForEach(Competency =>
                            {
                                // A new parameter collection is built for every item, so no
                                // parameter from one item's call is carried into the next.
                                DBParameterCollection CompetencyParam = new DBParameterCollection();
                                DBParameter CompetencyTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@Ref_Module_ID", Ref_Course_ID, DbType.Int64);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@Ref_Domain_ID", objCourse.domainID, DbType.Int64);
                                CompetencyParam.Add(CompetencyTemp);

                                // ModuleCode comes from each competency item rather than from
                                // objCourse.courseID, and the two are not compared here.
                                CompetencyTemp = new DBParameter("@ModuleCode", Competency.ModuleCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@CompetencyCode", Competency.CompetencyCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@ProficiencyCode", Competency.ProficiencyCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                // The returned scalar is discarded, so a failure shows only as an
                                // exception. The exception leaves the ForEach and the method at
                                // once, skipping the remaining items, the later mapping groups,
                                // the cache removal and the response code.
                                objDBHelper.ExecuteScalar("[API].[AddModifyModuleCompetencyMapping]", CompetencyParam, CommandType.StoredProcedure);
                            });
                        }

                        // Equivalence items follow the competency pattern: one
                        // [API].[AddModifyModuleEquivalenceMapping] call per item, each tied to
                        // the saved course key through @Ref_Module_ID. The local variables keep
                        // the competency names but hold equivalence parameters.
                        if (objCourse.equivalence != null)
                        {
                            //Insert Equivalence
                            objCourse.equivalence.ForEach(Equivalent =>
                            {
                                DBParameterCollection CompetencyParam = new DBParameterCollection();
                                DBParameter CompetencyTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@Ref_Domain_ID", objCourse.domainID, DbType.Int64);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@Ref_Module_ID", Ref_Course_ID, DbType.Int64);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@ModuleCode", Equivalent.moduleCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@EquivalentModuleCode", Equivalent.equivalentModuleCode, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                // The equivalent module is sent both by its code and by its
                                // numeric key. Nothing here checks that the two refer to the same
                                // module.
                                CompetencyTemp = new DBParameter("@Ref_EquivalentModule_ID", Equivalent.equivalentModuleID, DbType.Int64);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@EquivalenceApproch", Equivalent.equivalenceapproch, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                // Four date bounds go as strings: the module's own applicable
                                // range and a second applicable range. Their format and order are
                                // not checked here.
                                CompetencyTemp = new DBParameter("@ModuleApplicableFromDate", Equivalent.moduleApplicableFromDate, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@ModuleApplicableToDate", Equivalent.moduleApplicableToDate, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@ApplicableFromDate", Equivalent.applicableFromDate, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@ApplicableToDate", Equivalent.applicableToDate, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@ApplicableOnUsers", Equivalent.applicableOnUsers, DbType.String);
                                CompetencyParam.Add(CompetencyTemp);

                                // The five Boolean flags below are copied as given, and any
                                // combination of them is sent, including all false.
                                CompetencyTemp = new DBParameter("@IsMailSendOn", Equivalent.isMailSendOn, DbType.Boolean);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@EquivalentToElearn", Equivalent.equivalentToElearn, DbType.Boolean);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@EquivalentToAssessment", Equivalent.equivalentToAssessment, DbType.Boolean);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@EquivalentToLearningPath", Equivalent.equivalentToLearningPath, DbType.Boolean);
                                CompetencyParam.Add(CompetencyTemp);

                                CompetencyTemp = new DBParameter("@EquivalentToTrainingBatch", Equivalent.equivalentToTrainingBatch, DbType.Boolean);
                                CompetencyParam.Add(CompetencyTemp);

                                objDBHelper.ExecuteScalar("[API].[AddModifyModuleEquivalenceMapping]", CompetencyParam, CommandType.StoredProcedure);
                            });
                        }

                        // Parameter data mappings take @ObjectType from each item. @ObjectCodeOrID
                        // receives the numeric course key typed as a string. By contrast, the
                        // question and file groups fix the object type in code.
                        if (objCourse.parametersMapping != null)
                        {
                            //Insert Parameters
                            objCourse.parametersMapping.ForEach(ParametersMapping =>
                            {
                                DBParameterCollection ParametersParam = new DBParameterCollection();
                                DBParameter ParametersTemp = new DBParameter("@DomainID", objCourse.domainID, DbType.Int64);
                                ParametersParam.Add(ParametersTemp);

                                ParametersTemp = new DBParameter("@ObjectType", ParametersMapping.ObjectType, DbType.String);
                                ParametersParam.Add(ParametersTemp);

                                ParametersTemp = new DBParameter("@ObjectCodeOrID", Ref_Course_ID, DbType.String);
                                ParametersParam.Add(ParametersTemp);

                                // Both codes are passed as Guid parameters, matching
                                // GetCourseDetails, which reads them back with Field<Guid>.
                                ParametersTemp = new DBParameter("@ObjectParameterCode", ParametersMapping.ObjectParameterCode, DbType.Guid);
                                ParametersParam.Add(ParametersTemp);

                                ParametersTemp = new DBParameter("@ObjectParameterDataCode", ParametersMapping.ObjectParameterDataCode, DbType.Guid);
                                ParametersParam.Add(ParametersTemp);

                                ParametersTemp = new DBParameter("@FieldValue", ParametersMapping.FieldValue, DbType.String);
                                ParametersParam.Add(ParametersTemp);

                                ParametersTemp = new DBParameter("@FieldValue1", ParametersMapping.FieldValue1, DbType.String);
                                ParametersParam.Add(ParametersTemp);

                                ParametersTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                                ParametersParam.Add(ParametersTemp);
                                objDBHelper.ExecuteScalar("[API].[AddModifyObjectParameterDataMapping]", ParametersParam, CommandType.StoredProcedure);
                            });
                        }

                        // Template mappings take @DomainID from each item
                        // (TemplateMapping.DomainID) rather than from objCourse.domainID, so the
                        // domain sent is whatever each item carries. @ObjectID still receives the
                        // saved course key, typed as a string.
                        if (objCourse.templateMapping != null)
                        {
                            //Insert Template
                            objCourse.templateMapping.ForEach(TemplateMapping =>
                            {
                                DBParameterCollection TemplateParam = new DBParameterCollection();
                                DBParameter TemplateTemp = new DBParameter("@DomainID", TemplateMapping.DomainID, DbType.Int64);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@ObjectType", TemplateMapping.ObjectType, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@ObjectID", Ref_Course_ID, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@EventType", TemplateMapping.EventType, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@EventCode", TemplateMapping.EventCode, DbType.Guid);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@TemplateCode", TemplateMapping.TemplateCode, DbType.Guid);
                                TemplateParam.Add(TemplateTemp);

                                // ReferencePoint, AbsoluteDate and DaysFormDate are sent together
                                // for every item. Which of them applies is decided by the
                                // procedure, not here.
                                TemplateTemp = new DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, DbType.Int32);
                                TemplateParam.Add(TemplateTemp);

                                TemplateTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                                TemplateParam.Add(TemplateTemp);

                                objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", TemplateParam, CommandType.StoredProcedure);
                            });
                        }

                        // Question mappings fix @ObjectType as "Elearn" in code and pass the
                        // course key as Int64, unlike the parameter and template groups, which
                        // pass it as a string.
                        if (objCourse.questionMapping != null)
                        {
                            //Insert Question
                            objCourse.questionMapping.ForEach(QuestionMapping =>
                            {
                                DBParameterCollection QuestionParam = new DBParameterCollection();
                                DBParameter QuestionTemp = new DBParameter("@DomainID", objCourse.domainID, DbType.Int64);
                                QuestionParam.Add(QuestionTemp);

                                QuestionTemp = new DBParameter("@ObjectType", "Elearn", DbType.String);
                                QuestionParam.Add(QuestionTemp);

                                QuestionTemp = new DBParameter("@ObjectID", Ref_Course_ID, DbType.Int64);
                                QuestionParam.Add(QuestionTemp);

                                QuestionTemp = new DBParameter("@QuestionID", QuestionMapping.QuestionID, DbType.Int64);
                                QuestionParam.Add(QuestionTemp);

                                QuestionTemp = new DBParameter("@TimeSpent", QuestionMapping.TimeSpent, DbType.String);
                                QuestionParam.Add(QuestionTemp);

                                // Interactive is sent as a string parameter, while
                                // GetCourseDetails reads the Interactive column back with
                                // Field<bool>.
                                QuestionTemp = new DBParameter("@Interactive", QuestionMapping.Interactive, DbType.String);
                                QuestionParam.Add(QuestionTemp);

                                QuestionTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                                QuestionParam.Add(QuestionTemp);
                                objDBHelper.ExecuteScalar("[API].[AddModifyObjectQuestionMapping]", QuestionParam, CommandType.StoredProcedure);
                            });
                        }

                        // Each file item is recorded by key, name, type and URL in one
                        // [API].[AddModifyObjectFileMapping] call. The file content itself is not
                        // handled in this method.
                        if (objCourse.fileMapping != null)
                        {
                            //Insert File
                            objCourse.fileMapping.ForEach(FileMapping =>
                            {
                                DBParameterCollection FileParam = new DBParameterCollection();
                                DBParameter FileTemp = new DBParameter("@DomainID", objCourse.domainID, DbType.Int64);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@ObjectType", "Elearn", DbType.String);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@ObjectID", Ref_Course_ID, DbType.Int64);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@FileID", FileMapping.FileID, DbType.Int64);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@FileName", FileMapping.FileName, DbType.String);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@FileType", FileMapping.FileType, DbType.String);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@FileUrl", FileMapping.FileUrl, DbType.String);
                                FileParam.Add(FileTemp);

                                FileTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                                FileParam.Add(FileTemp);
                                objDBHelper.ExecuteScalar("[API].[AddModifyObjectFileMapping]", FileParam, CommandType.StoredProcedure);
                            });
                        }

                        #region Learning Intervention/Advanced Service

                        // Runs once for every save that returned a positive key, whether
                        // ExpertEmailIds is set or not, so the ask-to-expert mapping always
                        // receives the current value. The object type here is written "ELEARN" in
                        // upper case, unlike the "Elearn" used for questions and files.
                        DBParameterCollection InterventionParam = new DBParameterCollection();
                        DBParameter InterventionTemp = new DBParameter("@DomainID", objCourse.domainID, DbType.Int64);
                        InterventionParam.Add(InterventionTemp);

                        InterventionTemp = new DBParameter("@ObjectType", "ELEARN", DbType.String);
                        InterventionParam.Add(InterventionTemp);

                        InterventionTemp = new DBParameter("@ObjectID", Ref_Course_ID, DbType.Int64);
                        InterventionParam.Add(InterventionTemp);

                        InterventionTemp = new DBParameter("@ExpertEmailIDs", objCourse.ExpertEmailIds, DbType.String);
                        InterventionParam.Add(InterventionTemp);

                        // ExpertType is a fixed literal and is not taken from the course object.
                        InterventionTemp = new DBParameter("@ExpertType", "", DbType.String);
                        InterventionParam.Add(InterventionTemp);

                        InterventionTemp = new DBParameter("@UserCode", UserCode, DbType.String);
                        InterventionParam.Add(InterventionTemp);

                        objDBHelper.ExecuteScalar("[API].[AddModifyObjectAskToExpertMapping]", InterventionParam, CommandType.StoredProcedure);
                        #endregion
                        }

                        // A positive key is classified by ref_CourseID first, so the 0 and -1
                        // branches are reached only when the save returned no positive key. With
                        // key 77 and ref_CourseID 0 the result is COURSEADDED, and with key 77 and
                        // ref_CourseID 77 it is COURSEMODIFIED. A key of 0 gives
                        // COURSEIDALREADYEXISTS and a key of -1 gives COURSENAMEALREADYEXISTS.
                        if (Ref_Course_ID > 0 && objCourse.ref_CourseID == 0)
                        {
                            ResponseTxt = "COURSEADDED";
                        }
                        else if (Ref_Course_ID > 0 && objCourse.ref_CourseID > 0)
                        {
                            ResponseTxt = "COURSEMODIFIED";
                            // The cache key is built from the caller's ref_CourseID, not from the
                            // returned key; for ref_CourseID 42 the entry removed is "Elearn_42".
                            // This runs only for modifications and only after every mapping call
                            // has completed without an exception.
                            _cache.RemoveCache("Elearn_" + Convert.ToString(objCourse.ref_CourseID));
                        }
                        else if (Ref_Course_ID == 0)
                        {
                            ResponseTxt = "COURSEIDALREADYEXISTS";
                        }
                        else if (Ref_Course_ID == -1)
                        {
                            ResponseTxt = "COURSENAMEALREADYEXISTS";
                        }

                        #endregion
                    }
                    else
                    {
                        // Reached when courseName or courseID matches MatchChar. Nothing is
                        // written to the database.
                        ResponseTxt = "INVALIDINPUT";
                    }
                }
                else
                {
                    // Reached when courseName or courseID is empty or blank after trimming. No
                    // database call is made.
                    ResponseTxt = "FIELDREQUIRED";
                }
                return ResponseTxt;
            }
            catch
            {
                // The bare rethrow keeps the original stack, so database errors and null-reference
                // failures reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Returns the courses of one topic within a domain for UserCode, with their visibility,
        /// active and expired flags.
        /// </summary>
        public async Task<List<ClsCourseNameList>> GetCourseNameList(string UserCode, Int64 DomainID, Int64 TopicID)
        {
            try
            {
                #region Parameters
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter ObjParameter = new DBParameter("@DomainID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@TopicID", TopicID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                #endregion

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                // The synchronous DataTable call is wrapped in Task.Run, so the query runs on a
                // thread-pool thread and the caller awaits it without blocking its own thread.
                var Result = await Task.Run(() => objDbHelper.ExecuteDataTable("[API].[GetCourseNameList]", ObJParameterCOl, System.Data.CommandType.StoredProcedure));

                List<ClsCourseNameList> objList = new List<ClsCourseNameList>();
                // A null table or a table with no rows gives an empty list, never null, so callers
                // can enumerate the result directly.
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsCourseNameList> items = (from DataRow Row in Result.AsEnumerable()
                                                      select new ClsCourseNameList
                                                      {
                                                          // Field<T> with a value type such as Int64 or bool
                                                          // throws if the column holds DBNull, so one row with
                                                          // a null Ref_Topic_ID or IsExpired fails the whole
                                                          // call. String columns come through as null instead.
                                                          ref_CourseID = Row.Field<Int64>("Ref_Course_ID"),
                                                          topicID = Row.Field<Int64>("Ref_Topic_ID"),
                                                          courseName = Row.Field<string>("Course_Name"),
                                                          IsVisible = Row.Field<bool>("IsVisible"),
                                                          IsActive = Row.Field<bool>("IsActive"),
                                                          IsExpired = Row.Field<bool>("IsExpired")
                                                      }).ToList();

                    objList.AddRange(items);
                }
                return objList;
            }
            catch (Exception ex)
            {
                // Any failure in the query or in the row mapping propagates to the caller. Nothing
                // is logged, and no partial or empty list is returned in that case.
                throw ex;
            }
        }

        /// <summary>
        /// Lists course details matching several filters, all sent as strings except DomainID.
        /// Filters such as TopicIDs and CategoryIDs are therefore single text values whose format
        /// the procedure defines. CourseMandatory is also a string here, though AddModifyCourse
        /// sends the same setting as a Boolean.
        /// </summary>
        public async Task<List<ClsCourseDetailList>> GetCourseDetailList(string UserCode, Int64 DomainID, string TopicIDs, string CategoryIDs, string Course_ID, string CourseName, string CompetencyCode, string CourseMandatory)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@TopicIDs", TopicIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CategoryIDs", CategoryIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Course_ID", Course_ID, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseName", CourseName, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseMandatory", CourseMandatory, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CompetencyCode", CompetencyCode, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCourseDetailList]", paramCol, CommandType.StoredProcedure));

                List<ClsCourseDetailList> CourseList = new List<ClsCourseDetailList>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Each row becomes one ClsCourseDetailList. Some properties read differently
                    // named columns: isCatalogue reads IsCourseListingVisible, isMobile reads
                    // IsMobileCompatible and isActive reads ACTIVE_FLAG. IsScorm and IsRating are
                    // read with Field<int>, so those columns must arrive as int; a bigint or bit
                    // column would throw.
                    IList<ClsCourseDetailList> items = (from DataRow row in dt.AsEnumerable()
                                                        select new ClsCourseDetailList()
                                                        {
                                                            ref_Course_ID = row.Field<Int64>("Ref_Course_ID"),
                                                            courseType = row.Field<string>("Course_Type"),
                                                            categoryName = row.Field<string>("CategoryName"),
                                                            topicName = row.Field<string>("Topic_Name"),
                                                            courseLevel = row.Field<string>("Level_Name"),
                                                            language = row.Field<string>("Language_Name"),
                                                            courseName = row.Field<string>("Course_Name"),
                                                            courseID = row.Field<string>("Course_ID"),
                                                            coursePath = row.Field<string>("Course_Path"),
                                                            courseStartFile = row.Field<string>("Course_StartFile"),
                                                            courseKeyword = row.Field<string>("Course_Keyword"),
                                                            courseStartDate = row.Field<string>("CourseStartDate"),
                                                            courseEndDate = row.Field<string>("CourseEndDate"),
                                                            isScorm = row.Field<int>("IsScorm"),
                                                            isRating = row.Field<int>("IsRating"),
                                                            isVisible = row.Field<bool>("IsVisible"),
                                                            isCatalogue = row.Field<bool>("IsCourseListingVisible"),
                                                            courseMandatory = row.Field<bool>("CourseMandatory"),
                                                            isMobile = row.Field<bool>("IsMobileCompatible"),
                                                            isActive = row.Field<bool>("ACTIVE_FLAG")
                                                        }).ToList();

                    CourseList.AddRange(items);
                }

                return CourseList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Filtered listing where every field of ClsCourseFilters becomes one named parameter and
        /// only the duration bounds are numeric. It returns the same ClsCourseDetailList type as
        /// GetCourseDetailList but fills more of it: topic key, provider, external ID, content
        /// type, download URL, durations, author and audit columns.
        /// </summary>
        public async Task<List<ClsCourseDetailList>> GetElearnCoursesList(string UserCode, ClsCourseFilters ObjCourseFilters)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjCourseFilters.DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@TopicIDs", ObjCourseFilters.TopicIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CategoryIDs", ObjCourseFilters.CategoryIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@LanguageIDs", ObjCourseFilters.LanguageIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@ProviderIDs", ObjCourseFilters.ProviderIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseType", ObjCourseFilters.CourseType, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseIDs", ObjCourseFilters.CourseIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@RefCourseIDs", ObjCourseFilters.RefCourseIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@AuthorIDs", ObjCourseFilters.AuthorIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Competency", ObjCourseFilters.Competency, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Proficiency", ObjCourseFilters.Proficiency, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@LearningInterventionGroupIDs", ObjCourseFilters.LearningInterventionGroupIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Level", ObjCourseFilters.Level, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Catalogue", ObjCourseFilters.Catalogue, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Mandatory", ObjCourseFilters.Mandatory, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CertificateAvailable", ObjCourseFilters.CertificateAvailable, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseStatus", ObjCourseFilters.CourseStatus, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Keywords", ObjCourseFilters.Keywords, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Orientation", ObjCourseFilters.Orientation, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Compatibility", ObjCourseFilters.Compatibility, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@Rating", ObjCourseFilters.Rating, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@ManagerFeedback", ObjCourseFilters.ManagerFeedback, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserFeedback", ObjCourseFilters.UserFeedback, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@StartDate", ObjCourseFilters.StartDate, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@EndDate", ObjCourseFilters.EndDate, DbType.String);
                paramCol.Add(objDBParameter);

                // DurationFrom and DurationTo go as Int32, so the time range filter takes whole
                // numbers, even though Course_Time is read back below as a double.
                objDBParameter = new DBParameter("@DurationFrom", ObjCourseFilters.DurationFrom, DbType.Int32);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@DurationTo", ObjCourseFilters.DurationTo, DbType.Int32);
                paramCol.Add(objDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetElearnCoursesList]", paramCol, CommandType.StoredProcedure));

                List<ClsCourseDetailList> CourseList = new List<ClsCourseDetailList>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsCourseDetailList> items = (from DataRow row in dt.AsEnumerable()
                                                        select new ClsCourseDetailList()
                                                        {
                                                            // Course_Time and ManDays are read as double and
                                                            // narrowed with Convert.ToSingle. A value like 1.25
                                                            // stays 1.25, while a value needing more than about
                                                            // seven significant digits is rounded. The audit
                                                            // names and dates (CREATED_BY, LAST_UPDATED_BY and
                                                            // their date columns) arrive as strings, so dates
                                                            // keep the format the procedure produces.
                                                            ref_Topic_ID = row.Field<Int64>("Ref_Topic_ID"),
                                                            ref_Course_ID = row.Field<Int64>("Ref_Course_ID"),
                                                            courseType = row.Field<string>("Course_Type"),
                                                            categoryName = row.Field<string>("CategoryName"),
                                                            topicName = row.Field<string>("Topic_Name"),
                                                            courseLevel = row.Field<string>("Level_Name"),
                                                            language = row.Field<string>("Language_Name"),
                                                            providerName = row.Field<string>("ProviderName"),
                                                            courseID = row.Field<string>("Course_ID"),
                                                            externalID = row.Field<string>("ExternalID"),
                                                            courseName = row.Field<string>("Course_Name"),
                                                            contentType = row.Field<string>("ContentType"),
                                                            courseStartDate = row.Field<string>("CourseStartDate"),
                                                            courseEndDate = row.Field<string>("CourseEndDate"),
                                                            coursePath = row.Field<string>("Course_Path"),
                                                            courseStartFile = row.Field<string>("Course_StartFile"),
                                                            DownloadURL = row.Field<string>("DownloadURL"),
                                                            courseTime = Convert.ToSingle(row.Field<double>("Course_Time")),
                                                            manDays = Convert.ToSingle(row.Field<double>("ManDays")),
                                                            isScorm = row.Field<int>("IsScorm"),
                                                            isRating = row.Field<int>("IsRating"),
                                                            isVisible = row.Field<bool>("IsVisible"),
                                                            isCatalogue = row.Field<bool>("IsCourseListingVisible"),
                                                            courseMandatory = row.Field<bool>("CourseMandatory"),
                                                            isMobile = row.Field<bool>("IsMobileCompatible"),
                                                            isActive = row.Field<bool>("ACTIVE_FLAG"),
                                                            AuthorName = row.Field<string>("AuthorName"),
                                                            CourseCreatedBy = row.Field<string>("CREATED_BY"),
                                                            CourseCreatedDate = row.Field<string>("CourseCreatedDate"),
                                                            CourseUpdatedBy = row.Field<string>("LAST_UPDATED_BY"),
                                                            CourseUpdatedDate = row.Field<string>("CourseUpdatedDate")
                                                        }).ToList();

                    CourseList.AddRange(items);
                }

                return CourseList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes Flag and IsActive with the course reference to
        /// [API].[ElearnAdmin_CourseStatusAndDelete] and returns one clsCourseStatus per returned
        /// row. Each returned object carries only the ActivateDeactivateStatus and IsDelete texts.
        /// The same type serves as input and output, but no input field is copied into the returned
        /// items.
        /// </summary>
        public async Task<List<clsCourseStatus>> ModifyStatusAndDeleteCourseDA(string UserCode, clsCourseStatus objclsCourseStatus)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", objclsCourseStatus.Ref_DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                // RefCourseID is sent as a string rather than Int64, so the value reaches the
                // procedure exactly as the caller set it. IsActive goes as Int64.
                objDBParameter = new DBParameter("@RefCourseID", objclsCourseStatus.Ref_CourseID, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@flag", objclsCourseStatus.Flag, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@IsActive", objclsCourseStatus.IsActive, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The change and its outcome come from this one call, with the outcome read as
                // rows of the returned table. This method touches only the database and does not
                // call the cache service.
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ElearnAdmin_CourseStatusAndDelete]", paramCol, CommandType.StoredProcedure));

                List<clsCourseStatus> CourseList = new List<clsCourseStatus>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<clsCourseStatus> items = (from DataRow row in dt.AsEnumerable()
                                                    select new clsCourseStatus()
                                                    {
                                                        CourseStatus = row.Field<string>("ActivateDeactivateStatus"),
                                                        CourseDelete = row.Field<string>("IsDelete")
                                                    }).ToList();

                    CourseList.AddRange(items);
                }

                return CourseList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the locked-course rows as a JSON string instead of entity objects. Newtonsoft
        /// serializes a DataTable as an array with one object per row, keyed by column name, so the
        /// JSON shape follows whatever columns the procedure returns. With no rows the method
        /// returns an empty string, not "[]".
        /// </summary>
        public async Task<string> GetLockedCourseList(string UserCode, ClsLockedCourseFilters ObjFilters)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjFilters.DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@SearchBy", ObjFilters.SearchBy, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@SearchValue", ObjFilters.SearchValue, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@MasterDataIDs", ObjFilters.MasterDataIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@TopicIDs", ObjFilters.TopicIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseIDs", ObjFilters.CourseIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLockedCourseList]", paramCol, CommandType.StoredProcedure));
                // dt is not checked for null before Rows is read, so a null table raises a
                // NullReferenceException, which the catch passes on to the caller.
                if (dt.Rows.Count > 0)
                {
                    return JsonConvert.SerializeObject(dt);
                }
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the assignment IDs as one string to [API].[UnlockUserCourse] and returns its
        /// scalar as text. Convert.ToString turns a null scalar into an empty string, so the caller
        /// never receives null. The text is not interpreted here and is returned exactly as the
        /// procedure produced it.
        /// </summary>
        public async Task<string> UnlockUserCourse(string UserCode, ClsUnlockCourse ObjUnlockCourse)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@DomainID", ObjUnlockCourse.DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@AssignmentIDs", ObjUnlockCourse.AssignmentIDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[UnlockUserCourse]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Course Category
        /// <summary>
        /// Sends the category's domain, ID, name and the user code to [API].[GetCourseCategory] and
        /// maps each returned row to CategoryID, CategoryName and Response. The input object only
        /// supplies parameter values; the returned objects are new instances that carry only those
        /// three fields.
        /// </summary>
        public async Task<List<AdminClsCourseCategory>> GetCourseCategory(string UserCode, AdminClsCourseCategory objCategory)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@DomainID", objCategory.domainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CategoryID", objCategory.categoryID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CategoryName", objCategory.name, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCourseCategory]", paramCol, CommandType.StoredProcedure));

                List<AdminClsCourseCategory> CategoryList = new List<AdminClsCourseCategory>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<AdminClsCourseCategory> items = (from DataRow row in dt.AsEnumerable()
                                                           select new AdminClsCourseCategory()
                                                           {
                                                               categoryID = row.Field<Int64>("CategoryID"),
                                                               name = row.Field<string>("CategoryName"),
                                                               response = row.Field<string>("Response")
                                                           }).ToList();

                    CategoryList.AddRange(items);
                }

                return CategoryList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region CourseAuthor
        /// <summary>
        /// Works like GetCourseCategory, but for authors. All author fields, including email and
        /// phone, are sent to [API].[GetCourseAuthor]. Each row comes back with Ref_Author_ID,
        /// AuthorName and a Response text; description, email and phone are not read back into the
        /// results.
        /// </summary>
        public async Task<List<ClsCourseAuthor>> GetCourseAuthor(string UserCode, ClsCourseAuthor objCourseAuthor)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@DomainID", objCourseAuthor.domainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@AuthorID", objCourseAuthor.AuthorID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@AuthorName", objCourseAuthor.AuthorName, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@AuthorDescription", objCourseAuthor.AuthorDescription, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@EmailID", objCourseAuthor.emailID, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@PhoneNo", objCourseAuthor.phoneNo, DbType.String);
                paramCol.Add(objDBParameter);


                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCourseAuthor]", paramCol, CommandType.StoredProcedure));

                List<ClsCourseAuthor> AuthorList = new List<ClsCourseAuthor>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsCourseAuthor> items = (from DataRow row in dt.AsEnumerable()
                                                    select new ClsCourseAuthor()
                                                    {
                                                        AuthorID = row.Field<Int64>("Ref_Author_ID"),
                                                        AuthorName = row.Field<string>("AuthorName"),
                                                        response = row.Field<string>("Response")
                                                    }).ToList();

                    AuthorList.AddRange(items);
                }

                return AuthorList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Course Details

        /// <summary>
        /// Loads one course with the settings and mapping groups AddModifyCourse writes, apart from
        /// the ask-to-expert mapping, whose flag and e-mail IDs come on the course row. The
        /// procedure's result sets have fixed positions: table 0 is the course row, then 1 manager
        /// feedback, 2 competencies, 3 equivalences, 4 parameter data, 5 templates, 6 questions and
        /// 7 files. The list is empty when table 0 is missing or has no rows; otherwise it holds
        /// one ClsCourse per row of table 0.
        /// </summary>
        public async Task<List<ClsCourse>> GetCourseDetails(string UserCode, Int64 Domain_ID, Int64 Ref_Course_ID)
        {
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter ObjDBParameter = new DBParameter("@DomainID", Domain_ID, DbType.Int64);
                paramCol.Add(ObjDBParameter);

                ObjDBParameter = new DBParameter("@Ref_Course_ID", Ref_Course_ID, DbType.Int64);
                paramCol.Add(ObjDBParameter);

                ObjDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(ObjDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is used because the procedure returns several result sets. All of
                // them are read by position below, not by table name.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCourseDetails]", paramCol, CommandType.StoredProcedure));
                List<ClsCourse> CourseList = new List<ClsCourse>();
                // The guard checks only table 0. Once that table has a row, tables 1 to 7 are
                // indexed directly, so a set with fewer than eight tables throws while the course
                // is being built. An empty child table is fine and gives an empty list.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    IList<ClsCourse> items = (from DataRow row in Result.Tables[0].AsEnumerable()
                                              select new ClsCourse()
                                              {
                                                  // Every value-type column is read with Field<T> of
                                                  // an exact type, so a DBNull, or a column of another
                                                  // width such as bigint where int is expected, throws
                                                  // InvalidCastException. courseMandatory and
                                                  // workPlace are read as int. isCertificate reads the
                                                  // Certificate column and courseOrientation reads
                                                  // CourseOrientations.
                                                  ref_CourseID = row.Field<Int64>("Ref_Course_ID"),
                                                  courseTypeID = row.Field<Int64>("Ref_Course_Type_ID"),
                                                  categoryID = row.Field<Int64>("Ref_Category_ID"),
                                                  topicID = row.Field<Int64>("Ref_Topic_ID"),
                                                  ref_FF_ID = row.Field<Int64>("Ref_FF_ID"),
                                                  ratingId = row.Field<Int64>("Ref_Rating_ID"),
                                                  trainingID = row.Field<Int64>("Ref_Training_ID"),
                                                  courseLevelID = row.Field<Int64>("Ref_CourseLevel_ID"),
                                                  languageID = row.Field<Int64>("Ref_Language_ID"),
                                                  ref_Author_ID = row.Field<Int64>("Ref_Author_ID"),
                                                  scormItemID = row.Field<Int64>("Ref_ScormItem_ID"),
                                                  certificateID = row.Field<Int64>("Ref_Certificate_ID"),
                                                  contentTypeID = row.Field<Int64>("Ref_contentType_ID"),
                                                  preAssessmentID = row.Field<Int64>("PreAssessmentID"),
                                                  midAssessmentID = row.Field<Int64>("MidAssessmentID"),
                                                  postAssessmentID = row.Field<Int64>("PostAssessmentID"),
                                                  providerID = row.Field<Int64>("Ref_Provider_ID"),
                                                  courseName = row.Field<string>("Course_Name"),
                                                  courseID = row.Field<string>("Course_ID"),
                                                  externalID = row.Field<string>("ExternalID"),
                                                  coursePath = row.Field<string>("Course_Path"),
                                                  courseStartFile = row.Field<string>("Course_StartFile"),
                                                  courseDescription = row.Field<string>("Course_Description"),
                                                  shortDescription = row.Field<string>("ShortDescription"),
                                                  bigImage = row.Field<string>("Big_Image"),
                                                  thumbImage = row.Field<string>("Thumb_Image"),
                                                  demoVideo = row.Field<string>("Demo_Video"),
                                                  toolName = row.Field<string>("ToolName"),
                                                  singleCourseFilePath = row.Field<string>("singleCourseFilePath"),
                                                  courseWidth = row.Field<int>("Course_Width"),
                                                  courseHeight = row.Field<int>("Course_Height"),
                                                  courseKeyword = row.Field<string>("Course_Keyword"),
                                                  courseStartDate = row.Field<string>("CourseStartDate"),
                                                  courseEndDate = row.Field<string>("CourseEndDate"),
                                                  userCourseExpiryDate = row.Field<string>("UserCourseExpiryDate"),
                                                  userCourseDueDate = row.Field<string>("UserCourseDueDate"),
                                                  courseTime = Convert.ToSingle(row.Field<double>("Course_Time")),
                                                  manDays = row.Field<decimal>("ManDays"),
                                                  isScorm = row.Field<int>("IsScorm"),
                                                  isVisible = row.Field<bool>("IsVisible"),
                                                  isCatalogue = row.Field<bool>("IsCatalogue"),
                                                  isMobile = row.Field<bool>("IsMobile"),
                                                  isOffline = row.Field<bool>("IsOffline"),
                                                  isCertificate = row.Field<bool>("Certificate"),
                                                  courseMandatory = row.Field<int>("CourseMandatory"),
                                                  workPlace = row.Field<int>("WorkPlace"),
                                                  courseOrientation = row.Field<int>("CourseOrientations"),
                                                  isRating = row.Field<int>("IsRating"),
                                                  isRatingMandatory = row.Field<bool>("IsRatingMandatory"),
                                                  ratingAppearInPopUp = row.Field<bool>("RatingAppearInPopUp"),
                                                  isFeedback = row.Field<int>("IsFeedback"),
                                                  isFeedBackMandatory = row.Field<bool>("IsFeedBackMandatory"),
                                                  isFeedBackInPopUp = row.Field<bool>("IsFeedBackInPopUp"),
                                                  assignedUserCount = row.Field<int>("AssignedUserCount"),
                                                  isLaunchInNewWindow = row.Field<bool>("IsLaunchInNewWindow"),
                                                  isParentCourse = row.Field<bool>("IsParentCourse"),
                                                  CompletionPoint = row.Field<int>("CompletionPoint"),
                                                  PointSendByCourse = row.Field<bool>("PointSendByCourse"),
                                                  BadgeSendByCourse = row.Field<bool>("BadgeSendByCourse"),
                                                  ShowLeaderboard = row.Field<bool>("ShowLeaderboard"),
                                                  IsFeatured = row.Field<bool>("IsFeatured"),
                                                  isSuggestionRequired = row.Field<bool>("IsSuggestionRequired"),
                                                  IsAskToExpert = row.Field<bool>("IsAskToExpert"),
                                                  ExpertEmailIds = row.Field<string>("ExpertEmailIds"),
                                                  LockAfterCompleted = row.Field<bool>("LockAfterCompleted"),
                                                  MandatoryAttempts = row.Field<int>("MandatoryAttempts"),
                                                  ManagerFeedBack = (from DataRow Feedback in Result.Tables[1].AsEnumerable()
                                                                     select new ClsManagerFeedBack()
                                                                     {
                                                                         // The child lists come from nested queries over the
                                                                         // whole of each child table and are not filtered by
                                                                         // course key. If table 0 held several rows, each
                                                                         // course object would get its own copy of the same
                                                                         // full lists. ManagerFeedBack pairs each Ref_FF_ID
                                                                         // with its Period as an Int32.
                                                                         ManagerFeedBackID = Feedback.Field<Int64>("Ref_FF_ID"),
                                                                         ManagerFeedBackPeriod = Feedback.Field<Int32>("Period")
                                                                     }).ToList(),
                                                  ModuleCompetency = (from DataRow Competency in Result.Tables[2].AsEnumerable()
                                                                      select new ClsObjectCompetency()
                                                                      {
                                                                          // Competency items are read with their type and
                                                                          // display names. ModuleCode is not filled here,
                                                                          // though AddModifyCourse reads it from each item
                                                                          // when saving.
                                                                          CompetencyType = Competency.Field<string>("Competency_Type"),
                                                                          CompetencyCode = Competency.Field<string>("CompetencyCode"),
                                                                          CompetencyName = Competency.Field<string>("Competency_Name"),
                                                                          ProficiencyCode = Competency.Field<string>("ProficiencyCode"),
                                                                          ProficiencyName = Competency.Field<string>("Proficiency_Name")
                                                                      }).ToList(),

                                                  equivalence = (from DataRow Equivalence in Result.Tables[3].AsEnumerable()
                                                                 select new ClsObjectEquivalence()
                                                                 {
                                                                     // Equivalence items come back with the equivalent
                                                                     // module's key and code but without moduleCode,
                                                                     // which AddModifyCourse sends as @ModuleCode.
                                                                     equivalentModuleID = Equivalence.Field<Int64>("Ref_EquivalentModule_ID"),
                                                                     equivalentModuleCode = Equivalence.Field<string>("EquivalentModuleCode"),
                                                                     equivalenceapproch = Equivalence.Field<string>("EquivalenceApproch"),
                                                                     moduleApplicableFromDate = Equivalence.Field<string>("ModuleApplicableFromDate"),
                                                                     moduleApplicableToDate = Equivalence.Field<string>("ModuleApplicableToDate"),
                                                                     applicableFromDate = Equivalence.Field<string>("ApplicableFromDate"),
                                                                     applicableToDate = Equivalence.Field<string>("ApplicableToDate"),
                                                                     applicableOnUsers = Equivalence.Field<string>("ApplicableOnUsers"),
                                                                     isMailSendOn = Equivalence.Field<bool>("IsMailSendOn"),
                                                                     equivalentToElearn = Equivalence.Field<bool>("EquivalentToElearn"),
                                                                     equivalentToAssessment = Equivalence.Field<bool>("EquivalentToAssessment"),
                                                                     equivalentToLearningPath = Equivalence.Field<bool>("EquivalentToLearningPath"),
                                                                     equivalentToTrainingBatch = Equivalence.Field<bool>("EquivalentToTrainingBatch")
                                                                 }).ToList(),

                                                  parametersMapping = (from DataRow parameters in Result.Tables[4].AsEnumerable()
                                                                       select new ClsObjectParametersDataList()
                                                                       {
                                                                           // Parameter data keeps the two Guid codes and both
                                                                           // field values. ObjectType, which AddModifyCourse
                                                                           // sends for each item, is not read back here.
                                                                           ObjectParameterCode = parameters.Field<Guid>("ObjectParameterCode"),
                                                                           ObjectParameterDataCode = parameters.Field<Guid>("ObjectParameterDataCode"),
                                                                           FieldValue = parameters.Field<string>("FieldValue"),
                                                                           FieldValue1 = parameters.Field<string>("FieldValue1")
                                                                       }).ToList(),

                                                  templateMapping = (from DataRow parameters in Result.Tables[5].AsEnumerable()
                                                                     select new ClsObjectTemplateList()
                                                                     {
                                                                         // Template items come back with display names
                                                                         // alongside codes (EventName, TemplateName) and with
                                                                         // ObjectID as a string. DomainID, which
                                                                         // AddModifyCourse takes from each template item, is
                                                                         // not filled.
                                                                         ConfigureFrom = parameters.Field<string>("ConfigureFrom"),
                                                                         EventType = parameters.Field<string>("EventType"),
                                                                         ObjectType = parameters.Field<string>("ObjectType"),
                                                                         ObjectID = parameters.Field<string>("ObjectID"),
                                                                         EventCode = parameters.Field<Guid>("EventCode"),
                                                                         EventName = parameters.Field<string>("EventName"),
                                                                         TemplateCode = parameters.Field<Guid>("TemplateCode"),
                                                                         TemplateName = parameters.Field<string>("TemplateName"),
                                                                         ReferencePoint = parameters.Field<string>("ReferencePoint"),
                                                                         AbsoluteDate = parameters.Field<string>("AbsoluteDate"),
                                                                         DaysFormDate = parameters.Field<int>("DaysFormDate")
                                                                     }).ToList(),

                                                  questionMapping = (from DataRow parameters in Result.Tables[6].AsEnumerable()
                                                                     select new ClsCourseQuestionMapping()
                                                                     {
                                                                         // Interactive is read as bool here, while
                                                                         // AddModifyCourse sends it as a string parameter.
                                                                         QuestionID = parameters.Field<Int64>("Ref_Question_ID"),
                                                                         TimeSpent = parameters.Field<string>("TimeSpent"),
                                                                         Interactive = parameters.Field<bool>("Interactive")
                                                                     }).ToList(),

                                                  fileMapping = (from DataRow parameters in Result.Tables[7].AsEnumerable()
                                                                 select new ClsObjectFileList()
                                                                 {
                                                                     // File items carry exactly the four fields
                                                                     // AddModifyCourse writes for a file: key, name, type
                                                                     // and URL.
                                                                     FileID = parameters.Field<Int64>("Ref_File_ID"),
                                                                     FileName = parameters.Field<string>("FileName"),
                                                                     FileType = parameters.Field<string>("FileType"),
                                                                     FileUrl = parameters.Field<string>("FileUrl")
                                                                 }).ToList()
                                              }).ToList();

                    CourseList.AddRange(items);
                }

                return CourseList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Assigned Course
        /// <summary>
        /// Lists the assigned courses in a domain for the given user code, with progress figures.
        /// Status, score, access time and last access date all arrive as strings, so their format
        /// is set by the procedure. This method takes DomainID before UserCode, the reverse of the
        /// other methods here.
        /// </summary>
        public async Task<List<AdminClsAssignedCourse>> GetAssignedCourseList(Int64 DomainID, string UserCode)
        {
            try
            {
                #region Parameters
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter ObjParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                #endregion

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDbHelper.ExecuteDataTable("[API].[GetAssignedCourses]", ObJParameterCOl, System.Data.CommandType.StoredProcedure));

                List<AdminClsAssignedCourse> objList = new List<AdminClsAssignedCourse>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<AdminClsAssignedCourse> items = (from DataRow Row in Result.AsEnumerable()
                                                           select new AdminClsAssignedCourse
                                                           {
                                                               Ref_CourseID = Row.Field<Int64>("Ref_Course_ID"),
                                                               CourseName = Row.Field<string>("Course_Name"),
                                                               CourseID = Row.Field<string>("Course_ID"),
                                                               Course_Status = Row.Field<string>("Course_Status"),
                                                               Assessment_Status = Row.Field<string>("Assessment_Status"),
                                                               RawScore = Row.Field<string>("RawScore"),
                                                               Total_AccessTime = Row.Field<string>("Total_AccessTime"),
                                                               lastAccessedDate = Row.Field<string>("LastAccessedDate")
                                                           }).ToList();
                    objList.AddRange(items);
                }
                return objList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Sync User Missing Data  
        public async Task<string> SyncUserMissingData(string UserCode, ClsUserMissingData ObjCourse)
        {
            try
            {
                #region Parameters
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter ObjParameter = new DBParameter("@Ref_Domain_ID", ObjCourse.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Ref_CourseID", ObjCourse.Ref_CourseID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Ref_User_ID", ObjCourse.Ref_User_ID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@DataElement", ObjCourse.DataElement, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@InputValue", ObjCourse.InputValue, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Created_By", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                #endregion

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() => Convert.ToString(objDbHelper.ExecuteScalar("[API].[SyncUserMissingData]", ObJParameterCOl, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Method to get courses based on Course Id, Course Category and Course Name.
        /// </summary>
        /// <param name="objSearch">Search filters for the requested courses.</param>
        /// <returns>Returns Course details for the requested course identifiers.</returns>
        public async Task<List<ClsSearch>> CourseSearchDA(ClsSearch objSearch)
        {
            // This method sends no UserCode. Its scope comes from Ref_Domain_ID together with
            // UserDomainAccessIDs, which is passed as one string. The same ClsSearch type carries
            // the filters in and the results out, and the returned items are new objects.
            try
            {
                #region Parameters
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", objSearch.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserDomainAccessIDs", objSearch.UserDomainAccessIDs, DbType.String);
                paramCol.Add(objDBParameter);

                // TopicID and CategoryId are single Int64 values here, while GetCourseDetailList
                // takes topic and category filters as strings.
                objDBParameter = new DBParameter("@TopicID", objSearch.TopicID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CategoryId", objSearch.CourseCatId, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseID", objSearch.CourseID, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@CourseName", objSearch.CourseName, DbType.String);
                paramCol.Add(objDBParameter);
                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[LMS_CourseSearchByParam]", paramCol, CommandType.StoredProcedure));

                List<ClsSearch> CourseList = new List<ClsSearch>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsSearch> items = (from DataRow row in dt.AsEnumerable()
                                              select new ClsSearch()
                                              {
                                                  // CourseTime is read with Field<int>, so Course_Time
                                                  // must come back as int from this procedure.
                                                  // IsGlobal reads the column IsGlobal1. Active_Status
                                                  // reads ACTIVE_FLAG as a string, while the detail
                                                  // lists read ACTIVE_FLAG as bool.
                                                  Ref_Course_ID = row.Field<Int64>("Ref_Course_ID"),
                                                  CourseID = row.Field<string>("Course_ID"),
                                                  CourseName = row.Field<string>("Course_Name"),
                                                  TopicName = row.Field<string>("Topic_Name"),
                                                  CategoryName = row.Field<string>("Category_Name"),
                                                  Coursetype = row.Field<string>("CourseType"),
                                                  CoursePath = row.Field<string>("Course_Path"),
                                                  CourseStart_File = row.Field<string>("Course_StartFile"),
                                                  CourseTime = row.Field<int>("Course_Time"),
                                                  CourseStart_Date = row.Field<string>("CourseStartDate"),
                                                  CourseEnd_Date = row.Field<string>("CourseEndDate"),
                                                  CourseKeyword = row.Field<string>("Course_Keyword"),
                                                  IsGlobal = row.Field<string>("IsGlobal1"),
                                                  Active_Status = row.Field<string>("ACTIVE_FLAG"),
                                                  LevelName = row.Field<string>("Level_Name"),
                                                  Language = row.Field<string>("Language_Name")
                                              }).ToList();
                    CourseList.AddRange(items);
                }

                return CourseList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The class holds only the configuration and cache it was given and did not create, and
        /// each method builds its own helper. Dispose therefore has nothing of its own to release.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
