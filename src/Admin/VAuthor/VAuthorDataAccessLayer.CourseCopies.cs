/*
 * Reads and writes course-authoring data through SQL Server stored procedures, one procedure call
 * per method. One method reads a course together with its related lists from a multi-table result,
 * one lists courses for a template, two copy content and return the scalar value the procedure
 * produces, and two run non-query procedures that copy layouts between domains or update a
 * publish-on record. Every method fills a DBParameterCollection, runs the blocking helper call
 * inside Task.Run, then maps or converts the result and rethrows any exception unchanged. The
 * methods share only the configuration and, in one case, the objDBHelper member, so they can be
 * called in any order.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.Elearn;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.Entity.Admin.VAuthor;
using Galravia.API.Security;

using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        #region  GetCourseDetails
        /// <summary>
        /// Returns the rows of [API].[GetCourseDetails] as ClsCourse objects, or an empty list
        /// (never null) when the first result table is missing or has no rows; the domain, user
        /// code and course id are passed as the procedure's only inputs.
        /// </summary>
        public async Task<List<ClsCourse>> GetCourseDetails(string UserCode, long Domain_ID, long Ref_Course_ID)
        {
            // The catch only rethrows with a bare throw, which keeps the original stack trace; the
            // ex variable is never read, so callers see exactly what the helper or the row mapping
            // threw.
            try
            {
                // Parameters are matched by name, so "@DomainID", "@UserCode" and "@Ref_Course_ID"
                // must stay spelled as the stored procedure declares them.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramInfo;

                paramInfo = new DBParameter("@DomainID", Domain_ID, DbType.Int64);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@Ref_Course_ID", Ref_Course_ID, DbType.Int64);
                paramCol.Add(paramInfo);

                // A new helper is built from _configuration for each call, so this method does not
                // depend on the class-level objDBHelper used elsewhere in the class.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Execute stored procedure asynchronously
                var dsCourseDetails = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCourseDetails]", paramCol, CommandType.StoredProcedure));

                // Assign result
                var Result = dsCourseDetails;

                // Initialize list
                List<ClsCourse> CourseInfo = new List<ClsCourse>();

                // Check if there are rows in the first table
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    // Each row of table 0 becomes one course, and tables 1 to 7 are mapped in
                    // order into feedback, competency, equivalence, parameter, template, question
                    // and file lists. Every row of each child table goes to every course, with no
                    // filtering by course id, so with two course rows both get the same lists.
                    // Once table 0 has rows, at least eight tables must come back or Tables[n]
                    // throws. Field<T> for value types such as long, int, bool and Guid throws on
                    // a DBNull cell, so those columns must be non-null. Course_Time is read as
                    // double and narrowed to float.
                    var courses = Result.Tables[0].AsEnumerable().Select(row => new ClsCourse
                    {
                        ref_CourseID = row.Field<long>("Ref_Course_ID"),
                        courseTypeID = row.Field<long>("Ref_Course_Type_ID"),
                        categoryID = row.Field<long>("Ref_Category_ID"),
                        topicID = row.Field<long>("Ref_Topic_ID"),
                        ref_FF_ID = row.Field<long>("Ref_FF_ID"),
                        ratingId = row.Field<long>("Ref_Rating_ID"),
                        trainingID = row.Field<long>("Ref_Training_ID"),
                        courseLevelID = row.Field<long>("Ref_CourseLevel_ID"),
                        languageID = row.Field<long>("Ref_Language_ID"),
                        ref_Author_ID = row.Field<long>("Ref_Author_ID"),
                        scormItemID = row.Field<long>("Ref_ScormItem_ID"),
                        certificateID = row.Field<long>("Ref_Certificate_ID"),
                        preAssessmentID = row.Field<long>("PreAssessmentID"),
                        midAssessmentID = row.Field<long>("MidAssessmentID"),
                        postAssessmentID = row.Field<long>("PostAssessmentID"),
                        providerID = row.Field<long>("Ref_Provider_ID"),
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
                        ManagerFeedBack = Result.Tables[1].AsEnumerable().Select(Feedback => new ClsManagerFeedBack
                        {
                            ManagerFeedBackID = Feedback.Field<long>("Ref_FF_ID"),
                            ManagerFeedBackPeriod = Feedback.Field<int>("Period")
                        }).ToList(),
                        ModuleCompetency = Result.Tables[2].AsEnumerable().Select(Competency => new ClsObjectCompetency
                        {
                            CompetencyType = Competency.Field<string>("Competency_Type"),
                            CompetencyCode = Competency.Field<string>("CompetencyCode"),
                            CompetencyName = Competency.Field<string>("Competency_Name"),
                            ProficiencyCode = Competency.Field<string>("ProficiencyCode"),
                            ProficiencyName = Competency.Field<string>("Proficiency_Name")
                        }).ToList(),
                        equivalence = Result.Tables[3].AsEnumerable().Select(Equivalence => new ClsObjectEquivalence
                        {
                            equivalentModuleID = Equivalence.Field<long>("Ref_EquivalentModule_ID"),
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
                        parametersMapping = Result.Tables[4].AsEnumerable().Select(parameters => new ClsObjectParametersDataList
                        {
                            ObjectParameterCode = parameters.Field<Guid>("ObjectParameterCode"),
                            ObjectParameterDataCode = parameters.Field<Guid>("ObjectParameterDataCode"),
                            FieldValue = parameters.Field<string>("FieldValue"),
                            FieldValue1 = parameters.Field<string>("FieldValue1")
                        }).ToList(),
                        templateMapping = Result.Tables[5].AsEnumerable().Select(parameters => new ClsObjectTemplateList
                        {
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
                        questionMapping = Result.Tables[6].AsEnumerable().Select(parameters => new ClsCourseQuestionMapping
                        {
                            QuestionID = parameters.Field<long>("Ref_Question_ID"),
                            TimeSpent = parameters.Field<string>("TimeSpent"),
                            Interactive = parameters.Field<bool>("Interactive")
                        }).ToList(),
                        fileMapping = Result.Tables[7].AsEnumerable().Select(parameters => new ClsObjectFileList
                        {
                            FileID = parameters.Field<long>("Ref_File_ID"),
                            FileName = parameters.Field<string>("FileName"),
                            FileType = parameters.Field<string>("FileType"),
                            FileUrl = parameters.Field<string>("FileUrl")
                        }).ToList()
                    }).ToList();

                    // Add to the course info list
                    CourseInfo.AddRange(courses);
                }

                // An empty list here means the procedure returned no course row for the given
                // inputs, not that an error occurred, since errors propagate as exceptions.
                return CourseInfo;
            }
            catch (Exception ex)
            {
                // Rethrowing with a bare throw rather than throw ex keeps the stack trace of the
                // original failure.
                throw;
            }
        }
        #endregion GetCourseDetails
        #region GetCourseListByTemplateCode
        /// <summary>
        /// Lists the courses linked to one course template in one domain, returning an empty list
        /// when the procedure gives no rows; the request's objCourseTemplate is dereferenced, so a
        /// null one throws before any database call.
        /// </summary>
        public async Task<List<CourseAuthority>> GetCourseListByTemplateCode(CourseTemplateRequest objRequestInfo)
        {
            // The list is created before the try so that a table with no rows still returns an
            // empty list rather than null.
            List<CourseAuthority> objCourseAuthorityList = new List<CourseAuthority>();
            // The catch only rethrows, so any database or mapping exception reaches the caller
            // unchanged.
            try
            {
                // Parameters are set through object initializers with an explicit Input direction,
                // unlike the constructor form used in GetCourseDetails; both forms are matched by
                // parameter name.
                DBParameterCollection objParamCol = new DBParameterCollection();
                // The template code is sent as a Guid, so the caller must supply a Guid value on
                // objCourseTemplate.CourseTemplateCode.
                objParamCol.Add(new DBParameter
                {
                    Name = "@CourseTemplateCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseTemplate.CourseTemplateCode
                });
                // The domain id narrows the template lookup to one domain.
                objParamCol.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });

                // Uses the objDBHelper member instead of a local helper, so that member must be
                // set before this method is called; Task.Run moves the blocking call onto a
                // thread-pool thread but does not make the database I/O itself asynchronous.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseListByTemplateCode]", objParamCol, CommandType.StoredProcedure));

                // A null table or one with no rows leaves the empty list created above in place.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The three Guid columns are read with Field<Guid>, which throws on DBNull, so
                    // the procedure must return a value for CourseCode, CourseTemplateCode and
                    // CourseTypeCode in every row.
                    objCourseAuthorityList = dt.AsEnumerable().Select(row =>
                    new CourseAuthority
                    {
                        CourseCode = row.Field<Guid>("CourseCode"),
                        CourseName = row.Field<string>("CourseName"),
                        CourseTemplateCode = row.Field<Guid>("CourseTemplateCode"),
                        CourseTypeCode = row.Field<Guid>("CourseTypeCode"),
                    }).ToList();
                }
            }
            catch
            {
                // Rethrown as is, so a caller cannot tell a failed query from a mapping error
                // except by the exception type.
                throw;
            }
            // Returned outside the try, which is only reached when no exception was thrown.
            return objCourseAuthorityList;
        }
        #endregion GetCourseListByTemplateCode
        #region DuplicateSectionPages
        /// <summary>
        /// Runs [CA].[USP_CopySectionPages] for one section and page and returns the procedure's
        /// scalar result as a string.
        /// </summary>
        public async Task<string> DuplicateSectionPages(string UserCode, DuplicateSectionPagesVO objDuplicateSectionPages)
        {
            // The catch rethrows unchanged, so this method adds no error handling of its own.
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramInfo;

                // Section id, page code, action type, user, domain and language are all taken from
                // the request object except the user code, which comes from the separate argument.
                paramInfo = new DBParameter("@SectionId", objDuplicateSectionPages.SectionId, DbType.Int64);
                paramCol.Add(paramInfo);

                // PageCode is sent as a Guid; the actionType value is passed through as a string
                // without any check here.
                paramInfo = new DBParameter("@PageCode", objDuplicateSectionPages.PageCode, DbType.Guid);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@actionType", objDuplicateSectionPages.actionType, DbType.String);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@Ref_Domain_Id", objDuplicateSectionPages.Ref_Domain_Id, DbType.Int64);
                paramCol.Add(paramInfo);
                // LanguageCode is passed as a string with no validation in this method.
                paramInfo = new DBParameter("@LanguageCode", objDuplicateSectionPages.LanguageCode, DbType.String);
                paramCol.Add(paramInfo);
                // A fresh helper is built for this call from _configuration.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // ExecuteScalar yields the first column of the first row the procedure returns, so
                // whatever the procedure selects first becomes the result.
                object objMasterObjectCode = await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[USP_CopySectionPages]", paramCol, CommandType.StoredProcedure));

                // Convert.ToString turns a null or DBNull scalar into an empty string, so callers
                // receive a string, never null, and must check for empty rather than null.
                return Convert.ToString(objMasterObjectCode);
            }
            catch (Exception ex)
            {
                // Rethrown unchanged, keeping the stack trace.
                throw;
            }
        }
        #endregion DuplicateSectionPages

        #region CopyCourse
        /// <summary>
        /// Runs [CA].[USP_CopyCourses] to copy one course under the given name and language,
        /// returning the procedure's first scalar value as a string.
        /// </summary>
        public async Task<string> CopyCourse(string UserCode, CopyCourseVO objCopyCourse)
        {
            // The catch rethrows unchanged, so failures surface to the caller as raised.
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramInfo;

                // The source course is identified by its Guid code, not by a numeric id.
                paramInfo = new DBParameter("@CourseCode", objCopyCourse.CourseCode, DbType.Guid);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@Ref_Domain_Id", objCopyCourse.Ref_Domain_Id, DbType.Int64);
                paramCol.Add(paramInfo);

                // CourseName and LanguageCode are passed straight through with no checks in this
                // method.
                paramInfo = new DBParameter("@CourseName", objCopyCourse.CourseName, DbType.String);
                paramCol.Add(paramInfo);

                paramInfo = new DBParameter("@LanguageCode", objCopyCourse.LanguageCode, DbType.String);
                paramCol.Add(paramInfo);
                // A new helper is created per call from _configuration.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Only the first column of the first result row is read; any further rows or
                // columns the procedure returns are ignored.
                object objMasterObjectCode = await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[USP_CopyCourses]", paramCol, CommandType.StoredProcedure));

                // A null or DBNull scalar becomes an empty string through Convert.ToString.
                return Convert.ToString(objMasterObjectCode);
            }
            catch (Exception ex)
            {
                // Rethrown with a bare throw, keeping the original stack trace.
                throw;
            }
        }
        #endregion CopyCourse

        #region CopyDomainCourseLayouts
        /// <summary>
        /// Runs [CA].[USP_CopyDomainCourseLayouts] to copy layouts from one domain id to another
        /// and returns the integer ExecuteNonQuery reports.
        /// </summary>
        public async Task<int> CopyDomainCourseLayouts(long From_Ref_Domain_Id, long To_Ref_Domain_Id, string UserCode)
        {
            // Starts at 0 so the method has a defined value to return, though any exception is
            // rethrown before the return is reached.
            int Result = 0;
            // The catch rethrows unchanged.
            try
            {
                // The source and target domain ids are sent as separate Int64 parameters, so
                // swapping the two arguments reverses the direction of the copy.
                DBParameterCollection objParamCol = new DBParameterCollection();
                objParamCol.Add(new DBParameter
                {
                    Name = "@From_Ref_Domain_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = From_Ref_Domain_Id
                });
                objParamCol.Add(new DBParameter
                {
                    Name = "@To_Ref_Domain_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = To_Ref_Domain_Id
                });
                objParamCol.Add(new DBParameter
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = UserCode
                });

                // A new helper is built here rather than using the objDBHelper member.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The returned integer comes straight from ExecuteNonQuery, so its meaning depends
                // on how the procedure reports affected rows.
                Result = await Task.Run(() =>
                   objDBHelper.ExecuteNonQuery("[CA].[USP_CopyDomainCourseLayouts]", objParamCol, CommandType.StoredProcedure)
                );
            }
            catch
            {
                // Rethrown as is.
                throw;
            }
            // Returned only when the call succeeded.
            return Result;
        }
        #endregion CopyDomainCourseLayouts


        #region Update course/package publish on date and time. It will maintain here.
        /// <summary>
        /// Runs [CA].[USP_UpdateCoursePackagePublishOn] for one course in one domain and returns
        /// the integer ExecuteNonQuery reports.
        /// </summary>
        public async Task<int> UpdateCoursePackagePublishOn(long DomainID, string CourseId, string UserCode)
        {
            // Initialized to 0 and replaced by the helper's result once the call succeeds.
            int result = 0;
            // The catch rethrows unchanged, so callers handle any failure themselves.
            try
            {
                DBParameterCollection objParamCol = new DBParameterCollection();
                objParamCol.Add(new DBParameter
                {
                    Name = "@Ref_Domain_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = DomainID
                });
                // CourseId arrives as a string but is declared as Int64, so it must hold a whole
                // number that fits in 64 bits, such as "1024", for the database to accept it.
                objParamCol.Add(new DBParameter
                {
                    Name = "@CourseId",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = CourseId
                });
                // The user code is sent as a string alongside the domain and course ids.
                objParamCol.Add(new DBParameter
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = UserCode
                });

                // A fresh helper is created from _configuration for this call.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The blocking ExecuteNonQuery call runs on a thread-pool thread through Task.Run.
                result = await Task.Run(() =>
                   objDBHelper.ExecuteNonQuery("[CA].[USP_UpdateCoursePackagePublishOn]", objParamCol, CommandType.StoredProcedure)
                );
            }
            catch
            {
                // Rethrown with its stack trace intact.
                throw;
            }
            // Reached only when no exception occurred.
            return result;
        }
        #endregion
    }
}
