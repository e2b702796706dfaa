/*
 * Holds the names of the database stored procedures the data access layer calls, as public string
 * constants grouped by feature, and looks up a per-domain encryption key through one of those
 * procedures. Callers read the constants through the class name, such as Constants.GetDomainID,
 * and need no instance for them. Only the EncryptionKey property needs an instance: it reads the
 * domain identifier and the configuration from the instance fields, binds the identifier as a
 * parameter, runs USP_GetEncryptionKey and returns the ENCRYPTION_KEY column of the first row.
 * Each constructor fills only one of the two fields that the property reads.
 */
using System;
using Microsoft.Extensions.Configuration;
using System.Data;

namespace Galravia.API.DataAccessLayer
{
    /// <summary>
    /// Most members are compile-time constants, so their values are built into each calling
    /// assembly; after changing a procedure name here, rebuild the callers. Most values are
    /// schema-qualified and bracketed, as in "[API].[GetDomainID]"; a few are bare names such as
    /// "Usp_GetUploadTypeMaster" or "SP_GetMeetingDetails", and a few, like Insert through Select,
    /// are one-letter flags rather than procedure names.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Configuration handed to MSSqlDBHelper when EncryptionKey runs its query. Only the
        /// IConfiguration constructor assigns it; an instance built from a domain ID keeps null
        /// here.
        /// </summary>
        private IConfiguration _configuration = null;
        string encryptionKey = null;
        /// <summary>
        /// Builds an instance that carries configuration for database access. It does not set the
        /// domain ID, so encryptionKey stays null for this instance.
        /// </summary>
        public Constants(IConfiguration configuration)
        {
            // Stores the reference as given, with no null check. A null configuration is accepted
            // here and only reaches MSSqlDBHelper when EncryptionKey is read.
            _configuration = configuration;
        }

        /// <summary>
        /// Builds an instance bound to one domain by storing its ID as text. It does not set
        /// _configuration, so that field keeps its null initializer for this instance.
        /// </summary>
        public Constants(long Ref_Domain_ID)
        {
            // Convert.ToString on a long gives the decimal digits, so a Ref_Domain_ID of 1005 is
            // stored as "1005". The query later declares that value as DbType.Int64.
            encryptionKey = Convert.ToString(Ref_Domain_ID);
        }

        /// <summary>
        /// Runs a database lookup on every read and caches nothing, so each access costs a full
        /// stored procedure call. Read it once and keep the result when you need it more than once.
        /// </summary>
        public string EncryptionKey
        {
            // The getter takes no lock and changes no fields, so it depends only on the two fields
            // the constructor set. Its result is whatever the procedure returns in the first row.
            get
            {

                // A new parameter collection is built on each read, so calls never share
                // parameters.
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();
                // Binds the stored domain ID text to @Ref_Domain_ID with type DbType.Int64. For
                // example, "1005" is sent as the 64-bit integer 1005. The procedure must declare a
                // parameter with exactly this name.
                DataHelper.DataHelper.DBParameter p = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", encryptionKey, DbType.Int64);
                // This is the only parameter sent to USP_GetEncryptionKey.
                param.Add(p);
                // Builds a helper from _configuration, executes USP_GetEncryptionKey as a stored
                // procedure and reads the ENCRYPTION_KEY column of row 0 of the returned
                // DataTable. If no row comes back, Rows[0] throws IndexOutOfRangeException. If the
                // column is missing, the lookup by name throws ArgumentException. Convert.ToString
                // turns whatever the cell holds into the returned string.
                return Convert.ToString(new DataHelper.DataHelper.MSSqlDBHelper(_configuration).ExecuteDataTable(USP_GetEncryptionKey, param, CommandType.StoredProcedure).Rows[0]["ENCRYPTION_KEY"]);
            }
        }
        #region Domain
        /// <summary>
        /// [API].[GetDomainID]
        /// </summary>
        public const string GetDomainID = "[API].[GetDomainID]";

        /// <summary>
        /// [API].[CheckforUpdate]
        /// </summary>
        public const string CheckAppVersion = "[API].[CheckforUpdate]";

        /// <summary>
        /// [dbo].[CheckDeviceValidity]
        /// </summary>
        public const string CheckDeviceValidity = "[dbo].[CheckDeviceValidity]";

        /// <summary>
        /// [API].[GetDomainSwitchOptions]
        /// </summary>
        public const string GetDomainSwitchOptions = "[API].[GetDomainSwitchOptions]";

        /// <summary>
        /// [dbo].[GetDomainSwitchValue]
        /// </summary>
        public const string GetDomainSwitchValue = "[dbo].[GetDomainSwitchValue]";

        /// <summary>
        /// [API].[GetConcurrentUserCount]
        /// </summary>
        public const string GetConcurrentUserCount = "[API].[GetConcurrentUserCount]";

        /// <summary>
        /// [API].[GetDomainLanguage]
        /// </summary>
        public const string GetDomainLanguage = "[API].[GetDomainLanguage]";

        /// <summary>
        /// [API].[GetTrainingYears]
        /// </summary>
        public const string GetDomainYear = "[API].[GetTrainingYears]";

        /// <summary>
        /// [API].[SetUserAuditLog]
        /// </summary>
        public const string SetUserAuditLog = "[API].[SetUserAuditLog]";

        /// <summary>
        /// [API].[GetFAQWithTopicList]
        /// </summary>
        public const string GetFAQWithTopicList = "[API].[GetFAQWithTopicList]";

        /// <summary>
        /// [API].[GetReferenceListWithTopic]
        /// </summary>
        public const string GetReferenceListWithTopic = "[API].[GetReferenceListWithTopic]";

        /// <summary>
        /// [API].[Get_UserTestimonialList]
        /// </summary>
        public const string GetUserTestimonialList = "[API].[Get_UserTestimonialList]";

        /// <summary>
        /// [API].[AddModifyUserDetails]
        /// </summary>
        public const string AddModifyUserDetails = "[API].[AddModifyUserDetails]";

        /// <summary>
        /// [API].[GlobalSearchObjects]
        /// </summary>
        public const string GlobalSearch = "[API].[GlobalSearchObjects]";

        /// <summary>
        /// [API].[SetUserWorkDriveFileUrl]
        /// </summary>
        public const string SetUserWorkDriveFileUrl = "[API].[SetUserWorkDriveFileUrl]";

        /// <summary>
        /// [API].[GetIntegrationProviderConfiguration]
        /// </summary>
        public const string GetIntegrationProviderConfiguration = "[API].[GetIntegrationProviderConfiguration]";
        #endregion

        #region Authentication
        /// <summary>
        /// [API].[CheckDomainAuthentication]
        /// </summary>
        public const string CheckDomainAuthentication = "[API].[CheckDomainAuthentication]";

        /// <summary>
        /// [API].[SetUserDeviceInfo]
        /// </summary>
        public const string SetUserDeviceInfo = "[API].[SetUserDeviceInfo]";

        /// <summary>
        /// [dbo].[SP_AddDeviceInformation]
        /// </summary>
        public const string AddDeviceInformation = "[dbo].[SP_AddDeviceInformation]";

        /// <summary>
        /// [dbo].[SetStackTraceAPIError]
        /// </summary>
        public const string SetStackTraceAPIError = "[dbo].[SetStackTraceAPIError]";

        /// <summary>
        /// [dbo].[ValidateUserIdentity]
        /// </summary>
        public const string ValidateUserIdentity = "[dbo].[ValidateUserIdentity]";

        /// <summary>
        /// [API].[ValidateUserSession]
        /// </summary>
        public const string ValidateUserSession = "[API].[ValidateUserSession]";

        /// <summary>
        /// [API].[GetUserSessionID]
        /// </summary>
        public const string GetUserSessionID = "[API].[GetUserSessionID]";

        /// <summary>
        /// [API].[ValidateUserLogin]
        /// </summary>
        public const string ValidateUserLogin = "[API].[ValidateUserLogin]";

        /// <summary>
        /// [API].[UserSignUp]
        /// </summary>
        public const string UserSignUp = "[API].[UserSignUp]";

        /// <summary>
        /// [API].[ImportUserMasterMapping]
        /// </summary>
        public const string ImportUserMasterMapping = "[API].[ImportUserMasterMapping]";

        /// <summary>
        /// [API].[UserOTPRequest]
        /// </summary>
        public const string UserOTPRequest = "[API].[UserOTPRequest]";

        /// <summary>
        /// [API].[ValidateUserOTP]
        /// </summary>
        public const string ValidateUserOTP = "[API].[ValidateUserOTP]";

        /// <summary>
        /// [API].[UserDataExistsCheck]
        /// </summary>
        public const string UserDataExistsCheck = "[API].[UserDataExistsCheck]";

        /// <summary>
        /// [API].[ChangeUserPassword]
        /// </summary>
        public const string ManageUserPassword = "[API].[ChangeUserPassword]";

        /// <summary>
        /// [API].[GetUserParameterValue]
        /// </summary>
        public const string GetUserParameterValue = "[API].[GetUserParameterValue]";

        /// <summary>
        /// [API].[CheckDuplicateEmailID]
        /// </summary>
        public const string CheckDuplicateEmailID = "[API].[CheckDuplicateEmailID]";

        /// <summary>
        /// [API].[USP_ManageLoginTrack]
        /// </summary>
        public const string ManageLoginTrack = "[API].[USP_ManageLoginTrack]";

        /// <summary>
        /// [dbo].[Get_UserMasterList]
        /// </summary>
        public const string GetUserMasterList = "[dbo].[Get_UserMasterList]";
        #endregion

        #region Core
        /// <summary>
        /// [dbo].[USP_GetEncryptionKey]
        /// </summary>
        public const string USP_GetEncryptionKey = "[dbo].[USP_GetEncryptionKey]";
        #endregion



        #region Communication
        /// <summary>
        /// [Communication].[USP_UpdateFailFlag]
        /// </summary>
        public const string UpdateFailFlag = "[Communication].[USP_UpdateFailFlag]";

        /// <summary>
        /// [Communication].[USP_GetAPIDetails]
        /// </summary>
        public const string GetAPIDetails = "[Communication].[USP_GetAPIDetails]";

        /// <summary>
        /// [Communication].[GetDataToProcessEvent]
        /// </summary>
        public const string GetDataToProcessEvent = "[Communication].[GetDataToProcessEvent]";

        /// <summary>
        /// [Communication].[USP_GetDirectEventsForUser]
        /// </summary>
        public const string GetDirectEventsForUser = "[Communication].[USP_GetDirectEventsForUser]";

        /// <summary>
        /// [Communication].[USP_GetDomainGlobalSettings]
        /// </summary>
        public const string GetDomainGlobalSettings = "[Communication].[USP_GetDomainGlobalSettings]";

        /// <summary>
        /// [Communication].[USP_GetTargetAudienceLanguages]
        /// </summary>
        public const string GetTargetAudienceLanguages = "[Communication].[USP_GetTargetAudienceLanguages]";

        /// <summary>
        /// [Communication].[USP_AddInLogs]
        /// </summary>
        public const string AddInLogs = "[Communication].[USP_AddInLogs]";
        #endregion

        #region E-Learning

        #region Course
        #region USER
        /// <summary>
        /// [API].[GetUserCourseProgress]
        /// </summary>
        public const string GetUserCourseProgress = "[API].[GetUserCourseProgress]";

        /// <summary>
        /// [API].[GetUserCompletedCourses]
        /// </summary>
        public const string GetUserCompletedCourses = "[API].[GetUserCompletedCourses]";

        /// <summary>
        /// [API].[GetUserPendingMandatoryCourses]
        /// </summary>
        public const string GetUserPendingMandatoryCourses = "[API].[GetUserPendingMandatoryCourses]";

        /// <summary>
        /// [API].[GetTeamPendingMandatoryCourses]
        /// </summary>
        public const string GetTeamPendingMandatoryCourses = "[API].[GetTeamPendingMandatoryCourses]";

        /// <summary>
        /// [API].[GetDomainCourseCatalogList]
        /// </summary>
        public const string GetDomainCourseCatalogList = "[API].[GetDomainCourseCatalogList]";
        #endregion

        #region ADMIN
        /// <summary>
        /// [API].[AddModifyCourse]
        /// </summary>
        public const string AddModifyCourse = "[API].[AddModifyCourse]";

        /// <summary>
        /// [API].[GetUserCourseDetails]
        /// </summary>
        public const string GetUserCourseDetails = "[API].[GetUserCourseDetails]";

        /// <summary>
        /// [API].[GetUserCourseDetail]
        /// </summary>
        public const string GetUserCourseDetail = "[API].[GetUserCourseDetail]";

        /// <summary>
        /// [dbo].[GetUserAssignedCourseTopicList]
        /// </summary>
        public const string GetUserAssignedCourseTopicList = "[dbo].[GetUserAssignedCourseTopicList]";

        /// <summary>
        /// [dbo].[GetUserAssignedTopicCourseList]
        /// </summary>
        public const string GetUserAssignedTopicCourseList = "[dbo].[GetUserAssignedTopicCourseList]";

        /// <summary>
        /// [API].[GetRecentAssignedCourses]
        /// </summary>
        public const string GetRecentAssignedCoursesList = "[API].[GetRecentAssignedCourses]";

        /// <summary>
        /// [API].[GetLastAccessedCourses]
        /// </summary>
        public const string GetLastAccessedCoursesList = "[API].[GetLastAccessedCourses]";

        /// <summary>
        /// [API].[GetUserMandatoryCourseList]
        /// </summary>
        public const string GetUserMandatoryCourseList = "[API].[GetUserMandatoryCourseList]";

        /// <summary>
        /// [API].[USP_UpcomingExpiryCourses]
        /// </summary>
        public const string GetUpcomingExpiryCourseList = "[API].[USP_UpcomingExpiryCourses]";

        /// <summary>
        /// [API].[InitializeUserScormCourse]
        /// </summary>
        public const string InitializeUserScormCourse = "[API].[InitializeUserScormCourse]";

        /// <summary>
        /// [dbo].[InitializeUserNonScormCourse]
        /// </summary>
        public const string InitializeUserNonScormCourse = "[dbo].[InitializeUserNonScormCourse]";

        /// <summary>
        /// [dbo].[SetUserNonScormCourseStatus]
        /// </summary>
        public const string SetUserNonScormCourseStatus = "[dbo].[SetUserNonScormCourseStatus]";

        /// <summary>
        /// [dbo].[SetUserCourseTimeSpent]
        /// </summary>
        public const string SetUserCourseTimeSpent = "[dbo].[SetUserCourseTimeSpent]";

        /// <summary>
        /// [API].[ElearnAdmin_CourseStatusAndDelete]
        /// </summary>
        public const string ElearnAdmin_CourseStatusAndDelete = "[API].[ElearnAdmin_CourseStatusAndDelete]";

        /// <summary>
        /// [dbo].[GetUserCourseIndividualReport]
        /// </summary>
        public const string GetUserCourseIndividualReport = "[dbo].[GetUserCourseIndividualReport]";

        /// <summary>
        /// [API].[GetCourseNameList]
        /// </summary>
        public const string GetCourseNameList = "[API].[GetCourseNameList]";

        /// <summary>
        /// [API].[GetCourseDetailList]
        /// </summary>
        public const string GetCourseDetailList = "[API].[GetCourseDetailList]";
        #endregion
        #endregion

        #region Assessment
        #region ADMIN
        /// <summary>
        /// [API].[AddModifyAssessment]
        /// </summary>
        public const string AddModifyAssessment = "[API].[AddModifyAssessment]";

        /// <summary>
        /// [API].[AddModifyAssessmentQuestions]
        /// </summary>
        public const string AddModifyAssessmentAdditionalDetails = "[API].[AddModifyAssessmentQuestions]";

        /// <summary>
        /// [API].[AddModifyAssessmentQuestions]
        /// </summary>
        public const string AddModifyAssessmentQuestions = "[API].[AddModifyAssessmentQuestions]";

        /// <summary>
        /// [API].[AddAssessmentCategoryConfiguration]
        /// </summary>
        public const string AddAssessmentCategoryConfiguration = "[API].[AddAssessmentCategoryConfiguration]";

        /// <summary>
        /// [API].[AddAssessmentComplexityConfiguration]
        /// </summary>
        public const string AddAssessmentComplexityConfiguration = "[API].[AddAssessmentComplexityConfiguration]";

        /// <summary>
        /// [API].[ValidateAssessmentQuestionBank]
        /// </summary>
        public const string ValidateAssessmentQuestionBank = "[API].[ValidateAssessmentQuestionBank]";

        /// <summary>
        /// [dbo].[GetUserCourseAssessment]
        /// </summary>
        public const string GetUserCourseAssessment = "[dbo].[GetUserCourseAssessment]";

        /// <summary>
        /// [API].[GetUserAssessmentsDetails]
        /// </summary>
        public const string GetUserAssessmentsDetails = "[API].[GetUserAssessmentsDetails]";

        /// <summary>
        /// [API].[GetUserAssessmentDetails]
        /// </summary>
        public const string GetUserAssessmentStatusDetails = "[API].[GetUserAssessmentDetails]";

        /// <summary>
        /// [API].[RecentAssignedAssessments]
        /// </summary>
        public const string GetRecentAssignedAssessments = "[API].[RecentAssignedAssessments]";

        /// <summary>
        /// [API].[UpcomingExpiryAssessments]
        /// </summary>
        public const string GetUpcomingExpireAssessment = "[API].[UpcomingExpiryAssessments]";

        /// <summary>
        /// [API].[RecentAccessedAssessments]
        /// </summary>
        public const string GetRecentlyAccessedAssessment = "[API].[RecentAccessedAssessments]";

        /// <summary>
        /// [API].[GetUserMandatoryAssessmentList]
        /// </summary>
        public const string GetUserMandatoryAssessmentList = "[API].[GetUserMandatoryAssessmentList]";

        /// <summary>
        /// [dbo].[GetUserAssignedAssessmentTopicList]
        /// </summary>
        public const string GetUserAssignedAssessmentTopicList = "[dbo].[GetUserAssignedAssessmentTopicList]";

        /// <summary>
        /// [dbo].[GetUserAssignedTopicAssessmentList]
        /// </summary>
        public const string GetUserAssignedTopicAssessmentList = "[dbo].[GetUserAssignedTopicAssessmentList]";

        /// <summary>
        /// [dbo].[SetUserAssessmentAttempts]
        /// </summary>
        public const string SetUserAssessmentAttempts = "[dbo].[SetUserAssessmentAttempts]";

        /// <summary>
        /// [dbo].[GetAssessmentQuestionOptionList]
        /// </summary>
        public const string GetAssessmentQuestionOptionList = "[dbo].[GetAssessmentQuestionOptionList]";

        /// <summary>
        /// [dbo].[SetUserAssessmentAttemptTrack]
        /// </summary>
        public const string SetUserAssessmentAttemptTrack = "[dbo].[SetUserAssessmentAttemptTrack]";

        /// <summary>
        /// [dbo].[SetUserAssessmentStatus]
        /// </summary>
        public const string SetUserAssessmentStatus = "[dbo].[SetUserAssessmentStatus]";

        /// <summary>
        /// [dbo].[SetUserSubjectiveAssessmentStatus]
        /// </summary>
        public const string SetUserSubjectiveAssessmentStatus = "[dbo].[SetUserSubjectiveAssessmentStatus]";

        /// <summary>
        /// [dbo].[SetUserAssessmentAttemptActivity]
        /// </summary>
        public const string SetUserAssessmentAttemptActivity = "[dbo].[SetUserAssessmentAttemptActivity]";

        /// <summary>
        /// [dbo].[GetUserAssessmentAttemptActivity]
        /// </summary>
        public const string GetUserAssessmentAttemptActivity = "[dbo].[GetUserAssessmentAttemptActivity]";

        /// <summary>
        /// [dbo].[SetUserAssessmentCameraCapture]
        /// </summary>
        public const string SetUserAssessmentCameraCapture = "[dbo].[SetUserAssessmentCameraCapture]";

        /// <summary>
        /// [API].[AMS_ModifyQuestionAlertLog]
        /// </summary>
        public const string GetAssessmentlistAlertlog = "[API].[AMS_ModifyQuestionAlertLog]";

        /// <summary>
        /// [API].[GetAssessmentsList]
        /// </summary>
        public const string GetAssessmentsList = "[API].[GetAssessmentsList]";

        ///<summary>
        /// [API].[GetUserSubjectiveAssessmentList]
        ///</summary>
        public const string GetUserSubjectiveAssessmentList = "[API].[GetUserSubjectiveAssessmentList]";

        /// <summary>
        /// [API].[GetUserAssessmentCameraCaptureList]
        /// </summary>
        public const string GetUserAssessmentCameraCaptureList = "[API].[GetUserAssessmentCameraCaptureList]";

        /// <summary>
        /// [API].[AddModifyAssessmentCategory]
        /// </summary>
        public const string AddModifyCategory = "[API].[AddModifyAssessmentCategory]";

        /// <summary>
        ///[API].[ActiveDeactiveAssessCategories]
        /// </summary>
        public const string ActiveDeactiveAssessCategories = "[API].[ActiveDeactiveAssessCategories]";

        /// <summary>
        /// [dbo].[GetUserAssessmentIndividualReport]
        /// </summary>
        public const string GetUserAssessmentIndividualReport = "[dbo].[GetUserAssessmentIndividualReport]";

        /// <summary>
        /// [API].[GetAssessmentNameList]
        /// </summary>
        public const string GetAssessmentNameList = "[API].[GetAssessmentNameList]";

        /// <summary>
        /// [API].[GetAssessmentTopRankers]
        /// </summary>
        public const string GetAssessmentTopRankers = "[API].[GetAssessmentTopRankers]";
        #endregion
        #endregion

        #region Learning Path
        #region ADMIN
        /// <summary>
        /// [API].[AddModifyLearningPathAssessmentStep]
        /// </summary>
        public const string AddModifyLearningPathAssessmentStep = "[API].[AddModifyLearningPathAssessmentStep]";

        /// <summary>
        /// [API].[AddModifyLearningPath]
        /// </summary>
        public const string AddModifyLearningPath = "[API].[AddModifyLearningPath]";

        /// <summary>
        /// [API].[AddModifyLearningPathStep]
        /// </summary>
        public const string AddModifyLearningPathStep = "[API].[AddModifyLearningPathStep]";

        /// <summary>
        /// [API].[ManageLearningPathRetainAndReset]
        /// </summary>
        public const string ManageLearningPathRetainAndReset = "[API].[ManageLearningPathRetainAndReset]";

        /// <summary>
        /// [API].[AddModifyLearningPathDocumentMapping]
        /// </summary>
        public const string AddModifyLearningPathDocumentMapping = "[API].[AddModifyLearningPathDocumentMapping]";

        /// <summary>
        /// [CA].[spGetDataTypes]
        /// </summary>
        public const string SP_GetDataTypes = "[CA].[spGetDataTypes]";

        /// <summary>
        /// [dbo].[GetUserLearningPathList]
        /// </summary>
        public const string GetUserLearningPathList = "[dbo].[GetUserLearningPathList]";

        /// <summary>
        /// [API].[GetUserLearningPathDetails]
        /// </summary>
        public const string GetUserLearningPathDetails =  "[API].[GetUserLearningPathDetails]";

        /// <summary>
        /// [API].[SetUserLearningPathStatus]
        /// </summary>
        public const string SetUserLearningPathStatus = "[API].[SetUserLearningPathStatus]";

        /// <summary>
        /// [dbo].[GetUserLearningPathStepStatusDetails]
        /// </summary>
        public const string GetUserLearningPathStepStatusDetails = "[dbo].[GetUserLearningPathStepStatusDetails]";

        /// <summary>
        /// [dbo].[GetRecentAssignedLearningPathList]
        /// </summary>
        public const string GetRecentAssignedLearningPathList = "[dbo].[GetRecentAssignedLearningPathList]";

        /// <summary>
        /// [dbo].[GetRecentAccessedLearningPathList]
        /// </summary>
        public const string GetRecentAccessedLearningPathList = "[dbo].[GetRecentAccessedLearningPathList]";

        /// <summary>
        /// [dbo].[GetUpcomingExpiryLearningPathList]
        /// </summary>
        public const string GetUpcomingExpiryLearningPathList = "[dbo].[GetUpcomingExpiryLearningPathList]";

        /// <summary>
        /// [API].[AddModifyLearningObjectImages]
        /// </summary>
        public const string AddModifyLearningObjectImages = "[API].[AddModifyLearningObjectImages]";

        /// <summary>
        /// [API].[GetLearningPathNameList]
        /// </summary>
        public const string GetLearningPathNameList = "[API].[GetLearningPathNameList]";

        /// <summary>
        /// [dbo].[GetUserLearningPathIndividualReport]
        /// </summary> 
        public const string GetUserLearningPathIndividualReport = "[dbo].[GetUserLearningPathIndividualReport]";

        /// <summary>
        /// [API].[GetLearningPathAttendanceReport]
        /// </summary>
        public const string GetLearningPathAttendanceReport = "[API].[GetLearningPathAttendanceReport]";

        /// <summary>
        /// [API].[GetTrainerLearningAssignmentAverageReports]
        /// </summary>
        public const string GetTrainerLearningAssignmentAverageReports = "[API].[GetTrainerLearningAssignmentAverageReports]";
        #endregion

        #region USER
        /// <summary>
        /// [API].[GetLearningObjectImages]
        /// </summary>
        public const string GetLearningObjectImages = "[API].[GetLearningObjectImages]";
        #endregion
        #endregion
        #endregion

        #region LMS


        #region Learning Object

        #region ADMIN
        /// <summary>
        /// [API].[AssignUserLearningPathObject]
        /// </summary>
        public const string AssignUserLearningPathObject = "[API].[AssignUserLearningPathObject]";

        /// <summary>
        /// [API].[GetUserExternalLearningList]
        /// </summary>
        public const string GetUserExternalLearningList = "[API].[GetUserExternalLearningList]";

        /// <summary>
        /// [API].[ManageExternalLearningObject]
        /// </summary>
        public const string ManageExternalLearningObject = "[API].[ManageExternalLearningObject]";

        /// <summary>
        /// [API].[GetDocumentFormat]
        /// </summary>
        public const string GetDocumentFormat = "[API].[GetDocumentFormat]";

        /// <summary>
        /// [API].[GetUserLibraryTopicList]
        /// </summary>
        public const string GetUserLibraryTopicList = "[API].[GetUserLibraryTopicList]";

        /// <summary>
        /// [API].[GetUserLibraryObjectList]
        /// </summary>
        public const string GetUserLibraryObjectList = "[API].[GetUserLibraryObjectList]";


        /// <summary>
        /// [API].[GetUserDocumentsListWithTopic]
        /// </summary>
        public const string GetUserDocumentsListWithTopic = "[API].[GetUserDocumentsListWithTopic]";

        /// <summary>
        /// [API].[SetUserDocumentDownload]
        /// </summary>
        public const string SetUserDocumentDownload = "[API].[SetUserDocumentDownload]";

        /// <summary>
        /// [API].[AddModifyObjectFileMapping]
        /// </summary>
        public const string AddModifyObjectFileMapping = "[API].[AddModifyObjectFileMapping]";

        /// <summary>
        /// [API].[AddModifyObjectQuestionMapping]
        /// </summary>
        public const string AddModifyObjectQuestionMapping = "[API].[AddModifyObjectQuestionMapping]";

        /// <summary>
        /// [API].[AddModifyModuleCompetencyMapping]
        /// </summary>
        public const string AddModifyModuleCompetencyMapping = "[API].[AddModifyModuleCompetencyMapping]";

        /// <summary>
        /// [API].[AddModifyModuleEquivalenceMapping]
        /// </summary>
        public const string AddModifyModuleEquivalenceMapping = "[API].[AddModifyModuleEquivalenceMapping]";

        /// <summary>
        /// [API].[AddModifyObjectAskToExpertMapping]
        /// </summary>
        public const string AddModifyObjectAskToExpertMapping = "[API].[AddModifyObjectAskToExpertMapping]";

        /// <summary>
        /// [API].[AddModifyObjectLanguageMapping]
        /// </summary>
        public const string AddModifyObjectLanguageMapping = "[API].[AddModifyObjectLanguageMapping]";

        /// <summary>
        /// [API].[GetObjectParameterConfiguration]
        /// </summary>
        public const string GetObjectParameterConfiguration = "[API].[GetObjectParameterConfiguration]";

        /// <summary>
        /// [API].[AddModifyObjectParameterDataMapping]
        /// </summary>
        public const string AddModifyObjectParameterDataMapping = "[API].[AddModifyObjectParameterDataMapping]";

        /// <summary>
        /// [API].[AddModifyObjectParameterFieldDataMapping]
        /// </summary>
        public const string AddModifyObjectParameterFieldDataMapping = "[API].[AddModifyObjectParameterFieldDataMapping]";
        #endregion

        #region Training & Batch


        #region User


        /// <summary>
        /// [dbo].[GetUserAgendaForListView]
        /// </summary>
        public const string GetUserAgendaForListView = "[dbo].[GetUserAgendaForListView]";

        /// <summary>
        /// [API].[GetUserAgendaForCalendar]
        /// </summary>
        public const string GetUserAgendaForCalendar = "[API].[GetUserAgendaForCalendar]";

        /// <summary>
        /// [dbo].[GetUserAgendaDetails]
        /// </summary>
        public const string GetUserAgendaDetails = "[dbo].[GetUserAgendaDetails]";

        /// <summary>
        /// [dbo].[GetTrainingSessionBasicInfo]
        /// </summary>
        public const string GetTrainingSessionBasicInfo = "[dbo].[GetTrainingSessionBasicInfo]";

        /// <summary>
        /// [dbo].[MarkAttendanceUsingQRCode]
        /// </summary>
        public const string MarkAttendanceUsingQRCode = "[dbo].[MarkAttendanceUsingQRCode]";

        /// <summary>
        /// [dbo].[MarkExternalUserAttendance]
        /// </summary>
        public const string MarkExternalUserAttendance = "[dbo].[MarkExternalUserAttendance]";
        #endregion

        #region Admin
        /// <summary>
        /// [API].[TMS_AcceptRejectCancelBatch]
        /// </summary>
        public const string AcceptRejectCancelBatch = "[API].[TMS_AcceptRejectCancelBatch]";

        /// <summary>
        /// [API].[TMS_GetParticipantsList]
        /// </summary>
        public const string GetBatchParticipantsList = "[API].[TMS_GetParticipantsList]";

        /// <summary>
        /// [API].[TMS_GetParticipantsForAttendance]
        /// </summary>
        public const string GetParticipantsForAttendance = "[API].[TMS_GetParticipantsForAttendance]";

        /// <summary>
        /// [API].[SetUserAttendance]
        /// </summary>
        public const string SetUserAttendance = "[API].[SetUserAttendance]";
        #endregion
        #endregion

        #region Enrollment
        /// <summary>
        /// [API].[ActivateUserFeedBack]
        /// </summary>
        public const string ActivateUserFeedBack = "[API].[ActivateUserFeedBack]";

        /// <summary>
        /// [API].[ModuleEnrolment]
        /// </summary>
        public const string ModuleEnrolment = "[API].[ModuleEnrolment]";

        #region Catalog
        /// <summary>
        /// [API].[GetUserCatalogueFilters]
        /// </summary>
        public const string GetUserCatalogueFilters = "[API].[GetUserCatalogueFilters]";

        /// <summary>
        /// [API].[GetUserCatalogueTopicList]
        /// </summary>
        public const string GetUserCatalogueTopicList = "[API].[GetUserCatalogueTopicList]";

        /// <summary>
        /// [API].[GetUserCatalogueTopicObjectList]
        /// </summary>
        public const string GetUserCatalogueTopicObjectList = "[API].[GetUserCatalogueTopicObjectList]";

        /// <summary>
        /// [API].[GetRecentAddedObjectsInCatalogue]
        /// </summary>
        public const string GetRecentAddedObjectsInCatalogue = "[API].[GetRecentAddedObjectsInCatalogue]";
        #endregion

        #region Decision Tree
        /// <summary>
        /// [API].[GetUserDecisionTree]
        /// </summary>
        public const string GetUserDecisionTree = "[API].[GetUserDecisionTree]";

        /// <summary>
        /// [API].[GetUserDecisionTreeFilters]
        /// </summary>
        public const string GetUserDecisionTreeFilters = "[API].[GetUserDecisionTreeFilters]";

        /// <summary>
        ///[API].[GetUserMostSearchedDecisionTree]
        /// </summary>
        public const string GetUserMostSearchedDecisionTree = "[API].[GetUserMostSearchedDecisionTree]";

        /// <summary>
        ///[API].[GetUserRecentlyAccessedDecisionTree]
        /// </summary>
        public const string GetUserRecentlyAccessedDecisionTree = "[API].[GetUserRecentlyAccessedDecisionTree]";

        /// <summary>
        ///[API].[AddUserDecisionTreeTimeline]
        /// </summary>
        public const string AddUserDecisionTreeTimeline = "[API].[AddUserDecisionTreeTimeline]";

        /// <summary>
        ///[API].[SetUserDecisionTreeTimeSpent]
        /// </summary>
        public const string SetUserDecisionTreeTimeSpent = "[API].[SetUserDecisionTreeTimeSpent]";

        /// <summary>
        ///[API].[SetUserDecisionTreeNodeStatus]
        /// </summary>
        public const string SetUserDecisionTreeNodeStatus = "[API].[SetUserDecisionTreeNodeStatus]";

        /// <summary>
        ///[API].[GetUserDecisionTreeNodeStatus]
        /// </summary>
        public const string GetUserDecisionTreeNodeStatus = "[API].[GetUserDecisionTreeNodeStatus]";

        /// <summary>
        ///[API].[GetUserDecisionTreeNodeComment]
        /// </summary>
        public const string GetUserDecisionTreeNodeComment = "[API].[GetUserDecisionTreeNodeComment]";

        /// <summary>
        ///[API].[GetUserDecisionTreeBookmarks]
        /// </summary>
        public const string GetUserDecisionTreeBookmarks = "[API].[GetUserDecisionTreeBookmarks]";
        #endregion

        #region Rating
        /// <summary>
        /// [API].[SetUserModuleRating]
        /// </summary>
        public const string SetUserModuleRating = "[API].[SetUserModuleRating]";
        #endregion
        #region Feedback
        /// <summary>
        /// [DBO].[GetUserAssignedForms]
        /// </summary>
        public const string GetUserAssignedForms = "[DBO].[GetUserAssignedForms]";

        /// <summary>
        /// [API].[GetObjectAvgRating]
        /// </summary>
        public const string GetObjectAvgRating = "[API].[GetObjectAvgRating]";

        /// <summary>
        /// [API].[GetUserPendingRatings]
        /// </summary>
        public const string GetUserPendingRatings = "[API].[GetUserPendingRatings]";

        /// <summary>
        /// [API].[GetObjectRatingOption]
        /// </summary>
        public const string GetObjectRatingOption = "[API].[GetObjectRatingOption]";

        /// <summary>
        /// [API].[GetUserObjectRating]
        /// </summary>
        public const string GetUserObjectRating = "[API].[GetUserObjectRating]";

        #region 
        /// <summary>
        /// [API].[GetUserObjectFeedback]
        /// </summary>
        public const string GetUserObjectFeedback = "[API].[GetUserObjectFeedback]";

        /// <summary>
        /// [API].[GetUserPendingFeedback]
        /// </summary>
        public const string GetUserPendingFeedback = "[API].[GetUserPendingFeedback]";

        /// <summary>
        /// [API].[CheckUserFeedbackStatus]
        /// </summary>
        public const string CheckUserFeedbackStatus = "[API].[CheckUserFeedbackStatus]";

        ///
        /// [API].[GetUserFeedbackForm]
        ///
        public const string GetUserFeedbackForm = "[API].[GetUserFeedbackForm]";

        /// <summary>
        /// [API].[PostUserFeedBackForm]
        /// </summary>
        public const string PostUserFeedBackForm = "[API].[PostUserFeedBackForm]";
        #endregion

        #endregion

        #region Notification
        /// <summary>
        /// [API].[USP_GetAssignedUserModules]
        /// </summary>
        public const string GetAssignedUserModules = "[API].[USP_GetAssignedUserModules]";

        /// <summary>
        /// [API].[SetUserNotificationStatus]
        /// </summary>
        public const string SetUserNotificationStatus = "[API].[SetUserNotificationStatus]";

        /// <summary>
        /// [API].[RemoveUserNotifications]
        /// </summary>
        public const string RemoveUserNotifications = "[API].[RemoveUserNotifications]";
        #endregion

        #endregion

        #region Achievement

        /// <summary>
        /// [API].[GetAchievement]
        /// </summary>
        public const string GetAchievement = "[API].[GetAchievement]";

        /// <summary>
        /// [dbo].[USP_GetUserBadges]
        /// </summary>
        public const string GetUserBadges = "[dbo].[USP_GetUserBadges]";
        #endregion

        #region Analytics

        /// <summary>
        /// [API].[GetDomainStatistics]
        /// </summary>
        public const string GetDomainStatistics = "[API].[GetDomainStatistics]";

        /// <summary>
        /// [API].[GetUserAndTeamJourney]
        /// </summary>
        public const string GetUserAndTeamJourney = "[API].[GetUserAndTeamJourney]";

        /// <summary>
        /// [API].[GetUserWeeklyLoginTrack]
        /// </summary>
        public const string GetUserWeeklyLoginTrack = "[API].[GetUserWeeklyLoginTrack]";

        /// <summary>
        /// [API].[GetUserCertificateList]
        /// </summary>
        public const string GetUserCertificateList = "[API].[GetUserCertificateList]";

        /// <summary>
        /// [API].[GetUserAnalyticsWidgets]
        /// </summary>
        public const string GetUserAnalyticsWidgets = "[API].[GetUserAnalyticsWidgets]";

        /// <summary>
        /// [API].[GetDomainAnalyticsWidgets]
        /// </summary>
        public const string GetDomainAnalyticsWidgets = "[API].[GetDomainAnalyticsWidgets]";

        /// <summary>
        /// [API].[GetDomainAnalyticsWidgetData]
        /// </summary>
        public const string GetDomainAnalyticsWidgetData = "[API].[GetDomainAnalyticsWidgetData]";

        /// <summary>
        /// [API].[GetManagerAnalyticsWidgetData]
        /// </summary>
        public const string GetManagerAnalyticsWidgetData = "[API].[GetManagerAnalyticsWidgetData]";

        /// <summary>
        /// [API].[GetUserAnalyticsWidgetData]
        /// </summary>
        public const string GetUserAnalyticsWidgetData = "[API].[GetUserAnalyticsWidgetData]";

        /// <summary>
        /// [API].[GetTrainerAnalyticsWidgetData]
        /// </summary>
        public const string GetTrainerAnalyticsWidgetData = "[API].[GetTrainerAnalyticsWidgetData]";

        /// <summary>
        /// [API].[GetAdminAnalyticsWidgetData]
        /// </summary>
        public const string GetAdminAnalyticsWidgetData = "[API].[GetAdminAnalyticsWidgetData]";

        /// <summary>
        /// [API].[GetCustomTopRankers]
        /// </summary>
        public const string GetCustomTopRankers = "[API].[GetCustomTopRankers]";

        /// <summary>
        /// [API].[GetTopicWiseRankers]
        /// </summary>
        public const string GetTopicWiseRankers = "[API].[GetTopicWiseRankers]";

        /// <summary>
        /// [API].[GetOverallTopRankers]
        /// </summary>
        public const string GetOverallTopRankers = "[API].[GetOverallTopRankers]";

        /// <summary>
        /// [API].[GetUserMasterWiseRankers]
        /// </summary>
        public const string GetUserMasterWiseRankers = "[API].[GetUserMasterWiseRankers]";

        /// <summary>
        /// [API].[GetUserAssessmentRank]
        /// </summary>
        public const string GetUserAssessmentRank = "[API].[GetUserAssessmentRank]";
        #endregion

        #region Reports

        /// <summary>
        /// [API].[GetUserReportsTab]
        /// </summary>
        public const string GetUserReportsTab = "[API].[GetUserReportsTab]";

        /// <summary>
        /// [dbo].[GetUserSurveyIndividualReport]
        /// </summary>
        public const string GetUserSurveyIndividualReport = "[dbo].[GetUserSurveyIndividualReport]";

        /// <summary>
        /// [API].[GetTrainerAssignmentLastStatusReport]
        /// </summary>
        public const string GetTrainerAssignmentLastStatusReport = "[API].[GetTrainerAssignmentLastStatusReport]";

        /// <summary>
        /// [API].[GetTrainerLPAssignmentStatisticsReport]
        /// </summary>
        public const string GetTrainerLPAssignmentStatisticsReport = "[API].[GetTrainerLPAssignmentStatisticsReport]";

        /// <summary>
        /// [API].[GetAvgTimeSpentOnEachDecisionTreeReport]
        /// </summary>
        public const string GetAvgTimeSpentOnEachDecisionTreeReport = "[API].[GetAvgTimeSpentOnEachDecisionTreeReport]";




        #endregion

        #region Learning Object User

        /// <summary>
        /// [API].[GetObjectBasicDetails]
        /// </summary>
        public const string GetObjectBasicDetails = "[API].[GetObjectBasicDetails]";

        /// <summary>
        /// [API].[GetParentDomainLIObjectList]
        /// </summary>
        public const string GetParentDomainLIObjectList = "[API].[GetParentDomainLIObjectList]";

        /// <summary>
        /// [API].[GetUserMostSearchedText]
        /// </summary>
        public const string GetUserMostSearchedText = "[API].[GetUserMostSearchedText]";

        /// <summary>
        /// [API].[GetUserObjectAssignmentInfo]
        /// </summary>
        public const string GetUserObjectAssignmentInfo = "[API].[GetUserObjectAssignmentInfo]";

        /// <summary>
        /// [API].[GetUserLIObjectLastActionDetails]
        /// </summary>
        public const string GetUserLIObjectLastActionDetails = "[API].[GetUserLIObjectLastActionDetails]";

        /// <summary>
        /// [API].[GetUserLIObjectParameterValue]
        /// </summary>
        public const string GetUserLIObjectParameterValue = "[API].[GetUserLIObjectParameterValue]";

        /// <summary>
        /// [API].[GetUserLIObjectParameterData]
        /// </summary>
        public const string GetUserLIObjectParameterData = "[API].[GetUserLIObjectParameterData]";

        /// <summary>
        /// [API].[CheckUserContentAvailability]
        /// </summary>
        public const string CheckUserContentAvailability = "[API].[CheckUserContentAvailability]";

        /// <summary>
        /// [API].[GetUserAssignedObjectCompetency]
        /// </summary>
        public const string GetUserAssignedObjectCompetency = "[API].[GetUserAssignedObjectCompetency]";

        /// <summary>
        /// [API].[GetRelatedModuleList]
        /// </summary>
        public const string GetRelatedModuleList = "[API].[GetRelatedModuleList]";

        /// <summary>
        /// [API].[GetRecommendedModuleList]
        /// </summary>
        public const string GetRecommendedModuleList = "[API].[GetRecommendedModuleList]";

        /// <summary>
        /// [API].[GetUserCPRecommendedObjectList]
        /// </summary>
        public const string GetUserCPRecommendedObjectList = "[API].[GetUserCPRecommendedObjectList]";

        /// <summary>
        /// [API].[TrackUserLIObjectAction]
        /// </summary>
        public const string TrackUserLIObjectAction = "[API].[TrackUserLIObjectAction]";

        /// <summary>
        /// [API].[GetBlogList]
        /// </summary>
        public const string GetBlogList = "[API].[GetBlogList]";

        /// <summary>
        /// [API].[GetBannerList]
        /// </summary>
        public const string GetBannerList = "[API].[GetBannerList]";

        /// <summary>
        /// [API].[GetSplash]
        /// </summary>
        public const string GetSplash = "[API].[GetSplash]";

        /// <summary>
        /// [API].[SetUserSplashStatus]
        /// </summary>
        public const string SetUserSplashStatus = "[API].[SetUserSplashStatus]";

        /// <summary>
        /// [API].[GetUserConsentReport]
        /// </summary>
        public const string GetUserConsentReport = "[API].[GetUserConsentReport]";

        /// <summary>
        /// [API].[SetUserActionOnConsent]
        /// </summary>
        public const string SetUserActionOnConsent = "[API].[SetUserActionOnConsent]";

        /// <summary>
        /// [API].[GetDomainConsentForUser]
        /// </summary>
        public const string GetDomainConsentForUser = "[API].[GetDomainConsentForUser]";

        /// <summary>
        /// [API].[GetUserPointAnimation]
        /// </summary>
        public const string GetUserPointAnimation = "[API].[GetUserPointAnimation]";

        /// <summary>
        /// [API].[GetUserRelationshipList]
        /// </summary>
        public const string GetUserRelationshipList = "[API].[GetUserRelationshipList]";

        /// <summary>
        /// [API].[GetUserAssignedBadgeList]
        /// </summary>
        public const string GetUserAssignedBadgeList = "[API].[GetUserAssignedBadgeList]";

        /// <summary>
        /// [API].[GetPerformanceReport]
        /// </summary>
        public const string GetPerformanceReport = "[API].[GetPerformanceReport]";
        #endregion

        #region Forum

        /// <summary>
        /// [dbo].[USP_ManageForums]
        /// </summary>
        public const string SP_ManageForums = "[dbo].[USP_ManageForums]";

        /// <summary>
        /// [dbo].[USP_ManageForumPosts]
        /// </summary>
        public const string SP_ManageForumPosts = "[dbo].[USP_ManageForumPosts]";

        /// <summary>
        /// [dbo].[USP_ManageUserInterest]
        /// </summary>
        public const string SP_ManageUserInterest = "[dbo].[USP_ManageUserInterest]";

        /// <summary>
        /// [dbo].[USP_ManageForumInvite]
        /// </summary>
        public const string SP_ForumInviteUserList = "[dbo].[USP_ManageForumInvite]";

        /// <summary>
        /// [dbo].[USP_ManageForumPostAnswers]
        /// </summary>
        public const string SP_ManageForumPostAnswers = "[dbo].[USP_ManageForumPostAnswers]";

        /// <summary>
        /// [dbo].[USP_GetPostEditHistory]
        /// </summary>
        public const string SP_GetPostEditHistory = "[dbo].[USP_GetPostEditHistory]";

        /// <summary>
        /// [API].[GetForumLists]
        /// </summary>
        public const string SP_GetForumLists = "[API].[GetForumLists]";
        #endregion

        #region Announcements

        /// <summary>
        /// [Announcements].[ManageAnnouncements]
        /// </summary>
        public const string ManageAnnouncements = "[Announcements].[ManageAnnouncements]";

        /// <summary>
        /// [dbo].[USP_AnnouncementTriggerForAudience]
        /// </summary>
        public const string AnnouncementTriggerForAudience = "[dbo].[USP_AnnouncementTriggerForAudience]";

        /// <summary>
        /// [dbo].[USP_GetUserArchievedNotifications]
        /// </summary>
        public const string GetUserArchievedNotifications = "[dbo].[USP_GetUserArchievedNotifications]";
        #endregion

        #region Chatbot

        /// <summary>
        ///  [chatbot].[knowledgebaseData]
        /// </summary>
        public const string knowledgebaseData = "[chatbot].[knowledgebaseData]";

        /// <summary>
        ///  [API].[InsertChatHistory]
        /// </summary>
        public const string InsertChatHistory = "[API].[InsertChatHistory]";

        /// <summary>
        ///  [chatbot].[ManageChatAssistatntKeyConfig]
        /// </summary>
        public const string ManageChatAssistatntKeyConfig = "[chatbot].[ManageChatAssistatntKeyConfig]";

        #endregion

        #region KMS

        #region Topic
        /// <summary>
        ///  [API].[AddModifyTopic]
        /// </summary>
        public const string AddModifyTopic = "[API].[AddModifyTopic]";

        /// <summary>
        /// [API].[GetTopicNameList]
        /// </summary>
        public const string GetTopicNameList = "[API].[GetTopicNameList]";

        /// <summary>
        /// [API].[ActiveDeactiveTopic]
        /// </summary>
        public const string ActiveDeactiveTopic = "[API].[ActiveDeactiveTopic]";

        /// <summary>
        /// [API].[GetCategory]
        /// </summary>
        public const string GetCategory = "[API].[GetCategory]";

        /// <summary>
        /// [API].[GetCategoryList]
        /// </summary>
        public const string GetCategoryList = "[API].[GetCategoryList]";

        /// <summary>
        /// [API].[ActiveDeactiveCategories]
        /// </summary>
        public const string ActiveDeactiveCategories = "[API].[ActiveDeactiveCategories]";
        /// <summary>
        /// [API].[AddModifyContentType]
        /// </summary>
        public const string AddModifyContentType = "[API].[AddModifyContentType]";
        /// <summary>
        /// [API].[Get_CourseCategory]
        /// </summary>
        public const string Get_CourseCategory = "[API].[Get_CourseCategory]";
        /// <summary>
        /// [API].[USP_CourseCategory]
        /// </summary>
        public const string USP_CourseCategory = "[API].[USP_CourseCategory]";

        #endregion
        #region Blog
        /// <summary>
        /// [API].[AddModifyBlog]
        /// </summary>
        public const string AddModifyBlog = "[API].[AddModifyBlog]";
        #endregion
        #endregion

        #region Announcments

        #region Notifications

        /// <summary>
        /// [API].[GetNotificationCountAndCategories]
        /// </summary>
        public const string GetNotificationCountAndCategories = "[API].[GetNotificationCountAndCategories]";

        /// <summary>
        /// [API].[GetUserCategoryWiseNotifications]
        /// </summary>
        public const string GetUserCategoryWiseNotifications = "[API].[GetUserCategoryWiseNotifications]";
        #endregion

        #region Documents
        /// <summary>
        /// [API].[GetDocumentListByDocumentCategory]
        /// </summary>
        public const string GetDocumentListByDocumentCategory = "[API].[GetDocumentListByDocumentCategory]";
        #endregion
        #endregion

        #region ADMIN
        #region Announcments

        #region Notification
        #endregion
        #endregion
        #endregion


        #region Trainings


        #region USER
        #region Training
        /// <summary>
        /// [API].[GetTraining]
        /// </summary>
        public const string GetTraining = "[API].[GetTraining]";

        /// <summary>
        /// [API].[AddModifyTraining]
        /// </summary>
        public const string _AddModifyTraining = "[API].[AddModifyTraining]";

        /// <summary>
        /// [API].[TMS_GetTraining]
        /// </summary>
        public const string TMS_GetTraining = "[API].[TMS_GetTraining]";

        /// <summary>
        /// [API].[GetTrainingList]
        /// </summary>
        public const string Get_TrainingList = "[API].[GetTrainingList]";

        /// <summary>
        /// [API].[ActiveDeactiveTrainings]
        /// </summary>
        public const string ActiveDeactiveTrainings = "[API].[ActiveDeactiveTrainings]";

        /// <summary>
        /// [dbo].[GetUserClassRoomTrainingIndividualReport]
        /// </summary>
        public const string GetUserClassRoomTrainingIndividualReport = "[dbo].[GetUserClassRoomTrainingIndividualReport]";
        #endregion
        #region Training Nomination
        /// <summary>
        /// [API].[UserTrainingRequest]
        /// </summary>
        public const string UserTrainingRequest = "[API].[UserTrainingRequest]";

        /// <summary>
        /// [API].[TMS_GetUpcomingTraining]
        /// </summary>
        public const string GetUpcomingTraining = "[API].[TMS_GetUpcomingTraining]";

        /// <summary>
        /// [API].[TMS_GetTrainingForHomeCalendar]
        /// </summary>
        public const string GetTrainingForHomeCalendar = "[API].[TMS_GetTrainingForHomeCalendar]";

        /// <summary>
        /// [API].[GetUserTrainingNominationList]
        /// </summary>
        public const string GetUserTrainingNominationList = "[API].[GetUserTrainingNominationList]";

        /// <summary>
        /// [API].[GetTrainingNameWithBatchList]
        /// </summary>
        public const string GetTrainingNameWithBatchList = "[API].[GetTrainingNameWithBatchList]";
        #endregion
        #endregion

        #region ADMIN
        /// <summary>
        /// [dbo].[AcceptRejectCancelTraining]
        /// </summary>
        public const string AcceptRejectCancelTraining = "[dbo].[AcceptRejectCancelTraining]";

        /// <summary>
        /// [API].[TMS_GetUserForTrainingNomination]
        /// </summary>
        public const string GetUserForTrainingNomination = "[API].[TMS_GetUserForTrainingNomination]";
        #endregion
        #endregion


        #region Prerequisites/Equivalences
        #region Admin
        /// <summary>
        /// [API].[AddModifyPrerequisiteObjectMapping]
        /// </summary>
        public const string AddModifyPrerequisiteObjectMapping = "[API].[AddModifyPrerequisiteObjectMapping]";

        /// <summary>
        /// [API].[GetModuleEquivalenceMapping]
        /// </summary>
        public const string GetModuleEquivalenceMapping = "[API].[GetModuleEquivalenceMapping]";

        /// <summary>
        /// [API].[RemoveModuleEquivalenceMapping]
        /// </summary>
        public const string RemoveModuleEquivalenceMapping = "[API].[RemoveModuleEquivalenceMapping]";

        /// <summary>
        /// [API].[GetPrerequisiteDetails]
        /// </summary>
        public const string GetPrerequisiteDetails = "[API].[GetPrerequisiteDetails]";

        /// <summary>
        /// [API].[ManagePrerequisites]
        /// </summary>
        public const string ManagePrerequisites = "[API].[ManagePrerequisites]";

        /// <summary>
        /// [API].[GetAllLIObjectList]
        /// </summary>
        public const string GetAllLIObjectList = "[API].[GetAllLIObjectList]";
        #endregion
        #endregion

        #region Course
        #region USER
        /// <summary>
        /// [API].[GetTrainingBatchNameListEquivalence]
        /// </summary>
        public const string GetTrainingBatchNameListEquivalence = "[API].[GetTrainingBatchNameListEquivalence]";
        #endregion
        #endregion
        #endregion

        #region Configuration

        #region API   
        /// <summary>
        /// [API].[AddModifyControlType]
        /// </summary>
        public const string AddModifyControlType = "[API].[AddModifyControlType]";

        /// <summary>
        /// [API].[GetControlType]
        /// </summary>
        public const string GetControlType = "[API].[GetControlType]";

        /// <summary>
        /// [API].[GetReportFilter]
        /// </summary>
        public const string GetReportFilter = "[API].[GetReportFilter]";

        /// <summary>
        /// [API].[GetQuestionBankList]
        /// </summary>
        public const string GetQuestionBankList = "[API].[GetQuestionBankList]";

        /// <summary>
        /// [API].[ManageQuestionBank]
        /// </summary>
        public const string ManageQuestionBank = "[API].[ManageQuestionBank]";

        /// <summary>
        /// [API].[AddModifyComplexity]
        /// </summary>
        public const string AddModifyComplexity = "[API].[AddModifyComplexity]";

        /// <summary>
        /// [API].[GetComplexityList]
        /// </summary>
        public const string GetComplexityList = "[API].[GetComplexityList]";

        /// <summary>
        /// [API].[ActiveDeactiveComplexity]
        /// </summary>
        public const string ActiveDeactiveComplexity = "[API].[ActiveDeactiveComplexity]";

        /// <summary>
        /// [API].[GetUserFieldLevelRights]
        /// </summary>
        public const string GetUserFieldLevelRights = "[API].[GetUserFieldLevelRights]";

        /// <summary>
        /// [API].[AddModifyBlockDetails]
        /// </summary>
        public const string AddModifyBlockDetails = "[API].[AddModifyBlockDetails]";

        /// <summary>
        /// [API].[AddModifyFiledDetails]
        /// </summary>
        public const string AddModifyFiledDetails = "[API].[AddModifyFiledDetails]";

        /// <summary>
        /// [API].[GetUserMasterDataForReports]
        /// </summary>
        public const string GetUserMasterDataForReports = "[API].[GetUserMasterDataForReports]";

        /// <summary>
        /// [API].[ActiveDeactiveTemplate]
        /// </summary>
        public const string ActiveDeactiveTemplate = "[API].[ActiveDeactiveTemplate]";

        /// <summary>
        /// [API].[GetModuleTemplate]
        /// </summary>
        public const string GetModuleTemplate = "[API].[GetModuleTemplate]";

        /// <summary>
        /// [API].[AddModifyModuleTemplate]
        /// </summary>
        public const string AddModifyModuleTemplate = "[API].[AddModifyModuleTemplate]";

        /// <summary>
        /// [API].[AddModifyObjectTemplateMapping]
        /// </summary>
        public const string AddModifyObjectTemplateMapping = "[API].[AddModifyObjectTemplateMapping]";

        /// <summary>
        /// [API].[AddModifyQuestionOptionString]
        /// </summary>
        public const string AddModifyQuestionOptionString = "[API].[AddModifyQuestionOptionString]";

        /// <summary>
        /// [API].[UploadQuestionBankEmailTrigger]
        /// </summary>
        public const string UploadQuestionBankEmailTrigger = "[API].[UploadQuestionBankEmailTrigger]";

        /// <summary>
        /// [API].[GetQuestionsList]
        /// </summary>
        public const string GetQuestionsList = "[API].[GetQuestionsList]";

        #endregion


        #endregion

        #region Management

        #region ADMIN

        /// <summary>
        /// [API].[GetLockedAssessment]
        /// </summary>
        public const string GetLockedAssessment = "[API].[GetLockedAssessment]";

        /// <summary>
        /// [API].[AssignLearningInterventionsToUsers]
        /// </summary>
        public const string AssignLearningInterventionsToUsers = "[API].[AssignLearningInterventionsToUsers]";

        /// <summary>
        /// [API].[GetLearningPaths]
        /// </summary>
        public const string GetLearningPaths = "[API].[GetLearningPaths]";

        /// <summary>
        /// [API].[GetLearningPathList]
        /// </summary>
        public const string GetLearningPathList = "[API].[GetLearningPathList]";

        /// <summary>
        /// [API].[ManageLearningPath]
        /// </summary>
        public const string ManageLearningPath = "[API].[ManageLearningPath]";

        /// <summary>
        /// [API].[GetUserWithMasterList]
        /// </summary>
        public const string GetUserWithMasterList = "[API].[GetUserWithMasterList]";
        #endregion
        #endregion


        #region Training && Batch 

        #region ADMIN    

        #region Rating  

        /// <summary>
        /// [API].[AddModifyRating]
        /// </summary>
        public const string AddModifyRating = "[API].[AddModifyRating]";

        /// <summary>
        /// [API].[AddModifyRatingOption]
        /// </summary>
        public const string AddModifyRatingOption = "[API].[AddModifyRatingOption]";
        #endregion

        #region Learning Path Configuration

        /// <summary>
        /// [API].[AddModifyGamifiedTemplate]
        /// </summary>
        public const string AddModifyGamifiedTemplate = "[API].[AddModifyGamifiedTemplate]";

        /// <summary>
        /// [API].[GetAllModuleObjectList]
        /// </summary>
        public const string GetAllModuleObjectList = "[API].[GetAllModuleObjectList]";

        /// <summary>
        /// [API].[GetLearningPathConditionList]
        /// </summary>
        public const string GetLearningPathConditionList = "[API].[GetLearningPathConditionList]";

        /// <summary>
        /// [API].[GetLearningPathWithVersionList]
        /// </summary>
        public const string GetLearningPathWithVersionList = "[API].[GetLearningPathWithVersionList]";

        /// <summary>
        /// [API].[AddModifyReportFilters]
        /// </summary>
        public const string AddModifyReportFilters = "[API].[AddModifyReportFilters]";

        /// <summary>
        /// [API].[GetLearningPathStepList]
        /// </summary>
        public const string GetLearningPathStepList = "[API].[GetLearningPathStepList]";

        /// <summary>
        /// [API].[GetMasterDataList]
        /// </summary>
        public const string GetMasterDataList = "[API].[GetMasterDataList]";
        #endregion

        #region Events

        /// <summary>
        /// [API].[AddModifyEventDetails]
        /// </summary>
        public const string AddModifyEventDetails = "[API].[AddModifyEventDetails]";

        /// <summary>
        /// [API].[GetEventList]
        /// </summary>
        public const string GetEventList = "[API].[GetEventList]";

        /// <summary>
        /// [API].[AddModifyModeratorDetails]
        /// </summary>
        public const string AddModifyModeratorDetails = "[API].[AddModifyModeratorDetails]";

        /// <summary>
        /// [API].[ManageEvent]
        /// </summary>
        public const string ManageEvent = "[API].[ManageEvent]";
        #endregion

        #region User Import Configuration

        /// <summary>
        /// [dbo].[Get_UserDetails_Configuration_ScheduledTime]
        /// </summary>
        public const string Get_UserDetails_Configuration_ScheduledTime = "[dbo].[Get_UserDetails_Configuration_ScheduledTime]";

        /// <summary>
        /// Usp_GetUploadTypeMaster
        /// </summary>
        public const string GetUploadTypeMaster = "Usp_GetUploadTypeMaster";

        /// <summary>
        /// Usp_GetRegExNames
        /// </summary>
        public const string GetRegExNames = "Usp_GetRegExNames";

        /// <summary>
        /// Usp_GetSystemColumns
        /// </summary>
        public const string GetSystemColumns = "Usp_GetSystemColumns";

        /// <summary>
        /// [API].[GetDateFormatList]
        /// </summary>
        public const string GetDateFormatList = "[API].[GetDateFormatList]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Import_ConnectionType]
        /// </summary>
        public const string Get_UserDetails_Import_ConnectionType = "[dbo].[Get_UserDetails_Import_ConnectionType]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Configuration_List]
        /// </summary>
        public const string Get_UserDetails_Configuration_List = "[dbo].[Get_UserDetails_Configuration_List]";

        /// <summary>
        /// Usp_GetExemptedUsers
        /// </summary>
        public const string GetExemptedUsers = "Usp_GetExemptedUsers";

        /// <summary>
        /// [dbo].[Manage_UserDetails_Configuration_ExemptedUsers]
        /// </summary>
        public const string Manage_UserDetails_Configuration_ExemptedUsers = "[dbo].[Manage_UserDetails_Configuration_ExemptedUsers]";

        /// <summary>
        /// [dbo].[Delete_UserDetails_Configuration_ExemptedUsers]
        /// </summary>
        public const string Delete_UserDetails_Configuration_ExemptedUsers = "[dbo].[Delete_UserDetails_Configuration_ExemptedUsers]";

        /// <summary>
        /// [API].[Gen_UserMasterList]
        /// </summary>
        public const string Gen_UserMasterList = "[API].[Gen_UserMasterList]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Configuration_BasicDetails]
        /// </summary>
        public const string Get_UserDetails_Configuration_BasicDetails = "[dbo].[Get_UserDetails_Configuration_BasicDetails]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Import_ConnectionData]
        /// </summary>
        public const string Get_UserDetails_Import_ConnectionData = "[dbo].[Get_UserDetails_Import_ConnectionData]";

        /// <summary>
        /// [dbo].[Delete_UserDetails_Import_ConfigurationDetails]
        /// </summary>
        public const string Delete_UserDetails_Import_ConfigurationDetails = "[dbo].[Delete_UserDetails_Import_ConfigurationDetails]";

        /// <summary>
        /// [dbo].[GetConnectionType]
        /// </summary>
        public const string GetConnectionType = "[dbo].[GetConnectionType]";

        /// <summary>
        /// [dbo].[Get_DataSourceAndConnectionTypeMapping]
        /// </summary>
        public const string Get_DataSourceAndConnectionTypeMapping = "[dbo].[Get_DataSourceAndConnectionTypeMapping]";

        /// <summary>
        /// [dbo].[Manage_DataSourceAndConnectiontypeMapping]
        /// </summary>
        public const string Manage_DataSourceAndConnectiontypeMapping = "[dbo].[Manage_DataSourceAndConnectiontypeMapping]";

        /// <summary>
        /// [dbo].[Delete_DatasourceAndConnectionTypeMapping]
        /// </summary>
        public const string Delete_DatasourceAndConnectionTypeMapping = "[dbo].[Delete_DatasourceAndConnectionTypeMapping]";

        /// <summary>
        /// [dbo].[Manage_ConnetionTypeManager]
        /// </summary>
        public const string Manage_ConnetionTypeManager = "[dbo].[Manage_ConnetionTypeManager]";

        /// <summary>
        /// [dbo].[Manage_DataSource]
        /// </summary>
        public const string Manage_DataSource = "[dbo].[Manage_DataSource]";

        /// <summary>
        /// [API].[GetCompetencyAndType]
        /// </summary>
        public const string GetCompetencyAndType = "[API].[GetCompetencyAndType]";
        #endregion

        #region Banner, Consent and Splash

        /// <summary>
        /// [API].[Banner_SelectLanguges]
        /// </summary>
        public const string GetBanner_List = "[API].[Banner_SelectLanguges]";

        /// <summary>
        /// [API].[ManageBanner]
        /// </summary>
        public const string ManageBanner = "[API].[ManageBanner]";

        /// <summary>
        /// [API].[Banner_AddModify]
        /// </summary>
        public const string Banner_AddModify = "[API].[Banner_AddModify]";

        /// <summary>
        /// [API].[AddModifyConsent]
        /// </summary>
        public const string AddModifyConsent = "[API].[AddModifyConsent]";

        /// <summary>
        /// [API].[AddModifyConsentVersion]
        /// </summary>
        public const string AddModifyConsentVersion = "[API].[AddModifyConsentVersion]";

        /// <summary>
        /// [API].[GetConsentDetails]
        /// </summary>
        public const string GetConsentDetails = "[API].[GetConsentDetails]";

        /// <summary>
        /// [API].[AddModifySplash]
        /// </summary>
        public const string AddModifySplash = "[API].[AddModifySplash]";

        /// <summary>
        /// [API].[GetSplashDetails]
        /// </summary>
        public const string GetSplashDetails = "[API].[GetSplashDetails]";

        /// <summary>
        /// [API].[ActiveDeactiveSplash]
        /// </summary>
        public const string ActiveDeactiveSplash = "[API].[ActiveDeactiveSplash]";

        /// <summary>
        /// [API].[GetSplashList]
        /// </summary>
        public const string GetSplashList = "[API].[GetSplashList]";
        #endregion

        #region User Import

        /// <summary>
        /// [dbo].[Manage_Gen_UserImportConfiguration]
        /// </summary>
        public const string Manage_Gen_UserImportConfiguration = "[dbo].[Manage_Gen_UserImportConfiguration]";

        /// <summary>
        /// [dbo].[Manage_UserDetails_Import_ConnectionData]
        /// </summary>
        public const string Manage_UserDetails_Import_ConnectionData = "[dbo].[Manage_UserDetails_Import_ConnectionData]";

        /// <summary>
        /// [dbo].[Manage_UserDetails_Configuration_BasicDetails]
        /// </summary>
        public const string Manage_UserDetails_Configuration_BasicDetails = "[dbo].[Manage_UserDetails_Configuration_BasicDetails]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Configuration_FieldMapping]
        /// </summary>
        public const string Get_UserDetails_Configuration_FieldMapping = "[dbo].[Get_UserDetails_Configuration_FieldMapping]";

        /// <summary>
        /// [dbo].[Manage_UserDetails_Configuration_FieldMapping]
        /// </summary>
        public const string Manage_UserDetails_Configuration_FieldMapping = "[dbo].[Manage_UserDetails_Configuration_FieldMapping]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Configuration_AdditionalFieldMapping]
        /// </summary>
        public const string Get_UserDetails_Configuration_AdditionalFieldMapping = "[dbo].[Get_UserDetails_Configuration_AdditionalFieldMapping]";

        /// <summary>
        /// [dbo].[Get_UserDetails_Configuration_Field_Dependency_Configuration]
        /// </summary>
        public const string Get_UserDetails_Configuration_Field_Dependency_Configuration = "[dbo].[Get_UserDetails_Configuration_Field_Dependency_Configuration]";

        /// <summary>
        /// [dbo].[Manage_UserDetails_Field_Dependency_Configuration]
        /// </summary>
        public const string Manage_UserDetails_Field_Dependency_Configuration = "[dbo].[Manage_UserDetails_Field_Dependency_Configuration]";

        /// <summary>
        /// [API].[GetUserImportDetailedReport]
        /// </summary>
        public const string GetUserImportDetailedReport = "[API].[GetUserImportDetailedReport]";

        /// <summary>
        /// [API].[GetUserImportSummaryReport]
        /// </summary>
        public const string GetUserImportSummaryReport = "[API].[GetUserImportSummaryReport]";
        #endregion

        #region Authority and Audience

        /// <summary>
        /// [API].[AddModifyAuthority]
        /// </summary>
        public const string AddModifyAuthority = "[API].[AddModifyAuthority]";

        /// <summary>
        /// [API].[AddModifyAuthorityMasterAccess]
        /// </summary>
        public const string AddModifyAuthorityMasterAccess = "[API].[AddModifyAuthorityMasterAccess]";

        /// <summary>
        /// [API].[SetUserAndAdminAccessLevel]
        /// </summary>
        public const string SetUserAndAdminAccessLevel = "[API].[SetUserAndAdminAccessLevel]";

        /// <summary>
        /// [API].[GetAuthorityList]
        /// </summary>
        public const string GetAuthorityList = "[API].[GetAuthorityList]";

        /// <summary>
        /// [API].[AudienceMaster]
        /// </summary>
        public const string AudienceMaster = "[API].[AudienceMaster]";

        /// <summary>
        /// [API].[Get_Target_Audience]
        /// </summary>
        public const string Get_Target_Audience = "[API].[Get_Target_Audience]";

        /// <summary>
        /// [API].[USP_Create_UserAudience_Mapping_Inc_View]
        /// </summary>
        public const string Get_Target_Audience_Inc = "[API].[USP_Create_UserAudience_Mapping_Inc_View]";

        /// <summary>
        /// [API].[USP_Create_UserAudience_Mapping_Exc_View]
        /// </summary>
        public const string Get_Target_Audience_Exc = "[API].[USP_Create_UserAudience_Mapping_Exc_View]";

        /// <summary>
        /// [API].[TargetAudience]
        /// </summary>
        public const string TargetAudience = "[API].[TargetAudience]";

        /// <summary>
        /// [API].[GEN_AddAudienceRules]
        /// </summary>
        public const string GETRULESLIST = "[API].[GEN_AddAudienceRules]";

        /// <summary>
        /// [API].[SP_GetFilterForAudienceRuleAssignment]
        /// </summary>
        public const string SP_GetFilterForAudienceRuleAssignment = "[API].[SP_GetFilterForAudienceRuleAssignment]";

        /// <summary>
        /// [API].[USP_TargetAudienceAssignments]
        /// </summary>
        public const string GETRULESLISTDATA = "[API].[USP_TargetAudienceAssignments]";

        /// <summary>
        /// [API].[GetAudienceRulesData]
        /// </summary>
        public const string GETAUDIENCERULESDATA = "[API].[GetAudienceRulesData]";

        /// <summary>
        /// [dbo].[SP_InsertData_AssignmentModule_Objects]
        /// </summary>
        public const string SP_InsertData_AssignmentModule_Objects = "[dbo].[SP_InsertData_AssignmentModule_Objects]";

        /// <summary>
        /// [API].[USP_TargetAudienceAssignments]
        /// </summary>
        public const string TARGETAUDIENCEASSIGNMENTS = "[API].[USP_TargetAudienceAssignments]";

        /// <summary>
        /// [API].[GetAudienceRulesConditionData]
        /// </summary>
        public const string GETAUDIENCERULESCONDITIONDATA = "[API].[GetAudienceRulesConditionData]";

        /// <summary>
        /// [API].[GetUserDataConfigurationIdentifier]
        /// </summary>
        public const string GetUserDataConfigurationIdentifier = "[API].[GetUserDataConfigurationIdentifier]";

        /// <summary>
        /// [API].[GetFieldConfiguration]
        /// </summary>
        public const string GetFieldConfiguration = "[API].[GetFieldConfiguration]";

        /// <summary>
        /// RunAssignmentTriggers
        /// </summary>
        public const string RunAssignmentTriggers = "RunAssignmentTriggers";
        #endregion

        #region Documents

        /// <summary>
        /// [API].[GetDocumentsList]
        /// </summary>
        public const string GetDocumentsList = "[API].[GetDocumentsList]";

        /// <summary>
        /// [API].[AddModifyDocument]
        /// </summary>
        public const string AddModifyDocument = "[API].[AddModifyDocument]";

        /// <summary>
        /// [API].[ActiveDeActiveDocuments]
        /// </summary>
        public const string ActiveDeActiveDocuments = "[API].[ActiveDeActiveDocuments]";

        /// <summary>
        /// [API].[AddModifyDocumentVersionLog]
        /// </summary>
        public const string AddModifyDocumentVersionLog = "[API].[AddModifyDocumentVersionLog]";
        #endregion

        #region Batch and Venue

        /// <summary>
        /// [dbo].[GetClassRoomTrainingBatchList]
        /// </summary>
        public const string GetClassRoomTrainingBatchList_V2 = "[dbo].[GetClassRoomTrainingBatchList]";

        /// <summary>
        /// [dbo].[GetVenue]
        /// </summary>
        public const string GetSetVenue = "[dbo].[GetVenue]";

        /// <summary>
        /// [API].[AddModifyTrainingBatchName]
        /// </summary>
        public const string AddModifyTrainingBatchName = "[API].[AddModifyTrainingBatchName]";

        /// <summary>
        /// [API].[GetFutureVirtualTrainingList]
        /// </summary>
        public const string GetFutureVirtualTrainingList = "[API].[GetFutureVirtualTrainingList]";

        /// <summary>
        /// [API].[GetTrainerList]
        /// </summary>
        public const string GetTrainerList = "[API].[GetTrainerList]";

        /// <summary>
        /// [API].[GetTrainerComparativeReport]
        /// </summary>
        public const string GetTrainerComparativeReport = "[API].[GetTrainerComparativeReport]";

        /// <summary>
        /// [API].[AddModifyReportRequest]
        /// </summary>
        public const string AddModifyReportRequest = "[API].[AddModifyReportRequest]";

        /// <summary>
        /// [API].[GetReportList]
        /// </summary>
        public const string GetReportList = "[API].[GetReportList]";

        /// <summary>
        /// [dbo].[GetVenueDetails]
        /// </summary>
        public const string GetVenueDetailList = "[dbo].[GetVenueDetails]";

        /// <summary>
        /// [API].[ActiveDeactiveVenue]
        /// </summary>
        public const string ActiveDeactiveVenue = "[API].[ActiveDeactiveVenue]";

        /// <summary>
        /// [API].[GetAssignedBatchList]
        /// </summary>
        public const string GetAssignedBatchList = "[API].[GetAssignedBatchList]";

        /// <summary>
        /// [API].[GetDocumentDetails]
        /// </summary>
        public const string GetDocumentDetails = "[API].[GetDocumentDetails]";
        #endregion

        #region Learning Intervention Group

        /// <summary>
        /// [API].[ManageLearningInterventionGroup]
        /// </summary>
        public const string ManageLearningInterventionGroup = "[API].[ManageLearningInterventionGroup]";

        /// <summary>
        /// [API].[AddModifyLearningInterventionGroup]
        /// </summary>
        public const string AddModifyLearningInterventionGroup = "[API].[AddModifyLearningInterventionGroup]";

        /// <summary>
        /// [API].[GetLearningInterventionGroupList]
        /// </summary>
        public const string GetLearningInterventionGroupList = "[API].[GetLearningInterventionGroupList]";

        /// <summary>
        /// [API].[AssignDeassignLearningIntervention]
        /// </summary>
        public const string AssignDeassignLearningIntervention = "[API].[AssignDeassignLearningIntervention]";

        /// <summary>
        /// [API].[GetLearningInterventionGroupObjectList]
        /// </summary>
        public const string GetLearningInterventionGroupObjectList = "[API].[GetLearningInterventionGroupObjectList]";

        /// <summary>
        /// [API].[ManageTrainerLearningAssignments]
        /// </summary>
        public const string ManageTrainerLearningAssignments = "[API].[ManageTrainerLearningAssignments]";

        /// <summary>
        /// [API].[AssignLearningBatchToTrainer]
        /// </summary>
        public const string AssignLearningBatchToTrainer = "[API].[AssignLearningBatchToTrainer]";

        /// <summary>
        /// [API].[GetLearningBatchAssignments]
        /// </summary>
        public const string GetLearningBatchAssignments = "[API].[GetLearningBatchAssignments]";

        /// <summary>
        /// [API].[AddModifyTrainerBatchPlan]
        /// </summary>
        public const string AddModifyTrainerBatchPlan = "[API].[AddModifyTrainerBatchPlan]";

        /// <summary>
        /// [API].[GetAssignedTrainerLearningBatchList]
        /// </summary>
        public const string GetAssignedTrainerLearningBatchList = "[API].[GetAssignedTrainerLearningBatchList]";
        #endregion

        #region Lock and Unlock

        /// <summary>
        /// [API].[GetUserAssignedCourseList]
        /// </summary>
        public const string GetUserAssignedCourseList = "[API].[GetUserAssignedCourseList]";

        /// <summary>
        /// [API].[GetUserAssignedAssessmentList]
        /// </summary>
        public const string GetUserAssignedAssessmentList = "[API].[GetUserAssignedAssessmentList]";

        /// <summary>
        /// [API].[UnlockUserAssessment]
        /// </summary>
        public const string UnlockUserAssessment = "[API].[UnlockUserAssessment]";

        /// <summary>
        /// [API].[GetObjectMappingCounts]
        /// </summary>
        public const string GetObjectMappingCounts = "[API].[GetObjectMappingCounts]";

        /// <summary>
        /// [API].[GetUsersListForLockUnlock]
        /// </summary>
        public const string GetUsersListForLockUnlock = "[API].[GetUsersListForLockUnlock]";

        /// <summary>
        /// [API].[GetLockedCourseList]
        /// </summary>
        public const string GetLockedCourseList = "[API].[GetLockedCourseList]";

        /// <summary>
        /// [API].[GetUserAssignedLearningPathList]
        /// </summary>
        public const string GetUserAssignedLearningPathList = "[API].[GetUserAssignedLearningPathList]";

        /// <summary>
        /// [API].[GetAudienceRuleAssignedObjectList]
        /// </summary>
        public const string GetAudienceRuleAssignedObjectList = "[API].[GetAudienceRuleAssignedObjectList]";

        /// <summary>
        /// [API].[GetUserAssignedLibraryList]
        /// </summary>
        public const string GetUserAssignedLibraryList = "[API].[GetUserAssignedLibraryList]";

        /// <summary>
        /// [API].[UnlockUserCourse]
        /// </summary>
        public const string UnlockUserCourse = "[API].[UnlockUserCourse]";
        #endregion

        #region Feedback  
        /// <summary>
        /// [API].[GetFeedbackFormType]
        /// </summary>
        public const string GetFeedbackFormType = "[API].[GetFeedbackFormType]";

        /// <summary>
        /// [API].[GetFeedbackCategory]
        /// </summary>
        public const string GetFeedbackCategory = "[API].[GetFeedbackCategory]";

        /// <summary>
        /// [API].[AddModifyFeedbackCategory]
        /// </summary>
        public const string AddModifyFeedbackCategory = "[API].[AddModifyFeedbackCategory]";

        /// <summary>
        /// [API].[GetFeedbackQuestionList]
        /// </summary>
        public const string GetFeedbackQuestionList = "[API].[GetFeedbackQuestionList]";

        /// <summary>
        /// [API].[AddModifyFeedbackQuestion]
        /// </summary>
        public const string AddModifyFeedbackQuestion = "[API].[AddModifyFeedbackQuestion]";

        /// <summary>
        /// [API].[ManageFeedbackForm]
        /// </summary>
        public const string ManageFeedbackForm = "[API].[ManageFeedbackForm]";

        /// <summary>
        /// [API].[ManageFeedbackType]
        /// </summary>
        public const string ManageFeedbackType = "[API].[ManageFeedbackType]";

        /// <summary>
        /// [API].[ManageFeedbackCategory]
        /// </summary>
        public const string ManageFeedbackCategory = "[API].[ManageFeedbackCategory]";

        /// <summary>
        /// [API].[ManageFeedbackQuestion]
        /// </summary>
        public const string ManageFeedbackQuestion = "[API].[ManageFeedbackQuestion]";

        /// <summary>
        /// [API].[GetSetFeedback]
        /// </summary>
        public const string GetSetFeedback = "[API].[GetSetFeedback]";

        /// <summary>
        /// [API].[GetFeedbackFormList]
        /// </summary>
        public const string GetFeedbackFormList = "[API].[GetFeedbackFormList]";


        /// <summary>
        /// [API].[GetObjectListForFeedBack]
        /// </summary>
        public const string GetObjectListForFeedBack = "[API].[GetObjectListForFeedBack]";


        /// <summary>
        /// [API].[ManageFeedBackRating]
        /// </summary>
        public const string ManageFeedBackRating = "[API].[ManageFeedBackRating]";
        #endregion

        #region Communities
        /// <summary>
        /// [API].[GetFAQTopic]
        /// </summary>
        public const string GetFAQTopic = "[API].[GetFAQTopic]";

        /// <summary>
        /// [API].[ActiveDeactiveFAQTopic]
        /// </summary>
        public const string ActiveDeactiveFAQTopic = "[API].[ActiveDeactiveFAQTopic]";

        /// <summary>
        /// [API].[AddModifyFAQ]
        /// </summary>
        public const string AddModifyFAQ = "[API].[AddModifyFAQ]";

        /// <summary>
        /// [API].[ActiveDeActiveFAQs]
        /// </summary>
        public const string ActiveDeActiveFAQs = "[API].[ActiveDeActiveFAQs]";

        /// <summary>
        /// [API].[GetFAQsList]
        /// </summary>
        public const string GetFAQsList = "[API].[GetFAQsList]";

        /// <summary>
        /// [API].[DeleteSupportManager]
        /// </summary>
        public const string DeleteSupportManager = "[API].[DeleteSupportManager]";

        /// <summary>
        /// [API].[GetSupportManagerList]
        /// </summary>
        public const string GetSupportManagerList = "[API].[GetSupportManagerList]";

        /// <summary>
        /// [API].[AddSupportManagerDetails]
        /// </summary>
        public const string AddSupportManagerDetails = "[API].[AddSupportManagerDetails]";
        #endregion

        #region Game
        /// <summary>
        /// [API].[GetSetBadgeCategory]
        /// </summary>
        public const string GetSetBadgeCategory = "[API].[GetSetBadgeCategory]";

        /// <summary>
        /// [API].[GetSetBadgeType]
        /// </summary>
        public const string GetSetBadgeType = "[API].[GetSetBadgeType]";

        /// <summary>
        /// [API].[GetSetBadge]
        /// </summary>
        public const string GetSetBadge = "[API].[GetSetBadge]";

        /// <summary>
        ///[API].[ManageBadgeCategory]
        /// </summary>
        public const string ManageBadgeCategory = "[API].[ManageBadgeCategory]";

        /// <summary>
        ///[API].[ManageBadgeType]
        /// </summary>
        public const string ManageBadgeType = "[API].[ManageBadgeType]";

        /// <summary>
        ///[API].[ManageBadge]
        /// </summary>
        public const string ManageBadge = "[API].[ManageBadge]";

        /// <summary>
        /// [API].[AddModifyRankConfiguration]
        /// </summary>
        public const string AddModifyRankConfiguration = "[API].[AddModifyRankConfiguration]";
        #endregion

        #region Configuration

        #region Domain
        /// <summary>
        /// [API].[AddModifySFTPConfiguration]
        /// </summary>
        public const string AddModifySFTPConfiguration = "[API].[AddModifySFTPConfiguration]";

        /// <summary>
        /// [API].[AddModifySFTPFileConfiguration]
        /// </summary>
        public const string AddModifySFTPFileConfiguration = "[API].[AddModifySFTPFileConfiguration]";

        /// <summary>
        /// [API].[ManageSFTPConfiguration]
        /// </summary>
        public const string ManageSFTPConfiguration = "[API].[ManageSFTPConfiguration]";

        /// <summary>
        /// [API].[GetSFTPConfigurationList]
        /// </summary>
        public const string GetSFTPConfigurationList = "[API].[GetSFTPConfigurationList]";

        /// <summary>
        /// [API].[AddModifyDomainAPISecretKey]
        /// </summary>
        public const string AddModifyDomainAPISecretKey = "[API].[AddModifyDomainAPISecretKey]";

        /// <summary>
        /// [API].[AddModifyDomainCleanUpActivity]
        /// </summary>
        public const string AddModifyDomainCleanUpActivity = "[API].[AddModifyDomainCleanUpActivity]";

        /// <summary>
        /// [API].[GetDomainCleanUpActivity]
        /// </summary>
        public const string GetDomainCleanUpActivity = "[API].[GetDomainCleanUpActivity]";

        /// <summary>
        /// [API].[ManageDomain]
        /// </summary>
        public const string ManageDomain = "[API].[ManageDomain]";

        /// <summary>
        /// [API].[AddModifyDomainCategory]
        /// </summary>
        public const string AddModifyDomainCategory = "[API].[AddModifyDomainCategory]";

        /// <summary>
        /// [API].[GetDomainCategory]
        /// </summary>
        public const string GetDomainCategory = "[API].[GetDomainCategory]";

        /// <summary>
        /// [API].[AddModifyDomain]
        /// </summary>
        public const string AddModifyDomain = "[API].[AddModifyDomain]";

        /// <summary>
        /// [API].[GetAllDomainList]
        /// </summary>
        public const string GetAllDomainList = "[API].[GetAllDomainList]";

        /// <summary>
        /// [API].[AddDomainFirstUser]
        /// </summary>
        public const string AddDomainFirstUser = "[API].[AddDomainFirstUser]";

        /// <summary>
        /// [API].[GetUserMenuStructure]
        /// </summary>
        public const string GetUserMenuStructure = "[API].[GetUserMenuStructure]";

        /// <summary>
        /// [API].[AddModifyUserMaster]
        /// </summary>
        public const string AddModifyUserMaster = "[API].[AddModifyUserMaster]";

        /// <summary>
        /// [API].[GetUserMasterList]
        /// </summary>
        public const string GetUser_MasterList = "[API].[GetUserMasterList]";

        #endregion

        #region Analytics

        /// <summary>
        /// [API].[AddModifyDomainAnalyticsWidget]
        /// </summary>
        public const string AddModifyDomainAnalyticsWidget = "[API].[AddModifyDomainAnalyticsWidget]";

        /// <summary>
        /// [API].[SurveyEmployeeOnboardingReport]
        /// </summary>
        public const string SurveyEmployeeOnboardingReport = "[API].[SurveyEmployeeOnboardingReport]";

        /// <summary>
        /// [API].[SurveyQuestionWiseReport]
        /// </summary>
        public const string SurveyQuestionWiseReport = "[API].[SurveyQuestionWiseReport]";

        /// <summary>
        /// [API].[AddModifyUserAnalyticsWidget]
        /// </summary>
        public const string AddModifyUserAnalyticsWidget = "[API].[AddModifyUserAnalyticsWidget]";
        #endregion

        #region Language
        /// <summary>
        /// [API].[GetLanguage]
        /// </summary>
        public const string GetSetLanguage = "[API].[GetLanguage]";
        #endregion

        #region OJT

        /// <summary>
        /// [API].[GetObjectReviewReminderList]
        /// </summary>
        public const string GetObjectReviewReminderList = "[API].[GetObjectReviewReminderList]";

        /// <summary>
        /// [API].[ManageObjectReviewReminder]
        /// </summary>
        public const string ManageObjectReviewReminder = "[API].[ManageObjectReviewReminder]";

        /// <summary>
        /// [API].[AddModifyLearningInfo]
        /// </summary>
        public const string AddModifyLearningInfo = "[API].[AddModifyLearningInfo]";
        #endregion

        #region Survey
        /// <summary>
        /// [API].[USP_SurveyDetailSummeryReport]
        /// </summary>
        public const string SP_SurveyDetailSummeryReport = "[API].[USP_SurveyDetailSummeryReport]";
        #endregion

        #region Domain Settings
        /// <summary>
        /// [API].[GetDomainSettingsUsingSwitchName]
        /// </summary>
        public const string GetDomainSettingsUsingSwitchName = "API.[GetDomainSettingsUsingSwitchName]";
        #endregion

        #endregion

        #endregion

        #region Reports

        #region LMS

      
        #region LMS

        /// <summary>
        /// [API].[GetLearningPathReferenceReport]
        /// </summary>
        public const string GetLearningPathReferenceReport = "[API].[GetLearningPathReferenceReport]";

        /// <summary>
        /// [dbo].[UserLearningPathIndividualReport]
        /// </summary>
        public const string UserLearningPathIndividualReport = "[dbo].[UserLearningPathIndividualReport]";

        /// <summary>
        /// [dbo].[UserLearningPathSummaryReport]
        /// </summary>
        public const string UserLearningPathSummaryReport = "[dbo].[UserLearningPathSummaryReport]";

        /// <summary>
        /// [dbo].[UserLearningPathProbationaryReport]
        /// </summary>
        public const string UserLearningPathProbationaryReport = "[dbo].[UserLearningPathProbationaryReport]";

        /// <summary>
        /// [dbo].[UserLearningPathOrgReport]
        /// </summary>
        public const string UserLearningPathOrgReport = "[dbo].[UserLearningPathOrgReport]";

        /// <summary>
        /// [API].[LearningPathListForDownloadFeedbackReport]
        /// </summary>
        public const string LearningPathListForDownloadFeedbackReport = "[API].[LearningPathListForDownloadFeedbackReport]";

        /// <summary>
        /// [dbo].[UserLearningPathComprehensiveReport]
        /// </summary>
        public const string UserLearningPathComprehensiveReport = "[dbo].[UserLearningPathComprehensiveReport]";

        /// <summary>
        /// [dbo].[UserLearningPathDetailReport]
        /// </summary>
        public const string UserLearningPathDetailReport = "[dbo].[UserLearningPathDetailReport]";
        #endregion

        #region Splash
        /// <summary>
        /// [API].[SplashIndividualReport]
        /// </summary>
        public const string SplashIndividualReport = "[API].[SplashIndividualReport]";
        
        /// <summary>
        /// [API].[SplashOrgReport]
        /// </summary>
        public const string SplashOrgReport = "[API].[SplashOrgReport]";

        /// <summary>
        /// [API].[SplashIndividualSummaryReport]
        /// </summary>
        public const string SplashIndividualSummaryReport = "[API].[SplashIndividualSummaryReport]";

        /// <summary>
        /// [API].[SplashSummaryReport]
        /// </summary>
        public const string SplashSummaryReport = "[API].[SplashSummaryReport]";
        #endregion

        #region Coupon Code
        /// <summary>
        /// [API].[GetCouponCodeSummaryReport]
        /// </summary>
        public const string GetCouponCodeSummaryReport = "[API].[GetCouponCodeSummaryReport]";

        /// <summary>
        /// [API].[GetUserCouponCodeReportCounts]
        /// </summary>
        public const string GetUserCouponCodeReportCounts = "[API].[GetUserCouponCodeReportCounts]";
        #endregion

        #region Attribute
        /// <summary>
        /// [API].[USP_Report_AttributeLearningObjectMapping]
        /// </summary>
        public const string Report_AttributeLearningObjectMapping = "[API].[USP_Report_AttributeLearningObjectMapping]";

        /// <summary>
        /// [API].[USP_Report_UserAttributeMapping]
        /// </summary>
        public const string Report_UserAttributeMapping = "[API].[USP_Report_UserAttributeMapping]";

        /// <summary>
        /// [API].[USP_Report_UserRecommededLPs]
        /// </summary>
        public const string Report_UserRecommededLPs = "[API].[USP_Report_UserRecommededLPs]";
        #endregion
        /// <summary>
        /// [API].[GetUserLoginHistoryReports]
        /// </summary>
        public const string GetUserLoginHistoryReports = "[API].[GetUserLoginHistoryReports]";

        /// <summary>
        /// [API].[GetUserLoginHistoryReportCounts]
        /// </summary>
        public const string GetUserLoginHistoryReportCounts = "[API].[GetUserLoginHistoryReportCounts]";

        /// <summary>
        /// [API].[GetOJTIndividualReport]
        /// </summary>
        public const string GetOJTIndividualReport = "[API].[GetOJTIndividualReport]";

        /// <summary>
        /// [API].[GetUserDataDumpReport]
        /// </summary>
        public const string UserDataDumpReport = "[API].[GetUserDataDumpReport]";

        /// <summary>
        /// [API].[GetAudienceObjectReport]
        /// </summary>
        public const string GetAudienceObjectReport = "[API].[GetAudienceObjectReport]";
        #endregion

        #region System
        /// <summary>
        /// [API].[GetUserSystemLogReport]
        /// </summary>
        public const string GetUserSystemLogReport = "[API].[GetUserSystemLogReport]";
        /// <summary>
        /// [API].[GetUserSystemLogReportCount]
        /// </summary>
        public const string GetUserSystemLogReportCount = "[API].[GetUserSystemLogReportCount]";
        #endregion

        #region TMS

        /// <summary>
        /// [API].[GetAdvanceTrainingRequestReport]
        /// </summary>
        public const string GetAdvanceTrainingRequestReport = "[API].[GetAdvanceTrainingRequestReport]";

        /// <summary>
        /// [API].[GetUserTrainingNameReport]
        /// </summary>
        public const string GetUserTrainingNameReport = "[API].[GetUserTrainingNameReport]";

        /// <summary>
        /// [API].[InquiryDetailedReport]
        /// </summary>
        public const string InquiryDetailedReport = "[API].[InquiryDetailedReport]";

        /// <summary>
        /// [API].[InquiryDetailedReportCount]
        /// </summary>
        public const string InquiryDetailedReportCount = "[API].[InquiryDetailedReportCount]";

        /// <summary>
        /// [API].[ClassRoomTrainingIndividualReport]
        /// </summary>
        public const string ClassRoomTrainingIndividualReport = "[API].[ClassRoomTrainingIndividualReport]";

        /// <summary>
        /// [API].[GetUserTrainingQRCodeReport]
        /// </summary>
        public const string GetUserTrainingQRCodeReport = "[API].[GetUserTrainingQRCodeReport]";

        /// <summary>
        /// [API].[GetUserTrainingAcceptanceReport]
        /// </summary>
        public const string GetUserTrainingAcceptanceReport = "[API].[GetUserTrainingAcceptanceReport]";

        /// <summary>
        /// [API].[GetTrainingHealthCheckReport]
        /// </summary>
        public const string GetTrainingHealthCheckReport = "[API].[GetTrainingHealthCheckReport]";

        /// <summary>
        /// [API].[ClassRoomTrainingListForDownloadFeedbackReport]
        /// </summary>
        public const string ClassRoomTrainingListForDownloadFeedbackReport = "[API].[ClassRoomTrainingListForDownloadFeedbackReport]";

        /// <summary>
        /// [API].[GetTrainerSessionWiseReport]
        /// </summary>
        public const string GetTrainerSessionWiseReport = "[API].[GetTrainerSessionWiseReport]";
        #endregion

        #region Activity
        /// <summary>
        /// [API].[GetUserActivitiesReport]
        /// </summary>
        public const string GetUserActivitiesReport = "[API].[GetUserActivitiesReport]";
        #endregion

        #region Communication
        /// <summary>
        /// [API].[CommunicationLogReport]
        /// </summary>
        public const string CommunicationLogRpt = "[API].[CommunicationLogReport]";

        /// <summary>
        /// [dbo].[USP_GetUserAudienceAndAudienceRules]
        /// </summary>
        public const string GetUserAudienceAndAudienceRules = "[dbo].[USP_GetUserAudienceAndAudienceRules]";

        #endregion
        #endregion

        #region E-Learning

        /// <summary>
        /// [API].[GetOJTFormsList]
        /// </summary>
        public const string GetOJTFormsList = "[API].[GetOJTFormsList]";

        #region Course
        /// <summary>
        /// [API].[UserCourseIndividualReport]
        /// </summary>
        public const string UserCourseIndividualReport = "[API].[UserCourseIndividualReport]";

        /// <summary>
        /// [API].[CourseOrganizationReport]
        /// </summary>
        public const string CourseOrganizationReport = "[API].[CourseOrganizationReport]";

        /// <summary>
        /// [API].[UserCourseMandatoryReport]
        /// </summary>
        public const string UserCourseMandatoryReport = "[API].[UserCourseMandatoryReport]";

        /// <summary>
        /// [API].[UserGameIndividualReport]
        /// </summary>
        public const string UserGameIndividualReport = "[API].[UserGameIndividualReport]";

        /// <summary>
        /// [API].[UserCourseLinkedAssessmentReport]
        /// </summary>
        public const string UserCourseLinkedAssessmentReport = "[API].[UserCourseLinkedAssessmentReport]";

        /// <summary>
        /// [API].[CourseListForDownloadFeedbackReport]
        /// </summary>
        public const string CourseListForDownloadFeedbackReport = "[API].[CourseListForDownloadFeedbackReport]";

        /// <summary>
        /// [API].[CourseTimeSpentHistoryReport]
        /// </summary>
        public const string CourseTimeSpentHistoryReport = "[API].[CourseTimeSpentHistoryReport]";

        /// <summary>
        /// [API].[UserCourseInteractionReport]
        /// </summary>
        public const string UserCourseInteractionReport = "[API].[UserCourseInteractionReport]";

        /// <summary>
        /// [API].[CourseAskToExpertDetailsReport]
        /// </summary>
        public const string CourseAskToExpertDetailsReport = "[API].[CourseAskToExpertDetailsReport]";

        /// <summary>
        /// [API].[GetUserScormLogDataReport]
        /// </summary>
        public const string GetUserScormLogDataReport = "[API].[GetUserScormLogDataReport]";
        #endregion

        #region Assessment

        /// <summary>
        /// [API].[UserAssessmentIndividualReport]
        /// </summary>
        public const string UserAssessmentIndividualReport = "[API].[UserAssessmentIndividualReport]";

        /// <summary>
        /// [API].[UserAssessmentQuestionAttemptReport]
        /// </summary>
        public const string UserAssessmentQuestionAttemptReport = "[API].[UserAssessmentQuestionAttemptReport]";

        /// <summary>
        /// [API].[AssessmentOrganizationReport]
        /// </summary>
        public const string AssessmentOrganizationReport = "[API].[AssessmentOrganizationReport]";

        /// <summary>
        /// [API].[AssessmentListForDownloadFeedbackReport]
        /// </summary>
        public const string AssessmentListForDownloadFeedbackReport = "[API].[AssessmentListForDownloadFeedbackReport]";
        #endregion

        #region Library
        /// <summary>
        /// [API].[UserLibraryIndividualReport]
        /// </summary>
        public const string UserLibraryIndividualReport = "[API].[UserLibraryIndividualReport]";

        /// <summary>
        /// [API].[LibraryOrganizationReport]
        /// </summary>
        public const string LibraryOrganizationReport = "[API].[LibraryOrganizationReport]";
        #endregion

        #region Information
        /// <summary>
        /// [API].[UserInfoIndividualReport]
        /// </summary>
        public const string UserInfoIndividualReport = "[API].[UserInfoIndividualReport]";

        /// <summary>
        /// [API].[InfoOrganizationReport]
        /// </summary>
        public const string InfoOrganizationReport = "[API].[InfoOrganizationReport]";
        #endregion

        /// <summary>
        /// [API].[GetUserLibraryReportCounts]
        /// </summary>
        public const string GetUserLibraryReportCounts = "[API].[GetUserLibraryReportCounts]";
        #endregion

        #region KMS
        /// <summary>
        /// [API].[USP_GetPostsReport]
        /// </summary>
        public const string SP_GetPostsReport = "[API].[USP_GetPostsReport]";
        /// <summary>
        /// [API].[USP_GetAnswersRepliesReport]
        /// </summary>
        public const string SP_GetAnswersRepliesReport = "[API].[USP_GetAnswersRepliesReport]";
        #endregion


        #region Support Manager

        /// <summary>
        /// [API].[GetUserSupportTicketsReport]
        /// </summary>
        public const string GetUserSupportTicketsReport = "[API].[GetUserSupportTicketsReport]";

        /// <summary>
        /// [API].[Enquiry_Contactus_Report]
        /// </summary>
        public const string Enquiry_Contactus_Report = "[API].[Enquiry_Contactus_Report]";

        /// <summary>
        /// [API].[UserRegistrationIndividualReport]
        /// </summary>
        public const string UserRegistrationIndividualReport = "[API].[UserRegistrationIndividualReport]";
        #endregion

        #region UserAssignment
        /// <summary>
        /// [API].[UserAssignmentIndividualReport]
        /// </summary>
        public const string UserAssignmentIndividualReport = "[API].[UserAssignmentIndividualReport]";
        #endregion

        #region UserConsent

        /// <summary>
        /// [API].[GetUserConsentReportCounts]
        /// </summary>
        public const string GetUserConsentReportCounts = "[API].[GetUserConsentReportCounts]";
        #endregion

        #region Learning Hours
        /// <summary>
        /// [API].[GetUserLearningHours]
        /// </summary>
        public const string GetUserLearningHours   = "[API].[GetUserLearningHours]";

        /// <summary>
        /// [API].[GetUserTargetCompletionHours]
        /// </summary>
        public const string GetUserTargetCompletionHours  = "[API].[GetUserTargetCompletionHours]";

        /// <summary>
        /// [API].[ArchiveCommunicationLogReport]
        /// </summary>
        public const string ArchiveCommunicationLogReport = "[API].[ArchiveCommunicationLogReport]";
        #endregion
        #region OJT FORM

        /// <summary>
        /// [API].[GetReviewReminderReport]
        /// </summary>
        public const string GetReviewReminderReport  = "[API].[GetReviewReminderReport]";

        /// <summary>
        /// [API].[GetObjectwithNoReminderReport]
        /// </summary>
        public const string GetObjectwithNoReminderReport = "[API].[GetObjectwithNoReminderReport]";

        /// <summary>
        /// [API].[GetDepartmentReviewReminderReport]
        /// </summary>
        public const string GetDepartmentReviewReminderReport = "[API].[GetDepartmentReviewReminderReport]";

        /// <summary>
        /// [API].[GetInactiveUserReviewReminderReport]
        /// </summary>
        public const string GetInactiveUserReviewReminderReport = "[API].[GetInactiveUserReviewReminderReport]";

        /// <summary>
        /// [API].[USP_AuthoringIndividualReport]
        /// </summary>
        public const string SP_AuthoringIndividualReport = "[API].[USP_AuthoringIndividualReport]";

        /// <summary>
        /// [API].[USP_GetAuthoringOrganizationalReport]
        /// </summary>
        public const string SP_AuthoringOrganizationalReport = "[API].[USP_GetAuthoringOrganizationalReport]";
        #endregion

        #region TDX

        /// <summary>
        /// PDF download report
        /// </summary>
        public const string AnthemPDFDownloadReport = "[dbo].[AnthemPDFDownloadReport]";

        /// <summary>
        /// PDF download report counts
        /// </summary>
        public const string AnthemPDFDownloadReportCounts = "[dbo].[AnthemPDFDownloadReportCounts]";
        #endregion

        #region Domain
        /// <summary>
        /// [API].[GetDomainPendingReportQueue]
        /// </summary>
        public const string GetDomainPendingReportQueue = "[API].[GetDomainPendingReportQueue]";
        #endregion

        #region ADMIN
        /// <summary>
        /// [API].[GetPendingUserQueue]
        /// </summary>
        public const string GetPendingUserQueue = "[API].[GetPendingUserQueue]";
        #endregion

        #region OJT AUDIENCE

        /// <summary>
        /// [API].[GetOJTAudienceReport]
        /// </summary>
        public const string GetOJTAudienceReport = "[API].[GetOJTAudienceReport]";

        /// <summary>
        /// [API].[GetUserOJTHoursReport]
        /// </summary>
        public const string GetUserOJTHoursReport = "[API].[GetUserOJTHoursReport]";
        #endregion

        #region 
        /// <summary>
        /// [dbo].[AnnouncementsUserTrackReport]
        /// </summary>
        public const string AnnouncementsUserTrackReport = "[dbo].[AnnouncementsUserTrackReport]";

        /// <summary>
        /// [dbo].[AnnouncementsUserTrackReportCounts]
        /// </summary>
        public const string AnnouncementsUserTrackReportCounts = "[dbo].[AnnouncementsUserTrackReportCounts]";
        #endregion

        #region 
        /// <summary>
        /// [dbo].[CourseSuggestionsReport]
        /// </summary>
        public const string CourseSuggestionsReport = "[dbo].[CourseSuggestionsReport]";
        #endregion

        #region DT

        #region User
        /// <summary>
        /// [API].[GetUserDecisionTreeTimeSpentReport]
        /// </summary>
        public const string GetUserDecisionTreeTimeSpentReport = "[API].[GetUserDecisionTreeTimeSpentReport]";

        /// <summary>
        /// [API].[GetUserDecisionTreeCommentReport]
        /// </summary>
        public const string GetUserDecisionTreeCommentReport = "[API].[GetUserDecisionTreeCommentReport]";

        /// <summary>
        /// [API].[GetUserDecisionTreeResolutionReport]
        /// </summary>
        public const string GetUserDecisionTreeResolutionReport = "[API].[GetUserDecisionTreeResolutionReport]";

        /// <summary>
        /// [API].[GetUserDecisionTreeActionReport]
        /// </summary>
        public const string GetUserDecisionTreeActionReport = "[API].[GetUserDecisionTreeActionReport]";

        /// <summary>
        /// [API].[GetDecisionTreeCreationReport]
        /// </summary>
        public const string GetDecisionTreeCreationReport = "[API].[GetDecisionTreeCreationReport]";
        #endregion
        #endregion

        #region Activity

        /// <summary>
        /// [dbo].[UserIDDeactivationReport]
        /// </summary>
        public const string GetUserIDDeactivationReport = "[dbo].[UserIDDeactivationReport]";
        #endregion

        #region OBJECT RATING

        /// <summary>
        /// [API].[GetUserRatingReport]
        /// </summary>
        public const string GetUserRatingReport = "[API].[GetUserRatingReport]";

        /// <summary>
        /// [API].[GetObjectFeedbackReport]
        /// </summary>
        public const string GetObjectFeedbackReport = "[API].[GetObjectFeedbackReport]";
        #endregion

        #region LI CONTENT STATUS REPORT
        /// <summary>
        /// [API].[GetTrainerLearningAssignmentReports]
        /// </summary>
        public const string GetTrainerLearningAssignmentReports = "[API].[GetTrainerLearningAssignmentReports]";

        /// <summary>
        /// [API].[GetLOBAssignmentStatisticsReport]
        /// </summary>
        public const string GetLOBAssignmentStatisticsReport = "[API].[GetLOBAssignmentStatisticsReport]";

        /// <summary>
        ///[API].[GetLearningMilestoneStatisticsReport]
        /// </summary>
        public const string GetLearningMilestoneStatisticsReport = "[API].[GetLearningMilestoneStatisticsReport]";

        /// <summary>
        /// [API].[GetUserVRecruitJourneyReport]
        /// </summary>
        public const string GetUserVRecruitJourneyReport = "[API].[GetUserVRecruitJourneyReport]";

        /// <summary>
        /// [API].[GetTrainerBatchSeatTimeReport]
        /// </summary>
        public const string GetTrainerBatchSeatTimeReport = "[API].[GetTrainerBatchSeatTimeReport]";

        /// <summary>
        /// [API].[GetLearningAssignmentTimeSpentReport]
        /// </summary>
        public const string GetLearningAssignmentTimeSpentReport = "[API].[GetLearningAssignmentTimeSpentReport]";

        /// <summary>
        /// [API].[GetCenterAssignmentStatisticsReport]
        /// </summary>
        public const string GetCenterAssignmentStatisticsReport = "[API].[GetCenterAssignmentStatisticsReport]";

        /// <summary>
        /// [API].[GetTrainerAssignmentStatisticsReport]
        /// </summary>
        public const string GetTrainerAssignmentStatisticsReport = "[API].[GetTrainerAssignmentStatisticsReport]";

        /// <summary>
        /// [API].[GetTrainerLearningAssignmentStepReport]
        /// </summary>
        public const string GetTrainerLearningAssignmentStepReport = "[API].[GetTrainerLearningAssignmentStepReport]";

        /// <summary>
        /// [API].[GetTrainerLearningAssignmentRAGReport]
        /// </summary>
        public const string GetTrainerLearningAssignmentRAGReport = "[API].[GetTrainerLearningAssignmentRAGReport]";

        #endregion

        #region Learning Jounery 

        #region LEARNINING TRAINER STATUS REPORT
        /// <summary>
        /// [API].[GetLearningTrainerStatusReport]
        /// </summary>
        public const string GetLearningTrainerStatusReport = "[API].[GetLearningTrainerStatusReport]";
        #endregion

        #region USER Learning Intervention Report
        /// <summary>
        /// [API].[GetUserLearningInterventionReports]
        /// </summary>
        public const string GetUserLearningInterventionReports = "[API].[GetUserLearningInterventionReports]";
        #endregion

        #endregion

        #region Communication 

        /// <summary>
        /// [API].[GetCommunicationLogReport]
        /// </summary>
        public const string GetCommunicationLogReport = "[API].[GetCommunicationLogReport]";

        /// <summary>
        /// [API].[GetUserCommunicationReport]
        /// </summary>
        public const string GetUserCommunicationReport = "[API].[GetUserCommunicationReport]";
        #endregion

        #region AI talk
        /// <summary>
        /// [API].[GetChatHistoryReport]
        /// </summary>
        public const string GetChatHistoryReport = "[API].[GetChatHistoryReport]";

        /// <summary>
        /// [API].[GetUserChatEmotionReport]
        /// </summary>
        public const string GetUserChatEmotionReport = "[API].[GetUserChatEmotionReport]";

        /// <summary>
        /// [API].[GetUserChatConversationCountReport]
        /// </summary>
        public const string GetUserChatConversationCountReport = "[API].[GetUserChatConversationCountReport]";
        #endregion

        #region Coins

        /// <summary>
        /// [API].[GetUserCoinsReport]
        /// </summary>
        public const string GetUserCoinsReport = "[API].[GetUserCoinsReport]";

        /// <summary>
        /// [API].[GetUserCoinsStatusReport]
        /// </summary>
        public const string GetUserCoinsStatusReport = "[API].[GetUserCoinsStatusReport]";

        /// <summary>
        /// [API].[TemplateWiseUserCountReport]
        /// </summary>
        public const string TemplateWiseUserCountReport = "[API].[TemplateWiseUserCountReport]";


        #endregion

        #region MailGun

        /// <summary>
        /// [DBO].[MailGunSummaryReport]
        /// </summary>
        public const string GetMailGunSummaryReport = "[DBO].[MailGunSummaryReport]";

        /// <summary>
        /// [dbo].[MailGunIndividualReport]
        /// </summary>
        public const string GetMailGunIndividualReport = "[dbo].[MailGunIndividualReport]";

        #endregion

        #region Search

        /// <summary>
        /// [DBO].[SearchDetailsMaster]
        /// </summary>
        public const string SearchDetailsMaster = "[DBO].[SearchDetailsMaster]";

        /// <summary>
        /// [API].[MailGunDetailReport]
        /// </summary>
        public const string GetApiMailGunDetail = "[API].[MailGunDetailReport]";

        /// <summary>
        /// [DBO].[MailGunDetailReport]
        /// </summary>
        public const string GetDboMailGunDetail = "[DBO].[MailGunDetailReport]";

        /// <summary>
        /// [API].[GET_DOMAIN_NAME]
        /// </summary>
        public const string GetDboMailGunGetDomainName = "[API].[GET_DOMAIN_NAME]";

        /// <summary>
        /// [DBO].[MailGunDetailSummaryReport]
        /// </summary>
        public const string GetDboMailGunDetailSummary = "[DBO].[MailGunDetailSummaryReport]";

        #endregion

        #region Scheduler
        /// <summary>
        /// [Scheduler].[SchedulerLogReport]
        /// </summary>
        public const string SchedulerLogReport = "[Scheduler].[SchedulerLogReport]";

        #endregion
        #region User Masking Report
        /// <summary>
        /// [Communication].[GetUserUnsubscribeReport]
        /// </summary>
        public const string GetUserUnsubscribeReport = "[Communication].[GetUserUnsubscribeReport]";
        #endregion


        #region Exception Log Report

        /// <summary>
        /// [API].[GetExceptionLogReport]
        /// </summary>
        public const string GetExceptionLogReport = "[API].[GetExceptionLogReport]";
        #endregion

        #region Payment Report

        /// <summary>
        /// [API].[GetElearnTransactionReport]
        /// </summary>
        public const string GetElearnTransactionReport = "[API].[GetElearnTransactionReport]";

        /// <summary>
        /// [API].[GetLearningPathTransactionReport]
        /// </summary>
        public const string GetLearningPathTransactionReport = "[API].[GetLearningPathTransactionReport]";

        /// <summary>
        /// [API].[GetUserElearnTransactionReport]
        /// </summary>
        public const string GetUserElearnTransactionReport = "[API].[GetUserElearnTransactionReport]";

        /// <summary>
        /// [API].[GetUserLearningPathTransactionReport]
        /// </summary>
        public const string GetUserLearningPathTransactionReport = "[API].[GetUserLearningPathTransactionReport]";
        #endregion


        #region DomainFile
        /// <summary>
        /// [API].[GetDomainFileUploadLogReport]
        /// </summary>
        public const string GetDomainFileUploadLogReport = "[API].[GetDomainFileUploadLogReport]";

        /// <summary>
        /// [dbo].[MediaConversionQueueReport]
        /// </summary>
        public const string MediaConversionQueueReport = "[dbo].[MediaConversionQueueReport]";
        #endregion
        #region OJT BATCH REPORT

        /// <summary>
        /// [API].[GetTrainingBatchWithSessionDetails]
        /// </summary>
        public const string GetTrainingBatchWithSessionDetails = "[API].[GetTrainingBatchWithSessionDetails]";
        #endregion

        #region ADMIN
        /// <summary>
        /// [API].[GetDomainPendingAssignmentQueue]
        /// </summary>
        public const string GetDomainPendingAssignmentQueue = "[API].[GetDomainPendingAssignmentQueue]";
        #endregion

        #region 

        /// <summary>
        /// [API].[GetUserObjectCertificateList]
        /// </summary>
        public const string GetUserObjectCertificateList = "[API].[GetUserObjectCertificateList]";
        #endregion
        #region Points
        /// <summary>
        /// [API].[GetUserPointsReport]
        /// </summary>
        public const string GetUserPointsReport = "[API].[GetUserPointsReport]";

        /// <summary>
        /// [API].[AddModifyPoints]
        /// </summary>
        public const string AddModifyPoints = "[API].[AddModifyPoints]";

        /// <summary>
        /// [API].[ManagePoints]
        /// </summary>
        public const string ManagePoints = "[API].[ManagePoints]";

        /// <summary>
        /// [API].[GetPointList]
        /// </summary>
        public const string GetPointList = "[API].[GetPointList]";
        #endregion

        #region Coins
        /// <summary>
        /// [API].[AddModifyCoins]
        /// </summary>
        public const string AddModifyCoins = "[API].[AddModifyCoins]";

        /// <summary>
        /// [API].[ManageCoins]
        /// </summary>
        public const string ManageCoins = "[API].[ManageCoins]";

        /// <summary>
        /// [API].[GetCoinList]
        /// </summary>
        public const string GetCoinList = "[API].[GetCoinList]";

        /// <summary>
        /// [API].[RedeemUserCoins]
        /// </summary>
        public const string RedeemUserCoins = "[API].[RedeemUserCoins]";

        /// <summary>
        /// [API].[GetRewardMasterList]
        /// </summary>
        public const string GetRewardMasterList = "[API].[GetRewardMasterList]";
        #endregion

        #region Marketing Budget 

        /// <summary>
        /// [API].[Get_BudgetDetails]
        /// </summary>
        public const string Get_BudgetDetails = "[API].[Get_BudgetDetails]";

        /// <summary>
        /// [API].[USP_AddModifyOverAllBudget]
        /// </summary>
        public const string USP_AddModifyOverAllBudget = "[API].[USP_AddModifyOverAllBudget]";

        /// <summary>
        /// [API].[USP_GetYearlyBudgetDetail]
        /// </summary>
        public const string USP_GetYearlyBudgetDetail = "[API].[USP_GetYearlyBudgetDetail]";

        /// <summary>
        /// [API].[USP_AddModifyYearlyBudget]
        /// </summary>
        public const string USP_AddModifyYearlyBudget = "[API].[USP_AddModifyYearlyBudget]";
        #endregion

        #region Competency Master
        /// <summary>
        /// [API].[GetMenuStructureList]
        /// </summary>
        public const string GetMenuStructureList = "[API].[GetMenuStructureList]";

        /// <summary>
        /// [API].[AddModifyMasterType]
        /// </summary>
        public const string AddModifyMasterType = "[API].[AddModifyMasterType]";

        /// <summary>
        /// [API].[GetMasterType]
        /// </summary>
        public const string GetMasterType = "[API].[GetMasterType]";

        /// <summary>
        /// [API].[ManageMasterType]
        /// </summary>
        public const string ManageMasterType = "[API].[ManageMasterType]";

        /// <summary>
        /// SP_GetUserMasterForCompetencyMapping
        /// </summary>
        public const string GetUserMasterForCompetencyMapping = "SP_GetUserMasterForCompetencyMapping";

        /// <summary>
        /// SP_InsertCompetencyMaster
        /// </summary>
        public const string SP_InsertCompetencyMaster = "SP_InsertCompetencyMaster";
        #endregion

        #region Gen_Proficiency

        /// <summary>
        /// [API].[AddModifyProficiency]
        /// </summary>
        public const string AddModifyProficiency = "[API].[AddModifyProficiency]";

        /// <summary>
        /// [API].[GetProficiencyDetails]
        /// </summary>
        public const string GetProficiencyDetails = "[API].[GetProficiencyDetails]";

        #endregion

        #region Gen_Competency

        /// <summary>
        /// [API].[AddModifyCompetencyType]
        /// </summary>
        public const string AddModifyCompetencyType = "[API].[AddModifyCompetencyType]";

        /// <summary>
        /// [API].[GetCompetencyDetails]
        /// </summary>
        public const string GetCompetencyDetails = "[API].[GetCompetencyDetails]";


        /// <summary>
        /// [API].[GetCompetencyTypeDetails]
        /// </summary>
        public const string GetCompetencyTypeDetails = "[API].[GetCompetencyTypeDetails]";

        /// <summary>
        /// [API].[AddModifyCompetency]
        /// </summary>
        public const string AddModifyCompetency = "[API].[AddModifyCompetency]";


        /// <summary>
        /// [API].[ManageProficiency]
        /// </summary>
        public const string ManageProficiency = "[API].[ManageProficiency]";

        /// <summary>
        /// USP_GEN_PROFICIENCY_CRUD
        /// </summary>
        public const string USP_GEN_PROFICIENCY_CRUD = "USP_GEN_PROFICIENCY_CRUD";


        /// <summary>
        /// Insert operation flag
        /// </summary>
        public const string Insert = "I";

        /// <summary>
        /// Update operation flag
        /// </summary>
        public const string Update = "U";

        /// <summary>
        /// Fetch operation flag
        /// </summary>
        public const string Fetch = "F";

        /// <summary>
        /// Delete operation flag
        /// </summary>
        public const string Delete = "D";

        /// <summary>
        /// Select operation flag
        /// </summary>
        public const string Select = "S";


        /// <summary>
        /// USP_GEN_COMPETENCY_CRUD
        /// </summary>
        public const string USP_GEN_COMPETENCY_CRUD = "USP_GEN_COMPETENCY_CRUD";

        /// <summary>
        /// SP_CompetencyProficiencyMapping
        /// </summary>
        public const string CompetencyProficiencyMapping = "SP_CompetencyProficiencyMapping";

        /// <summary>
        /// [API].[ManageCompetency]
        /// </summary>
        public const string ManageCompetency = "[API].[ManageCompetency]";


        #endregion

        #region Company Manager

        /// <summary>
        /// [API].[GetCompanyMasterDataForReports]
        /// </summary>
        public const string GetCompanyMasterDataForReports = "[API].[GetCompanyMasterDataForReports]";


        /// <summary>
        /// [API].[GetCompanyFieldConfiguration]
        /// </summary>
        public const string GetCompanyFieldConfiguration = "[API].[GetCompanyFieldConfiguration]";

        #endregion

        #region GEN_NEWS

        /// <summary>
        /// [API].[GEN_AddNews]
        /// </summary>
        public const string GEN_AddNews = "[API].[GEN_AddNews]";

        /// <summary>
        /// [API].[ActiveDeactiveNewsAnnouncement]
        /// </summary>
        public const string ActiveDeactiveNewsAnnouncement = "[API].[ActiveDeactiveNewsAnnouncement]";

        /// <summary>
        /// [API].[GEN_GetNewsDetailsById]
        /// </summary>
        public const string GEN_GetNewsDetailsById = "[API].[GEN_GetNewsDetailsById]";

        /// <summary>
        /// [API].[NewsAndAnnouncementSearchByPara]
        /// </summary>
        public const string NewsAndAnnouncementSearchByPara = "[API].[NewsAndAnnouncementSearchByPara]";

        /// <summary>
        /// SP_Gen_Assessment_Year
        /// </summary>
        public const string SP_Gen_Assessment_Year = "SP_Gen_Assessment_Year";
        #endregion

        #region Domain Master
        /// <summary>
        /// [API].[GetParentMenuHierarchyList]
        /// </summary>
        public const string GetParentMenuHierarchyList = "[API].[GetParentMenuHierarchyList]";
        /// <summary>
        /// [API].[AddModifyDomainPanelConfiguration]
        /// </summary>
        public const string AddModifyDomainPanelConfiguration = "[API].[AddModifyDomainPanelConfiguration]";
        #endregion

        #region Master Categories


        /// <summary>
        /// [API].[AddModifyMasterCategories]
        /// </summary>
        public const string AddModifyMasterCategories = "[API].[AddModifyMasterCategories]";
        /// <summary>
        /// [API].[GetMasterCategories]
        /// </summary>
        public const string GetMasterCategories = "[API].[GetMasterCategories]";
        /// <summary>
        /// [API].[ManageMasterCategories]
        /// </summary>
        public const string ManageMasterCategories = "[API].[ManageMasterCategories]";


        #endregion

        #region Field Identifier


        /// <summary>
        /// [API].[AddModifyFieldIdentifier]
        /// </summary>
        public const string AddModifyFieldIdentifier = "[API].[AddModifyFieldIdentifier]";
        /// <summary>
        /// [API].[GetFieldIdentifier]
        /// </summary>
        public const string GetFieldIdentifier = "[API].[GetFieldIdentifier]";
        /// <summary>
        /// [API].[ManageFieldIdentifier]
        /// </summary>
        public const string ManageFieldIdentifier = "[API].[ManageFieldIdentifier]";


        #endregion

        #region Company Master

        /// <summary>
        /// [API].[AddModifyCompanyMaster]
        /// </summary>
        public const string AddModifyCompanyMaster = "[API].[AddModifyCompanyMaster]";

        /// <summary>
        /// [API].[GetCompanyMasterList]
        /// </summary>
        public const string GetCompanyMasterList = "[API].[GetCompanyMasterList]";

        /// <summary>
        /// [API].[AddModifyCompanyFields]
        /// </summary>
        public const string AddModifyCompanyFields = "[API].[AddModifyCompanyFields]";

        /// <summary>
        /// [API].[GetCompanyFieldList]
        /// </summary>
        public const string GetCompanyFieldList = "[API].[GetCompanyFieldList]";

        /// <summary>
        /// [API].[ManageCompanyFields]
        /// </summary>
        public const string ManageCompanyFields = "[API].[ManageCompanyFields]";

        /// <summary>
        /// [API].[AddModifyCompanyMasterData]
        /// </summary>
        public const string AddModifyCompanyMasterData = "[API].[AddModifyCompanyMasterData]";

        /// <summary>
        /// [API].[GetCompanyMasterDataList]
        /// </summary>
        public const string GetCompanyMasterDataList = "[API].[GetCompanyMasterDataList]";

        /// <summary>
        /// [API].[GetCompanyFieldValue]
        /// </summary>
        public const string GetCompanyFieldValue = "[API].[GetCompanyFieldValue]";

        #endregion

        #region Domain package

        /// <summary>
        /// [API].[AddModifyDomainPackage]
        /// </summary>
        public const string AddModifyDomainPackage = "[API].[AddModifyDomainPackage]";

        /// <summary>
        /// [API].[GetDomainPackageList]
        /// </summary>
        public const string GetDomainPackageList = "[API].[GetDomainPackageList]";
        #endregion

        #region Coupon code

        /// <summary>
        /// [API].[AddModifyCouponCode]
        /// </summary>
        public const string AddModifyCouponCode = "[API].[AddModifyCouponCode]";

        /// <summary>
        /// [API].[AddModifyCouponBrandingMapping]
        /// </summary>
        public const string AddModifyCouponBrandingMapping = "[API].[AddModifyCouponBrandingMapping]";

        /// <summary>
        /// [API].[AddModifyCouponObjectMapping]
        /// </summary>
        public const string AddModifyCouponObjectMapping = "[API].[AddModifyCouponObjectMapping]";

        /// <summary>
        /// [API].[GetCouponCodeList]
        /// </summary>
        public const string GetCouponCodeList = "[API].[GetCouponCodeList]";

        /// <summary>
        /// [API].[GetCouponCodeList_v2]
        /// </summary>
        public const string GetCouponCodeList_v2 = "[API].[GetCouponCodeList_v2]";

        /// <summary>
        /// [API].[ManageCouponCode]
        /// </summary>
        public const string ManageCouponCode = "[API].[ManageCouponCode]";

        #endregion

        #region Workflow

        /// <summary>
        /// [DBO].[WorkflowTypeList]
        /// </summary>
        public const string WorkflowTypeList = "[DBO].[WorkflowTypeList]";

        /// <summary>
        /// [DBO].[GetRoles]
        /// </summary>
        public const string EHKGetRoles = "[DBO].[GetRoles]";

        /// <summary>
        /// [dbo].[WorkflowUserSettingList]
        /// </summary>
        public const string WorkflowUserSettingList = "[dbo].[WorkflowUserSettingList]";

        /// <summary>
        /// [dbo].[ManageRole]
        /// </summary>
        public const string ManageRole = "[dbo].[ManageRole]";

        /// <summary>
        /// [dbo].[AddModifyWorkflowUserSetting]
        /// </summary>
        public const string AddModifyWorkflowUserSetting = "[dbo].[AddModifyWorkflowUserSetting]";

        /// <summary>
        /// [DBO].[WorkflowList]
        /// </summary>
        public const string WorkflowList = "[DBO].[WorkflowList]";

        /// <summary>
        /// [DBO].[WorkflowMappingList]
        /// </summary>
        public const string WorkflowMappingList = "[DBO].[WorkflowMappingList]";


        #endregion

        #region Attribute Master
        /// <summary>
        /// [Attribute].[ManageAttributeCategory]
        /// </summary>
        public const string ManageAttributeCategory = "[Attribute].[ManageAttributeCategory]";

        /// <summary>
        /// [Attribute].[ManageAttributeMaster]
        /// </summary>
        public const string ManageAttributeMaster = "[Attribute].[ManageAttributeMaster]";

        /// <summary>
        /// [Attribute].[ManageAttributeData]
        /// </summary>
        public const string ManageAttributeData = "[Attribute].[ManageAttributeData]";
        #endregion

        #region ADD PAYMENTTYPE
        /// <summary>
        /// [Cost].[AddModifyPriceType]
        /// </summary>
        public const string AddModifyPriceType = "[Cost].[AddModifyPriceType]";
        #endregion


        #region Payment Gateway

        /// <summary>
        /// [dbo].[USP_GetGatewayDetails]
        /// </summary>
        public const string USP_GetGatewayDetails = "[dbo].[USP_GetGatewayDetails]";

        /// <summary>
        /// [dbo].[USP_GetAvailableGatewaySequence]
        /// </summary>
        public const string USP_GetAvailableGatewaySequence = "[dbo].[USP_GetAvailableGatewaySequence]";

        /// <summary>
        /// [dbo].[USP_ActivateDeactivateGateway]
        /// </summary>
        public const string USP_ActivateDeactivateGateway = "[dbo].[USP_ActivateDeactivateGateway]";

        /// <summary>
        /// [dbo].[CreateNewWorkflowGroup]
        /// </summary>
        public const string CreateNewWorkflowGroup = "[dbo].[CreateNewWorkflowGroup]";

        /// <summary>
        /// [dbo].[ManageWorkflowUsersetting]
        /// </summary>
        public const string ManageWorkflowUsersetting = "[dbo].[ManageWorkflowUsersetting]";

        /// <summary>
        /// [dbo].[GetWorkflowGroups]
        /// </summary>
        public const string GetWorkflowGroups = "[dbo].[GetWorkflowGroups]";

        /// <summary>
        /// [Cost].[PriceTypeList]
        /// </summary>
        public const string PriceTypeList = "[Cost].[PriceTypeList]";

        /// <summary>
        /// [Cost].[ManagePriceType]
        /// </summary>
        public const string ManagePriceType = "[Cost].[ManagePriceType]";

        /// <summary>
        /// [Cost].[ProductOrServiceList]
        /// </summary>
        public const string ProductOrServiceList = "[Cost].[ProductOrServiceList]";

        /// <summary>
        /// [Cost].[ManageProductOrService]
        /// </summary>
        public const string ManageProductOrService = "[Cost].[ManageProductOrService]";

        /// <summary>
        /// [Cost].[SKUList]
        /// </summary>
        public const string SKUList = "[Cost].[SKUList]";

        /// <summary>
        /// [Cost].[ManageSKU]
        /// </summary>
        public const string ManageSKU = "[Cost].[ManageSKU]";

        /// <summary>
        /// [dbo].[GetCalculationParameters]
        /// </summary>
        public const string GetCalculationParameters = "[dbo].[GetCalculationParameters]";

        /// <summary>
        /// [dbo].[ManageCalculationParameterData]
        /// </summary>
        public const string ManageCalculationParameterData = "[dbo].[ManageCalculationParameterData]";

        /// <summary>
        /// [dbo].[ManageCalculationParameter]
        /// </summary>
        public const string ManageCalculationParameter = "[dbo].[ManageCalculationParameter]";

        /// <summary>
        /// [Cost].[USP_Manage_LI_SKU_Mapping]
        /// </summary>
        public const string Manage_LI_SKU_Mapping = "[Cost].[USP_Manage_LI_SKU_Mapping]";
        #endregion

        #region Recommendation

        /// <summary>
        /// [API].[AddModifyDataCategory]
        /// </summary>
        public const string AddModifyDataCategory = "[API].[AddModifyDataCategory]";

        /// <summary>
        /// [API].[GetDataCategoryList]
        /// </summary>
        public const string GetDataCategoryList = "[API].[GetDataCategoryList]";

        /// <summary>
        /// [API].[AddModifyRecommendationRule]
        /// </summary>
        public const string AddModifyRecommendationRule = "[API].[AddModifyRecommendationRule]";

        /// <summary>
        /// [API].[GetRecommendationRuleList]
        /// </summary>
        public const string GetRecommendationRuleList = "[API].[GetRecommendationRuleList]";

        /// <summary>
        /// [API].[AddModifyDataCategoryRuleMapping]
        /// </summary>
        public const string AddModifyDataCategoryRuleMapping = "[API].[AddModifyDataCategoryRuleMapping]";

        /// <summary>
        /// [API].[GetDataCategoryRuleMappingList]
        /// </summary>
        public const string GetDataCategoryRuleMappingList = "[API].[GetDataCategoryRuleMappingList]";

        /// <summary>
        /// [API].[AddModifyUserRuleMapping]
        /// </summary>
        public const string AddModifyUserRuleMapping = "[API].[AddModifyUserRuleMapping]";

        /// <summary>
        /// [API].[GetUserRuleMappingList]
        /// </summary>
        public const string GetUserRuleMappingList = "[API].[GetUserRuleMappingList]";

        /// <summary>
        /// [dbo].[ActivateDeactivateDataCategory]
        /// </summary>
        public const string ActivateDeactivateDataCategory = "[dbo].[ActivateDeactivateDataCategory]";

        /// <summary>
        /// [dbo].[ActivateDeactivateRecommendationRule]
        /// </summary>
        public const string ActivateDeactivateRecommendationRule = "[dbo].[ActivateDeactivateRecommendationRule]";

        /// <summary>
        /// [dbo].[ActivateDeactivateDataCategoryRule]
        /// </summary>
        public const string ActivateDeactivateDataCategoryRule = "[dbo].[ActivateDeactivateDataCategoryRule]";

        /// <summary>
        /// [dbo].[ActivateDeactivateUserRule]
        /// </summary>
        public const string ActivateDeactivateUserRule = "[dbo].[ActivateDeactivateUserRule]";

        /// <summary>
        /// [dbo].[ValidateDataCategoryRuleIdentifier]
        /// </summary>
        public const string ValidateDataCategoryRuleIdentifier = "[dbo].[ValidateDataCategoryRuleIdentifier]";



        #endregion

        #region Scheduler
       /// <summary>
       /// [Scheduler].[USP_GetRequiredData]
       /// </summary>
        public const string GetRequiredData = "[Scheduler].[USP_GetRequiredData]";

        /// <summary>
        /// [Scheduler].[USP_ManageScheduler]
        /// </summary>
        public const string ManageScheduler = "[Scheduler].[USP_ManageScheduler]";

        /// <summary>
        /// [Scheduler].[USP_ManageSchedulerConditions]
        /// </summary>
        public const string ManageSchedulerConditions = "[Scheduler].[USP_ManageSchedulerConditions]";
        #endregion

        #region Certificate
        /// <summary>
        /// [API].[Delete_ObjectCertificate]
        /// </summary>
        public const string Delete_ObjectCertificate = "[API].[Delete_ObjectCertificate]";

        /// <summary>
        ///  [API].[GetObjectCertificateList]
        /// </summary>
        public const string GetObjectCertificateList = "[API].[GetObjectCertificateList]";

        /// <summary>
        /// [API].[AddModifyCertificateDetails]
        /// </summary>
        public const string AddModifyCertificateDetails = "[API].[AddModifyCertificateDetails]";
        #endregion

        #region Certificate Report Addon 
        /// <summary>
        /// [dbo].[GetUserObjectCertificateUrl]
        /// </summary>
        public const string GetUserObjectCertificateUrl = "[dbo].[GetUserObjectCertificateUrl]";


        #endregion

        #region WOM SETTING

        /// <summary>
        /// [dbo].[ManageWOMCustomer]
        /// </summary>
        public const string ManageWOMCustomer = "[dbo].[ManageWOMCustomer]";

        /// <summary>
        /// [dbo].[ManageWOMCustomerSetting]
        /// </summary>
        public const string ManageWOMCustomerSetting = "[dbo].[ManageWOMCustomerSetting]";

        /// <summary>
        /// [dbo].[ManageWOMPackage]
        /// </summary>
        public const string ManageWOMPackage = "[dbo].[ManageWOMPackage]";
        #endregion

        #region LI DEFAULT IMAGE
        /// <summary>
        /// [API].[AddModifyLIDefaultImage]
        /// </summary>
        public const string AddModifyLIDefaultImage = "[API].[AddModifyLIDefaultImage]";

        /// <summary>
        /// [API].[GetLIDefaultImageList]
        /// </summary>
        public const string GetLIDefaultImageList = "[API].[GetLIDefaultImageList]";

        /// <summary>
        /// [API].[ManageLIDefaultImage]
        /// </summary>
        public const string ManageLIDefaultImage = "[API].[ManageLIDefaultImage]";
        #endregion
        #endregion


        #region Course Authoring Tool

        #region Course
        /// <summary>
        /// [CA].[USP_GetCourseTypes]
        /// </summary>
        public const string CAGetCourseTypes = "[CA].[USP_GetCourseTypes]";

        /// <summary>
        /// [CA].[ManageCourseLayouts]
        /// </summary>
        public const string ManageCourseLayouts = "[CA].[ManageCourseLayouts]";

        /// <summary>
        /// [CA].[ManageCourseTemplates]
        /// </summary>
        public const string ManageCourseTemplates = "[CA].[ManageCourseTemplates]";

        /// <summary>
        /// [CA].[ManageCourses]
        /// </summary>
        public const string ManageCourses = "[CA].[ManageCourses]";

        /// <summary>
        /// [CA].[ManageCourseSections]
        /// </summary>
        public const string ManageCourseSections = "[CA].[ManageCourseSections]";

        /// <summary>
        /// [CA].[ManageCoursePages]
        /// </summary>
        public const string ManageCoursePages = "[CA].[ManageCoursePages]";

        /// <summary>
        /// [CA].[USP_GetCourseTemplates]
        /// </summary>
        public const string CAGetCourseTemplates = "[CA].[USP_GetCourseTemplates]";

        /// <summary>
        /// [CA].[USP_GetCourseLayoutGroups]
        /// </summary>
        public const string CAGetCourseLayoutGroups = "[CA].[USP_GetCourseLayoutGroups]";

        /// <summary>
        /// [CA].[USP_GetCourseLayouts]
        /// </summary>
        public const string CAGetCourseLayouts = "[CA].[USP_GetCourseLayouts]";

        /// <summary>
        /// [CA].[USP_GetCoursePagesWithFormData]
        /// </summary>
        public const string CAGetCoursePagesWithFormData = "[CA].[USP_GetCoursePagesWithFormData]";

        /// <summary>
        /// [CA].[GetCourseLanguages]
        /// </summary>
        public const string spGetCourseLanguages = "[CA].[GetCourseLanguages]";

        /// <summary>
        /// [CA].[GetCourseStatusCount]
        /// </summary>
        public const string GetCourseStatusCount = "[CA].[GetCourseStatusCount]";

        /// <summary>
        /// [CA].[GetCourseStatusButtons]
        /// </summary>
        public const string GetCourseStatusButtons = "[CA].[GetCourseStatusButtons]";

        /// <summary>
        /// [CA].[USP_GetCourseVideoOption]
        /// </summary>
        public const string SP_GetCourseVideoOption = "[CA].[USP_GetCourseVideoOption]";

        /// <summary>
        /// [CA].[USP_GetCourseResumeOptions]
        /// </summary>
        public const string SP_GetCourseResumeOptions = "[CA].[USP_GetCourseResumeOptions]";


        /// <summary>
        /// [CA].[USP_GetCoursePageJsonData]
        /// </summary>
        public const string GetCoursePageJsonData = "[CA].[USP_GetCoursePageJsonData]";

        /// <summary>
        /// [CA].[SP_GetEngineTooltipPropertyData]
        /// </summary>
        public const string SP_GetEngineTooltipPropertyData= "[CA].[SP_GetEngineTooltipPropertyData]";

        /// <summary>
        /// [CA].[spManageCoursePackageZipRequests]
        /// </summary>
        public const string ManageCoursePackageZipRequests = "[CA].[spManageCoursePackageZipRequests]";

        /// <summary>
        /// [CA].[ManageCourseCommonSettings]
        /// </summary>
        public const string ManageCourseCommonSettings = "[CA].[ManageCourseCommonSettings]";

        /// <summary>
        /// [CA].[USP_SaveCourseLanguages]
        /// </summary>
        public const string SaveCourseLanguages = "[CA].[USP_SaveCourseLanguages]";

        /// <summary>
        /// [CA].[ManageCourseAudioSettings]
        /// </summary>
        public const string ManageCourseAudioSettings = "[CA].[ManageCourseAudioSettings]";

        /// <summary>
        /// [CA].[ManageCourseResourceAttachments]
        /// </summary>
        public const string ManageCourseResourceAttachments = "[CA].[ManageCourseResourceAttachments]";

        /// <summary>
        /// [CA].[USP_CopyCourseLanguage]
        /// </summary>
        public const string SP_CopyCourseLanguage = "[CA].[USP_CopyCourseLanguage]";

        /// <summary>
        /// [CA].[USP_SaveCourseLanguageData]
        /// </summary>
        public const string SP_SaveCourseLanguageData = "[CA].[USP_SaveCourseLanguageData]";

        /// <summary>
        /// [CA].[USP_ManageCourseAuthoringSequence]
        /// </summary>
        public const string SP_ManageCourseAuthoringSequence = "[CA].[USP_ManageCourseAuthoringSequence]";

        /// <summary>
        /// [CA].[ManageCourseLayoutMapping]
        /// </summary>
        public const string ManageCourseLayoutMapping = "[CA].[ManageCourseLayoutMapping]";

        /// <summary>
        /// [CA].[ManageCourseTemplateMapping]
        /// </summary>
        public const string ManageCourseTemplateMapping = "[CA].[ManageCourseTemplateMapping]";

        /// <summary>
        /// [CA].[ManageCourseEngineJSFiles]
        /// </summary>
        public const string ManageCourseEngineJSFiles = "[CA].[ManageCourseEngineJSFiles]";

        /// <summary>
        /// [CA].[USP_GetCourseEngineJSFiles]
        /// </summary>
        public const string USP_GetCourseEngineJSFiles = "[CA].[USP_GetCourseEngineJSFiles]";

        /// <summary>
        /// [CA].[USP_GetJsonPropertyList]
        /// </summary>
        public const string SP_GetJsonPropertyList = "[CA].[USP_GetJsonPropertyList]";

        /// <summary>
        /// [CA].[USP_ManageJsonFileProperty]
        /// </summary>
        public const string SP_USP_ManageJsonFileProperty = "[CA].[USP_ManageJsonFileProperty]";

        /// <summary>
        /// [CA].[USP_ManageFieldPropertyMapping]
        /// </summary>
        public const string SP_ManageFieldPropertyMapping = "[CA].[USP_ManageFieldPropertyMapping]";

        /// <summary>
        /// [API].[AddModifyLIImageMapping]
        /// </summary>
        public const string AddModifyLIImageMapping = "[API].[AddModifyLIImageMapping]";

        /// <summary>
        /// [API].[ManageLIImageMapping]
        /// </summary>
        public const string ManageLIImageMapping = "[API].[ManageLIImageMapping]";

        /// <summary>
        /// [API].[GetLIImageList]
        /// </summary>
        public const string GetLIImageList = "[API].[GetLIImageList]";

        /// <summary>
        /// [API].[USP_GetAssetRepositoryConfiguration]
        /// </summary>
        public const string GetAssetRepositoryConfiguration = "[API].[USP_GetAssetRepositoryConfiguration]";

        /// <summary>
        /// [API].[USP_AddModifyAssetRepositoryConfig]
        /// </summary>
        public const string AddModifyAssetRepositoryConfig = "[API].[USP_AddModifyAssetRepositoryConfig]";

        /// <summary>
        /// [API].[ManageAssetRepositoryConfig]
        /// </summary>
        public const string ManageAssetRepositoryConfig = "[API].[ManageAssetRepositoryConfig]";

        /// <summary>
        /// [CA].[ManageCourseLayoutGroup] 
        /// </summary>
        public const string ManageCourseLayoutGroup = "[CA].[ManageCourseLayoutGroup]";

        /// <summary>
        /// [CA].[USP_GetH5PServiceURL]
        /// </summary>
        public const string GetH5PServiceURL = "[CA].[USP_GetH5PServiceURL]";
        #endregion
        #endregion
        #region PowerBI 
        /// <summary>
        /// [API].[GetElearnCoursesList]
        /// </summary>
        public const string GetElearnCoursesList = "[API].[GetElearnCoursesList]";
        #endregion
        #region Prerequisite
        /// <summary>
        /// [API].[AddModifyPrerequisite]
        /// </summary>
        public const string AddModifyPrerequisite = "[API].[AddModifyPrerequisite]";

        /// <summary>
        /// [API].[AddModifyPrerequisiteLearningIntervention]
        /// </summary>
        public const string AddModifyPrerequisiteLearningIntervention = "[API].[AddModifyPrerequisiteLearningIntervention]";
        #endregion
        #region External Object
        /// <summary>
        /// [API].[GetObjectParameters]
        /// </summary>
        public const string GetObjectParameters = "[API].[GetObjectParameters]";

        /// <summary>
        /// [API].[GetObjectParameterData]
        /// </summary>
        public const string GetObjectParameterData = "[API].[GetObjectParameterData]";

        /// <summary>
        /// [API].[ManageObjectParameters]
        /// </summary>
        public const string ManageObjectParameters = "[API].[ManageObjectParameters]";

        /// <summary>
        /// [API].[ManageObjectParameterData]
        /// </summary>
        public const string ManageObjectParameterData = "[API].[ManageObjectParameterData]";

        /// <summary>
        /// [API].[AddModifyObjectParameters]
        /// </summary>
        public const string AddModifyObjectParameters = "[API].[AddModifyObjectParameters]";

        /// <summary>
        /// [API].[AddModifyObjectParameterData]
        /// </summary>
        public const string AddModifyObjectParameterData = "[API].[AddModifyObjectParameterData]";

        /// <summary>
        /// [API].[GetExternalObjectList]
        /// </summary>
        public const string GetExternalObjectList = "[API].[GetExternalObjectList]";
        #endregion

        #region Consnet
        /// <summary>
        /// [API].[ManageConsent]
        /// </summary>
        public const string ManageConsent = "[API].[ManageConsent]";
        #endregion
        #region Relationship
        /// <summary>
        /// [API].[GetUserRelationType]
        /// </summary>
        public const string GetUserRelationType = "[API].[GetUserRelationType]"; 

        /// <summary>
        /// [API].[AddModifyUserRelationType]
        /// </summary>
        public const string AddModifyUserRelationType = "[API].[AddModifyUserRelationType]";

        /// <summary>
        /// [API].[GetUserToUserRelationshipList]
        /// </summary>
        public const string GetUserToUserRelationshipList = "[API].[GetUserToUserRelationshipList]";

        /// <summary>
        /// [API].[ManageUserToUserRelationship]
        /// </summary>
        public const string ManageUserToUserRelationship = "[API].[ManageUserToUserRelationship]";
        #endregion

        #region Users
        /// <summary>
        /// [dbo].[ManageGenUserModules]
        /// </summary>
        public const string ManageGenUserModules = "[dbo].[ManageGenUserModules]";
        #endregion

        #region AMS
        
        /// <summary>
        /// [API].[AddModifyUserRole]
        /// </summary>
        public const string AddModifyUserRole = "[API].[AddModifyUserRole]";

        /// <summary>
        /// [API].[GetUserRoleList]
        /// </summary>
        public const string GetUserRoleList = "[API].[GetUserRoleList]";

        /// <summary>
        /// [API].[GetUserRoleDetails]
        /// </summary>
        public const string GetUserRoleDetails = "[API].[GetUserRoleDetails]";

        /// <summary>
        /// [API].[GetUserRoleCompetencyList]
        /// </summary>
        public const string GetUserRoleCompetencyList = "[API].[GetUserRoleCompetencyList]";

        /// <summary>
        /// [API].[AddModifyUserRoleCompetency]
        /// </summary>
        public const string AddModifyUserRoleCompetency = "[API].[AddModifyUserRoleCompetency]";

        /// <summary>
        /// [API].[Get_Target_AudienceList]
        /// </summary>
        public const string Get_Target_AudienceList = "[API].[Get_Target_AudienceList]";

        /// <summary>
        /// [API].[USP_Create_UserAudience_Mapping_Inc_ViewList]
        /// </summary>
        public const string Get_Target_Audience_IncList = "[API].[USP_Create_UserAudience_Mapping_Inc_ViewList]";

        /// <summary>
        /// [API].[USP_Create_UserAudience_Mapping_Exc_ViewList]
        /// </summary>
        public const string Get_Target_Audience_ExcList = "[API].[USP_Create_UserAudience_Mapping_Exc_ViewList]";

        #endregion
        #region Gen_User

        /// <summary>
        /// [API].[Get_UserDetails]
        /// </summary>
        public const string Get_UserDetails = "[API].[Get_UserDetails]";

        /// <summary>
        /// [API].[AddModifyUserFields]
        /// </summary>
        public const string AddModifyUserFields = "[API].[AddModifyUserFields]";

        /// <summary>
        /// [API].[GetUserFieldList]
        /// </summary>
        public const string GetUserFieldList = "[API].[GetUserFieldList]";

        /// <summary>
        /// [API].[GetParentUserMasterList]
        /// </summary>
        public const string GetParentUserMasterList = "[API].[GetParentUserMasterList]";

        /// <summary>
        /// [API].[AddModifyUserMasterData]
        /// </summary>
        public const string AddModifyUserMasterData = "[API].[AddModifyUserMasterData]";

        /// <summary>
        /// [API].[GetUserMasterDataList]
        /// </summary>
        public const string GetUserMasterDataList = "[API].[GetUserMasterDataList]";

        /// <summary>
        /// [API].[ManageUserMasterData]
        /// </summary>
        public const string ManageUserMasterData = "[API].[ManageUserMasterData]";

        /// <summary>
        /// [API].[ManageUserFields]
        /// </summary>
        public const string ManageUserFields = "[API].[ManageUserFields]";
        #endregion

        #region GEN_USERFIELD_CONFIG
        /// <summary>
        /// [API].[AddModifyUserDataConfiguration]
        /// </summary>
        public const string AddModifyUserDataConfiguration = "[API].[AddModifyUserDataConfiguration]";

        /// <summary>
        /// [API].[AddModifyUserDataConfigurationMapping]
        /// </summary>
        public const string AddModifyUserDataConfigurationMapping = "[API].[AddModifyUserDataConfigurationMapping]";

        /// <summary>
        /// [API].[GetUserDataConfiguration]
        /// </summary>
        public const string GetUserDataConfiguration = "[API].[GetUserDataConfiguration]";

        /// <summary>
        /// [API].[ManageUserDataConfiguration]
        /// </summary>
        public const string ManageUserDataConfiguration = "[API].[ManageUserDataConfiguration]";

        /// <summary>
        /// [API].[GetUserDataConfigurationRequestForAdmin]
        /// </summary>
        public const string GetUserDataConfigurationRequestForAdmin = "[API].[GetUserDataConfigurationRequestForAdmin]";

        /// <summary>
        /// [API].[GetUserDataConfigurationRequestForUser]
        /// </summary>
        public const string GetUserDataConfigurationRequestForUser = "[API].[GetUserDataConfigurationRequestForUser]";

        /// <summary>
        /// [API].[ApproveUserDataConfigurationRequest]
        /// </summary>
        public const string ApproveUserDataConfigurationRequest = "[API].[ApproveUserDataConfigurationRequest]";
        #endregion
        #region User lock and unlock
        /// <summary>
        /// [API].[SetUserStatusLockOrUnlock]
        /// </summary>
        public const string SetUserStatusLockOrUnlock = "[API].[SetUserStatusLockOrUnlock]";

        #endregion 



        #region Assessment
        /// <summary>
        /// [API].[ActiveDeactiveAssessment]
        /// </summary>
        public const string ManageAssessment = "[API].[ActiveDeactiveAssessment]";
        #endregion

        #region Batch 
        /// <summary>
        /// [API].[ActiveDeactiveBatch]
        /// </summary>
        public const string ActiveDeactiveBatch = "[API].[ActiveDeactiveBatch]";
        #endregion



        #endregion

        #region API trainer
        /// <summary>
        /// [API].[GetTrainerDetails]
        /// </summary>
        public const string GetTrainerDetails = "[API].[GetTrainerDetails]";

        /// <summary>
        /// [dbo].[GetLearningObjectDetails]
        /// </summary>
        public const string GetLearningObjectDetails = "[dbo].[GetLearningObjectDetails]";

        /// <summary>
        /// [API].[GetUserListForTrainingAssignments]
        /// </summary>
        public const string GetUserListForTrainingAssignments = "[API].[GetUserListForTrainingAssignments]";

        /// <summary>
        /// [API].[AssignAssessmentDrivenLearningPath]
        /// </summary>
        public const string AssignAssessmentDrivenLearningPath = "[API].[AssignAssessmentDrivenLearningPath]";

        /// <summary>
        /// [API].[ResetUserAssignmentAndStatus]
        /// </summary>
        public const string ResetUserAssignmentAndStatus = "[API].[ResetUserAssignmentAndStatus]";

        #endregion
        #region FAQ Topic
        /// <summary>
        /// [API].[GetFAQTopicDetails]
        /// </summary>
        public const string GetFAQTopicDetails = "[API].[GetFAQTopicDetails]";
        #endregion

        #region Domain
        /// <summary>
        /// [API].[AddModifyDomainSwitchValue]
        /// </summary>
        public const string AddModifyDomainSwitchValue = "[API].[AddModifyDomainSwitchValue]";

        /// <summary>
        /// [API].[GetDomainThemeList]
        /// </summary>
        public const string GetDomainThemeList = "[API].[GetDomainThemeList]";

        /// <summary>
        /// [API].[AddModifyDomainTheme]
        /// </summary>
        public const string AddModifyDomainTheme = "[API].[AddModifyDomainTheme]";

        /// <summary>
        /// [API].[ManageDomainCategory]
        /// </summary>
        public const string ManageDomainCategory = "[API].[ManageDomainCategory]";

        /// <summary>
        /// [API].[AddModifyDomainSwitch]
        /// </summary>
        public const string AddModifyDomainSwitch = "[API].[AddModifyDomainSwitch]";

        /// <summary>
        /// [API].[GetDomainCategoryAndSwitchList]
        /// </summary>
        public const string GetDomainCategoryAndSwitchList = "[API].[GetDomainCategoryAndSwitchList]";
        #endregion

        #region OJT
        
        /// <summary>
        /// [API].[AddModifyObjectReviewReminder]
        /// </summary>
        public const string AddModifyObjectReviewReminder = "[API].[AddModifyObjectReviewReminder]";

        /// <summary>
        /// [API].[AddModifyObjectReviewReminderInterval]
        /// </summary>
        public const string AddModifyObjectReviewReminderInterval = "[API].[AddModifyObjectReviewReminderInterval]";
        #endregion
        #region DT

        #region Admin
        #endregion
        #endregion
        #region AMS
        /// <summary>
        /// [API].[ManageAuthority]
        /// </summary>
        public const string ManageAuthority = "[API].[ManageAuthority]";

        /// <summary>
        /// [API].[GetCustomMenuDomainList]
        /// </summary>
        public const string GetCustomMenuDomainList = "[API].[GetCustomMenuDomainList]";

        /// <summary>
        /// [API].[AddModifyMenuStructure]
        /// </summary>
        public const string AddModifyMenuStructure = "[API].[AddModifyMenuStructure]";

        /// <summary>
        /// [API].[AddModifyDomainCustomMenu]
        /// </summary>
        public const string AddModifyDomainCustomMenu = "[API].[AddModifyDomainCustomMenu]";

        /// <summary>
        /// [API].[ManageMenuStructure]
        /// </summary>
        public const string ManageMenuStructure = "[API].[ManageMenuStructure]";

        /// <summary>
        /// [API].[ManageCompanyMaster]
        /// </summary>
        public const string ManageCompanyMaster = "[API].[ManageCompanyMaster]";
        #endregion

        #region KMS 
        /// <summary>
        /// [dbo].[USP_ManageForumActivity]
        /// </summary>
        public const string SP_ManageForumActivity = "[dbo].[USP_ManageForumActivity]";

        /// <summary>
        /// [dbo].[USP_ForumFlagDetails]
        /// </summary>
        public const string SP_ForumFlagDetails = "[dbo].[USP_ForumFlagDetails]";

        /// <summary>
        /// [dbo].[USP_DeletePostDetails]
        /// </summary>
        public const string SP_DeletePostDetails = "[dbo].[USP_DeletePostDetails]";

        /// <summary>
        /// [dbo].[USP_GetForumRequestForDeletion]
        /// </summary>
        public const string SP_GetForumRequestForDeletion = "[dbo].[USP_GetForumRequestForDeletion]";


        #endregion

        #region Assignment
        /// <summary>
        /// [API].[GetLPTrainer]
        /// </summary>
        public const string GetAssignmentTrainerDetails = "[API].[GetLPTrainer]";

        #endregion

        #region GETSCOREIMPORT
        /// <summary>
        /// [API].[LearningPathBulkImport]
        /// </summary>
        public const string LearningPathBulkImport = "[API].[LearningPathBulkImport]";
        #endregion

        #region OJT FORM
        /// <summary>
        /// [API].[ManageLearningInfo]
        /// </summary>
        public const string ManageLearningInfo = "[API].[ManageLearningInfo]";

        /// <summary>
        /// [API].[ManageLearningMilestone]
        /// </summary>
        public const string ManageLearningMilestone = "[API].[ManageLearningMilestone]";

        /// <summary>
        /// [API].[ManageLearningScoreCard]
        /// </summary>
        public const string ManageLearningScoreCard = "[API].[ManageLearningScoreCard]";

        /// <summary>
        /// [API].[ManageLearningAttendance]
        /// </summary>
        public const string ManageLearningAttendance = "[API].[ManageLearningAttendance]";

        /// <summary>
        /// [API].[ManageLearningFeedback]
        /// </summary>
        public const string ManageLearningFeedback = "[API].[ManageLearningFeedback]";

        /// <summary>
        /// [API].[ManageLearningRemark]
        /// </summary>
        public const string ManageLearningRemark = "[API].[ManageLearningRemark]";

        /// <summary>
        /// [API].[ManageLearningStatus]
        /// </summary>
        public const string ManageLearningStatus = "[API].[ManageLearningStatus]";

        /// <summary>
        /// [API].[ManageLearningStage]
        /// </summary>
        public const string ManageLearningStage = "[API].[ManageLearningStage]";

        /// <summary>
        /// [API].[ManageLearningScoringModel]
        /// </summary>
        public const string ManageLearningScoringModel = "[API].[ManageLearningScoringModel]";

        /// <summary>
        /// [API].[ManageLearningTollGate]
        /// </summary>
        public const string ManageLearningTollGate = "[API].[ManageLearningTollGate]";

        /// <summary>
        /// [API].[AddModifyLearningTollGate]
        /// </summary>
        public const string AddModifyLearningTollGate = "[API].[AddModifyLearningTollGate]";

        /// <summary>
        /// [API].[AddModifyLearningScoringModel]
        /// </summary>
        public const string AddModifyLearningScoringModel = "[API].[AddModifyLearningScoringModel]";

        /// <summary>
        /// [API].[AddModifyLearningMilestone]
        /// </summary>
        public const string AddModifyLearningMilestone = "[API].[AddModifyLearningMilestone]";

        /// <summary>
        /// [API].[AddModifyLearningScoreCard]
        /// </summary>
        public const string AddModifyLearningScoreCard = "[API].[AddModifyLearningScoreCard]";

        /// <summary>
        /// [API].[AddModifyLearningAttendance]
        /// </summary>
        public const string AddModifyLearningAttendance = "[API].[AddModifyLearningAttendance]";

        /// <summary>
        /// [API].[AddModifyLearningFeedback]
        /// </summary>
        public const string AddModifyLearningFeedback = "[API].[AddModifyLearningFeedback]";

        /// <summary>
        /// [API].[AddModifyLearningRemark]
        /// </summary>
        public const string AddModifyLearningRemark = "[API].[AddModifyLearningRemark]";

        /// <summary>
        /// [API].[AddModifyLearningStatus]
        /// </summary>
        public const string AddModifyLearningStatus = "[API].[AddModifyLearningStatus]";

        /// <summary>
        /// [API].[AddModifyLearningStage]
        /// </summary>
        public const string AddModifyLearningStage = "[API].[AddModifyLearningStage]";

        /// <summary>
        /// [API].[GetLearningPathDetails]
        /// </summary>
        public const string GetLearningPathDetails = "[API].[GetLearningPathDetails]";

        /// <summary>
        /// [API].[GetIncontinenceDataList]
        /// </summary>
        public const string GetIncontinenceDataList = "[API].[GetIncontinenceDataList]";

        /// <summary>
        /// [API].[USP_IndivisualReport]
        /// </summary>
        public const string USP_IndivisualReport = "[API].[USP_IndivisualReport]";

        /// <summary>
        /// [API].[USP_GetOrganizationalReport]
        /// </summary>
        public const string SP_GetOrganizationalReport = "[API].[USP_GetOrganizationalReport]";

        #endregion

        #region Attribute 

        /// <summary>
        /// [API].[GetAttributeObjectMapping]
        /// </summary>
        public const string GetAttributeObjectMapping = "[API].[GetAttributeObjectMapping]";
        
        /// <summary>
        /// [API].[AddModifyAttributeObjectMapping]
        /// </summary>
        public const string AddModifyAttributeObjectMapping = "[API].[AddModifyAttributeObjectMapping]";
        #endregion
        #region VSTREAM
        /// <summary>
        /// [dbo].[ManageVStreamMediaConvertDetails]
        /// </summary>
        public const string ManageVStreamMediaConvertDetails = "[dbo].[ManageVStreamMediaConvertDetails]";
        #endregion
        #region Marketplace

        /// <summary>
        /// [API].[GetMarketplaceList]
        /// </summary>
        public const string GetMarketplaceList = "[API].[GetMarketplaceList]";
        #endregion

        #region Webhook
        /// <summary>
        /// [API].[AddModifyWebhookConfiguration]
        /// </summary>
        public const string AddModifyWebhookConfiguration = "[API].[AddModifyWebhookConfiguration]";

        /// <summary>
        /// [API].[GetWebhookPendingObjectTransaction]
        /// </summary>
        public const string GetWebhookPendingObjectTransaction = "[API].[GetWebhookPendingObjectTransaction]";
        #endregion

        #region Page Filter

        /// <summary>
        /// [API].[AddModifyUserFilter]
        /// </summary>
        public const string AddModifyUserFilter = "[API].[AddModifyUserFilter]";

       /// <summary>
       /// [API].[AddModifyUserFilterFiledValue]
       /// </summary>
        public const string AddModifyUserFilterFiledValue = "[API].[AddModifyUserFilterFiledValue]";

        /// <summary>
        /// [API].[GetUserFilters]
        /// </summary>
        public const string GetUserFilters = "[API].[GetUserFilters]";
        #endregion
        #region CUSTOM FORMS

        #region FORMBUILDER

        /// <summary>
        /// [dbo].[SP_GetArticleAttributeMappingList]
        /// </summary>
        public const string GetArticleAttributeMappingList = "[dbo].[SP_GetArticleAttributeMappingList]";

        /// <summary>
        /// [DBO].[EHKTableWithColumnList]
        /// </summary>
        public const string EHKTableWithColumnList = "[DBO].[EHKTableWithColumnList]";

        /// <summary>
        /// [DBO].[ControlTypeList]
        /// </summary>
        public const string ControlTypeList = "[DBO].[ControlTypeList]";

        /// <summary>
        /// [DBO].[GetFormFieldDetails]
        /// </summary>
        public const string SP_GetFormFieldDetails = "[DBO].[GetFormFieldDetails]";

        /// <summary>
        /// [DBO].[FormNameWithSectionList]
        /// </summary>
        public const string FormNameWithSectionList = "[DBO].[FormNameWithSectionList]";

        /// <summary>
        /// [dbo].[spGetFormVersions]
        /// </summary>
        public const string spGetFormVersions = "[dbo].[spGetFormVersions]";

        /// <summary>
        /// [dbo].[USP_Lookup_Gateway]
        /// </summary>
        public const string USP_Lookup_Gateway = "[dbo].[USP_Lookup_Gateway]";

        /// <summary>
        /// [dbo].[USP_Lookup_Module]
        /// </summary>
        public const string USP_Lookup_Module = "[dbo].[USP_Lookup_Module]";

        /// <summary>
        /// USP_Lookup_Customer
        /// </summary>
        public const string USP_Lookup_Customer = "USP_Lookup_Customer";
        #endregion

        #region FORMPROCESS

        /// <summary>
        /// [DBO].[FormSectionFieldList]
        /// </summary>
        public const string FormSectionFieldList = "[DBO].[FormSectionFieldList]";

        /// <summary>
        /// [DBO].[GetDomianFormTypes]
        /// </summary>
        public const string GetDomianFormTypes = "[DBO].[GetDomianFormTypes]";

        /// <summary>
        /// Usp_GetConfigurationColumns_NEW
        /// </summary>
        public const string GetConfigurationColumns_NEW = "Usp_GetConfigurationColumns_NEW";

        /// <summary>
        /// SP_GetModuleListForRuleCondition
        /// </summary>
        public const string GetModuleListForRuleCondition = "SP_GetModuleListForRuleCondition";

        /// <summary>
        /// USP_GetModuleNames
        /// </summary>
        public const string ModuleNameList = "USP_GetModuleNames";

        /// <summary>
        /// USP_GetAssignmentTypes
        /// </summary>
        public const string ModuleTypeList = "USP_GetAssignmentTypes";

        /// <summary>
        /// Usp_ManageRuleConditionEvents
        /// </summary>
        public const string RuleConditionEventMappingCRUD = "Usp_ManageRuleConditionEvents";


        /// <summary>
        /// USP_ManageActivities
        /// </summary>
        public const string ActivityList = "USP_ManageActivities";

        /// <summary>
        /// [API].[GEN_AddAudienceRules]
        /// </summary>
        public const string ADDAUDIENCERULE = "[API].[GEN_AddAudienceRules]";

        /// <summary>
        /// Usp_ManageActivitiesPurchase
        /// </summary>
        public const string ManageModuleActivitiesPurchase = "Usp_ManageActivitiesPurchase";

        /// <summary>
        /// SP_GetAssignmentModuleTypes
        /// </summary>
        public const string AssignmentModuleTypes = "SP_GetAssignmentModuleTypes";
        #endregion

        #region ASSESSMENT
        /// <summary>
        /// [API].[AssessmentNegativeScoreType]
        /// </summary>
        public const string AssessmentNegativeScoreType = "[API].[AssessmentNegativeScoreType]";

        /// <summary>
        /// [API].[GetAssessmentNegativeScoreType]
        /// </summary>
        public const string GetAssessmentNegativeScoreType = "[API].[GetAssessmentNegativeScoreType]";

        /// <summary>
        /// [API].[ManageAssessmentNegativeScoreType]
        /// </summary>
        public const string ManageAssessmentNegativeScoreType = "[API].[ManageAssessmentNegativeScoreType]";

        /// <summary>
        /// [API].[GetIndividualAssessmentDetails]
        /// </summary>
        public const string GetIndividualAssessmentDetails = "[API].[GetIndividualAssessmentDetails]";

        /// <summary>
        /// [API].[GetAssessmentList]
        /// </summary>
        public const string GetAssessmentList = "[API].[GetAssessmentList]";

        /// <summary>
        /// [API].[GetUserCameraCaptureAttempts]
        /// </summary>
        public const string GetUserCameraCaptureAttempts = "[API].[GetUserCameraCaptureAttempts]";

        /// <summary>
        /// [API].[GetUserAssessmentCameraCaptureDetails]
        /// </summary>
        public const string GetUserAssessmentCameraCaptureDetails = "[API].[GetUserAssessmentCameraCaptureDetails]";

        /// <summary>
        /// [API].[SetUserCameraCaptureStatus]
        /// </summary>
        public const string SetUserCameraCaptureStatus = "[API].[SetUserCameraCaptureStatus]";

        /// <summary>
        /// [API].[GetAssessmentQuestionOptionForAdminReview]
        /// </summary>
        public const string GetAssessmentQuestionOptionForAdminReview = "[API].[GetAssessmentQuestionOptionForAdminReview]";

        /// <summary>
        /// [API].[GetUserAssessmentQuestionOptionForReview]
        /// </summary>
        public const string GetUserAssessmentQuestionOptionForReview = "[API].[GetUserAssessmentQuestionOptionForReview]";

        /// <summary>
        /// [API].[GetQuestionDetails]
        /// </summary>
        public const string GetQuestionDetails = "[API].[GetQuestionDetails]";

        /// <summary>
        /// [API].[SaveAssessmentReviewData]
        /// </summary>
        public const string SaveReviewScore = "API.SaveAssessmentReviewData";

        /// <summary>
        /// [API].[SetUserAssessmentStatus_Subjective]
        /// </summary>
        public const string SubmitReview = "API.SetUserAssessmentStatus_Subjective";

       
        #endregion

        #region LI OBJECT NAME

        /// <summary>
        /// [API].[GetLIObjectName]
        /// </summary>
        public const string GetLIObjectName = "[API].[GetLIObjectName]";

        /// <summary>
        /// [API].[USP_GetIntegrationPlatformFilters]
        /// </summary>
        public const string SP_GetIntegrationPlatformFilters = "[API].[USP_GetIntegrationPlatformFilters]";

        #endregion

        #region LOGGING 

        /// <summary>
        /// SP_GetLoggingDetails
        /// </summary>
        public const string SP_GetLoggingDetails = "SP_GetLoggingDetails";
        #endregion

        #region OJTHOURS

        /// <summary>
        /// [dbo].[OJTHoursData_AssignmentModule_Objects]
        /// </summary>
        public const string OJTHOURSADD = "[dbo].[OJTHoursData_AssignmentModule_Objects]";
        #endregion

        #region POINTTYPE

        /// <summary>
        /// [dbo].[SP_InsertPointsData_AssignmentModule_Objects]
        /// </summary>
        public const string POINTSADD = "[dbo].[SP_InsertPointsData_AssignmentModule_Objects]";
        #endregion

        #region DTRULE
        /// <summary>
        /// SP_GetModuleListForRuleCondition_GridDynamicTemp
        /// </summary>
        public const string GetModuleListForRuleConditionGrid = "SP_GetModuleListForRuleCondition_GridDynamicTemp";

        /// <summary>
        /// Usp_ManageRuleConditionName
        /// </summary>
        public const string RuleConditionCRUD = "Usp_ManageRuleConditionName";
        #endregion
        #region AUTHORITY
        /// <summary>
        /// [API].[GetAuthorityDetails]
        /// </summary>
        public const string GetAuthorityDetails = "[API].[GetAuthorityDetails]";

        /// <summary>
        /// [API].[AddModifyUserAuthority]
        /// </summary>
        public const string AddModifyUserAuthority = "[API].[AddModifyUserAuthority]";

        /// <summary>
        /// [API].[GetUserAuthorityDetails]
        /// </summary>
        public const string GetUserAuthorityDetails = "[API].[GetUserAuthorityDetails]";

        /// <summary>
        /// [API].[GetCourseCategory]
        /// </summary>
        public const string GetCourseCategory = "[API].[GetCourseCategory]";

        /// <summary>
        /// [API].[GetCourseAuthor]
        /// </summary>
        public const string GetCourseAuthor = "[API].[GetCourseAuthor]";

        /// <summary>
        /// [API].[GetCourseDetails]
        /// </summary>
        public const string GetCourseDetails = "[API].[GetCourseDetails]";

        /// <summary>
        ///[API].[GetAssignedCourses]
        /// </summary>
        public const string GetAssignedCourseList = "[API].[GetAssignedCourses]";

        /// <summary>
        /// [API].[SyncUserMissingData]
        /// </summary>
        public const string SyncUserMissingData = "[API].[SyncUserMissingData]";
        #endregion
        #endregion

        #region LIFERAY
        /// <summary>
        /// [API].[LMS_CourseSearchByParam]
        /// </summary>
        public const string APILMS_CourseSearchByParam = "[API].[LMS_CourseSearchByParam]";
        #endregion

        #region COURSE AUTHORING TOOL
        /// <summary>
        /// [CA].[USP_GetCourseListByTemplateCode]
        /// </summary>
        public const string CAGetCourseListByTemplateCode = "[CA].[USP_GetCourseListByTemplateCode]";

        /// <summary>
        /// [CA].[USP_CopySectionPages]
        /// </summary>
        public const string SP_CopySectionPages = "[CA].[USP_CopySectionPages]";

        /// <summary>
        /// [CA].[USP_CopyCourses] 
        /// </summary>
        public const string USP_CopyCourses = "[CA].[USP_CopyCourses]";

        /// <summary>
        /// [CA].[USP_CopyDomainCourseLayouts] 
        /// </summary>
        public const string USP_CopyDomainCourseLayouts = "[CA].[USP_CopyDomainCourseLayouts]";

        /// <summary>
        /// [CA].[USP_UpdateCoursePackagePublishOn]
        /// </summary>
        public const string UpdateCoursePackagePublishOn = "[CA].[USP_UpdateCoursePackagePublishOn]";


        /// <summary>
        /// [CA].[USP_ValidateCoursePagesFormData]
        /// </summary>
        public const string CAValidateCoursePagesFormData = "[CA].[USP_ValidateCoursePagesFormData]";

        /// <summary>
        /// [CA].[USP_ManageAreaCoordinates]
        /// </summary>
        public const string ManageAreaCoordinates = "[CA].[USP_ManageAreaCoordinates]";


        /// <summary>
        /// [CA].[USP_DownloadQuestionBulkTemplate]
        /// </summary>
        public const string SP_DownloadQuestionBulkTemplate = "[CA].[USP_DownloadQuestionBulkTemplate]";

        /// <summary>
        /// [CA].[USP_ImportBulkQuestion]
        /// </summary>
        public const string SP_ImportBulkQuestion = "[CA].[USP_ImportBulkQuestion]";

        /// <summary>
        /// [CA].[USP_UpdateCourseStatus]
        /// </summary>
        public const string UpdateCourseStatus = "[CA].[USP_UpdateCourseStatus]";

        /// <summary>
        /// [CA].[CourseStatusActionHistory]
        /// </summary>
        public const string SP_CourseStatusActionHistory = "[CA].[CourseStatusActionHistory]";

        /// <summary>
        /// [CA].[USP_ManageCourseComments]
        /// </summary>
        public const string SP_ManageCourseComments= "[CA].[USP_ManageCourseComments]";

        /// <summary>
        /// [CA].[USP_ManageCourseCommentReplies]
        /// </summary>
        public const string SP_ManageCourseCommentReplies = "[CA].[USP_ManageCourseCommentReplies]";

        /// <summary>
        /// [CA].[USP_InsertCourseReviewers]
        /// </summary>
        public const string SP_InsertCourseReviewers = "[CA].[USP_InsertCourseReviewers]";

        /// <summary>
        /// [CA].[ManageCourseEngineJSONObjects]
        /// </summary>
        public const string ManageCourseEngineJSONObjects = "[CA].[ManageCourseEngineJSONObjects]";

        /// <summary>
        /// [CA].[USP_CopyPagesData]
        /// </summary>
        public const string SP_CopyPagesData = "[CA].[USP_CopyPagesData]";

        /// <summary>
        /// [CA].[USP_SavePageFormData]
        /// </summary>
        public const string SP_SavePageFormData = "[CA].[USP_SavePageFormData]";

        /// <summary>
        /// [CA].[USP_SaveCourseContent]
        /// </summary>
        public const string SP_SaveTranslationOptions = "[CA].[USP_SaveCourseContent]";

        /// <summary>
        /// [dbo].[USP_GetGoogleLanguages]
        /// </summary>
        public const string SP_GetGoogleLanguages = "[dbo].[USP_GetGoogleLanguages]";

        /// <summary>
        /// [CA].[USP_GetEngineTooltipPropertyDefaultData]
        /// </summary>
        public const string SP_GetEngineTooltipPropertyDefaultData = "[CA].[USP_GetEngineTooltipPropertyDefaultData]";

        /// <summary>
        /// [CA].[USP_ManageEngineTooltipPropertyData]
        /// </summary>
        public const string SP_ManageEngineTooltipPropertyData = "[CA].[USP_ManageEngineTooltipPropertyData]";


        /// <summary>
        /// [CA].[SP_SaveCourseLanguageAudioSetting]
        /// </summary>
        public const string SP_SaveCourseLanguageAudioSetting = "[CA].[SP_SaveCourseLanguageAudioSetting]";

        /// <summary>
        /// [API].[GetAppRevisionList]
        /// </summary>
        public const string GetAppRevisionList = "[API].[GetAppRevisionList]";

        /// <summary>
        /// [API].[ReleaseNewAppRevision]
        /// </summary>
        public const string ReleaseNewAppRevision = "[API].[ReleaseNewAppRevision]";
        /// <summary>
        /// [API].[GetDomainModules]
        /// </summary>
        public const string GetDomainModules = "[API].[GetDomainModules]";

        /// <summary>
        /// [API].[ManageDomainPackage]
        /// </summary>
        public const string ManageDomainPackage = "[API].[ManageDomainPackage]";

        /// <summary>
        /// [API].[ManageDomainSwitch]
        /// </summary>
        public const string ManageDomainSwitch = "[API].[ManageDomainSwitch]";

        /// <summary>
        /// [API].[AddModifyDomainSwitchSequence]
        /// </summary>
        public const string AddModifyDomainSwitchSequence = "[API].[AddModifyDomainSwitchSequence]";

        /// <summary>
        /// [API].[AddModifyDomainSettings]
        /// </summary>
        public const string AddModifyDomainSettings = "[API].[AddModifyDomainSettings]";

        /// <summary>
        /// [API].[GetEventDetails]
        /// </summary>
        public const string GetEventDetails = "[API].[GetEventDetails]";

        /// <summary>
        /// [API].[GetFAQDetails]
        /// </summary>
        public const string GetFAQDetails = "[API].[GetFAQDetails]";

        /// <summary>
        /// [API].[SetQuestionSequence]
        /// </summary>
        public const string SetQuestionSequence = "[API].[SetQuestionSequence]";

        /// <summary>
        /// [API].[GetFAQ]
        /// </summary>
        public const string GetFAQ = "[API].[GetFAQ]";

        /// <summary>
        /// [API].[AddModifyFAQImport]
        /// </summary>
        public const string AddModifyFAQImport = "[API].[AddModifyFAQImport]";

        /// <summary>
        /// [API].[DeleteFAQTopic]
        /// </summary>
        public const string DeleteFAQTopic = "[API].[DeleteFAQTopic]";

        /// <summary>
        /// [API].[AddModifyMasterLearningPath]
        /// </summary>
        public const string AddModifyMasterLearningPath = "[API].[AddModifyMasterLearningPath]";

        /// <summary>
        /// [API].[AddModifyMasterLearningPathStep]
        /// </summary>
        public const string AddModifyMasterLearningPathStep = "[API].[AddModifyMasterLearningPathStep]";

        /// <summary>
        /// [API].[GetMasterLearningPathDetails]
        /// </summary>
        public const string GetMasterLearningPathDetails = "[API].[GetMasterLearningPathDetails]";

        /// <summary>
        /// [API].[AddModifyAssessmentDrivenLearningPath]
        /// </summary>
        public const string AddModifyAssessmentDrivenLearningPath = "[API].[AddModifyAssessmentDrivenLearningPath]";

        /// <summary>
        /// [API].[AddModifyStepForAssessDrivenLearningPath]
        /// </summary>
        public const string AddModifyStepForAssessDrivenLearningPath = "[API].[AddModifyStepForAssessDrivenLearningPath]";

        /// <summary>
        /// [API].[GetAssessmentDrivenLearningPath]
        /// </summary>
        public const string GetAssessmentDrivenLearningPath = "[API].[GetAssessmentDrivenLearningPath]";

        /// <summary>
        /// [API].[ValidateAssessmentDrivenLearningPath]
        /// </summary>
        public const string ValidateAssessmentDrivenLearningPath = "[API].[ValidateAssessmentDrivenLearningPath]";

        /// <summary>
        /// [API].[GetLearningPathOrgReport]
        /// </summary>
        public const string GetLearningPathOrgReport = "[API].[GetLearningPathOrgReport]";

        /// <summary>
        /// [API].[GetLearningPathSummaryReport]
        /// </summary>
        public const string GetLearningPathSummaryReport = "[API].[GetLearningPathSummaryReport]";

        /// <summary>
        /// [API].[GetLPUserTypeWiseAssignmentReport]
        /// </summary>
        public const string GetLPUserTypeWiseAssignmentReport = "[API].[GetLPUserTypeWiseAssignmentReport]";

        /// <summary>
        /// [API].[GetLearningPathIndividualReport]
        /// </summary>
        public const string GetLearningPathIndividualReport = "[API].[GetLearningPathIndividualReport]";

        /// <summary>
        /// [API].[ActiveDeactiveKMSTopic]
        /// </summary>
        public const string ActiveDeactiveKMSTopic = "[API].[ActiveDeactiveKMSTopic]";
        /// <summary>
        /// [API].[AssessmentScoreType]
        /// </summary>
        public const string AssessmentScoreType = "[API].[AssessmentScoreType]";

        /// <summary>
        /// [API].[GetAssessmentScoreType]
        /// </summary>
        public const string GetAssessmentScoreType = "[API].[GetAssessmentScoreType]";

        /// <summary>
        /// [API].[ManageAssessmentScoreType]
        /// </summary>
        public const string ManageAssessmentScoreType = "[API].[ManageAssessmentScoreType]";

        /// <summary>
        /// [Communication].[CommunicationQueuesReport]
        /// </summary>
        public const string CommunicationQueueReport = "[Communication].[CommunicationQueuesReport]";

        /// <summary>
        /// [dbo].[AudioVideoRecordingReport]
        /// </summary>
         public const string AudioVideoRecordingReport = "[dbo].[AudioVideoRecordingReport]";

        /// <summary>
        /// [dbo].[SalesReport]
        /// </summary>
        public const string SalesReport = "[dbo].[SalesReport]";

        /// <summary>
        /// [API].[GetReportApiUrl]
        /// </summary>
        public const string GetReportApiUrl = "[API].[GetReportApiUrl]";

        /// <summary>
        /// [API].[GetReportHeader]
        /// </summary>
        public const string GetReportHeader = "[API].[GetReportHeader]";

        /// <summary>
        /// [dbo].[CouponParentsList]
        /// </summary>
        public const string CouponParentsList = "[dbo].[CouponParentsList]";

        /// <summary>
        /// [dbo].[SurveyStatusList]
        /// </summary>
        public const string SurveyStatusList = "[dbo].[SurveyStatusList]";

        /// <summary>
        /// [API].[GetUlearnUserAssessmentReport]
        /// </summary>
        public const string GetUlearnUserAssessmentReport = "[API].[GetUlearnUserAssessmentReport]";

        /// <summary>
        /// [API].[GetUlearnUserFinalAssessmentReport]
        /// </summary>
        public const string GetUlearnUserFinalAssessmentReport = "[API].[GetUlearnUserFinalAssessmentReport]";

        /// <summary>
        /// [dbo].[PackagesList]
        /// </summary>
        public const string PackagesList = "[dbo].[PackagesList]";

        /// <summary>
        /// [API].[UserLearningSimulationReport]
        /// </summary>
        public const string UserLearningSimulationReport = "[API].[UserLearningSimulationReport]";

        /// <summary>
        /// [API].[FutureDatedAvailableTrainingReport]
        /// </summary>
        public const string FutureDatedAvailableTrainingReport = "[API].[FutureDatedAvailableTrainingReport]";

        /// <summary>
        /// [API].[GetTrainingBatchConfigurationReport]
        /// </summary>
        public const string GetTrainingBatchConfigurationReport = "[API].[GetTrainingBatchConfigurationReport]";

        /// <summary>
        /// [API].[UserAssignedTrainingReport]
        /// </summary>
        public const string UserAssignedTrainingReport = "[API].[UserAssignedTrainingReport]";

        /// <summary>
        /// [API].[GetUserProbationFlagReport]
        /// </summary>
        public const string GetUserProbationFlagReport = "[API].[GetUserProbationFlagReport]";

        /// <summary>
        /// [API].[GetUserPromotionReport]
        /// </summary>
        public const string GetUserPromotionReport = "[API].[GetUserPromotionReport]";

        /// <summary>
        /// [API].[GetUserEngagementReport]
        /// </summary>
        public const string GetUserEngagementReport = "[API].[GetUserEngagementReport]";

        /// <summary>
        /// [API].[GetRepoteeTopicStatusReport]
        /// </summary>
        public const string GetRepoteeTopicStatusReport = "[API].[GetRepoteeTopicStatusReport]";

        /// <summary>
        /// [API].[GetDomainCultureKPIReport]
        /// </summary>
        public const string GetDomainCultureKPIReport = "[API].[GetDomainCultureKPIReport]";

        /// <summary>
        /// [dbo].[GetAllLIMailgunObjectList]
        /// </summary>
        public const string GetAllLIMailgunObjectList = "[dbo].[GetAllLIMailgunObjectList]";

        /// <summary>
        /// [API].[GetAllLIObjectListWithoutLogin]
        /// </summary>
        public const string GetAllLIObjectListWithoutLogin = "[API].[GetAllLIObjectListWithoutLogin]";

        /// <summary>
        /// [API].[GetUserModuleEnrolmentReport]
        /// </summary>
        public const string GetUserModuleEnrolmentReport = "[API].[GetUserModuleEnrolmentReport]";

        /// <summary>
        /// [API].[GetTrainingRequestReport]
        /// </summary>
        public const string GetTrainingRequestReport = "[API].[GetTrainingRequestReport]";

        /// <summary>
        /// [API].[ReminderLogReport]
        /// </summary>
        public const string ReminderLogReport = "[API].[ReminderLogReport]";

        /// <summary>
        /// [API].[GetRankConfigurationList]
        /// </summary>
        public const string GetRankConfigurationList = "[API].[GetRankConfigurationList]";

        /// <summary>
        /// [API].[GetUserModuleEnrolmentReportCount]
        /// </summary>
        public const string GetUserModuleEnrolmentReportCount = "[API].[GetUserModuleEnrolmentReportCount]";

        /// <summary>
        /// [API].[GetTrainerSessionWiseReportCount]
        /// </summary>
        public const string GetTrainerSessionWiseReportCount = "[API].[GetTrainerSessionWiseReportCount]";

        /// <summary>
        /// [Communication].[EventTriggersReport]
        /// </summary>
        public const string EventTriggersReport = "[Communication].[EventTriggersReport]";

        /// <summary>
        /// [API].[GetUserLearningPathReportCounts]
        /// </summary>
        public const string GetUserLearningPathReportCounts = "[API].[GetUserLearningPathReportCounts]";

        /// <summary>
        /// [API].[GetUserTrainingBatchReportCounts]
        /// </summary>
        public const string GetUserTrainingBatchReportCounts = "[API].[GetUserTrainingBatchReportCounts]";

        /// <summary>
        /// [API].[GetTrainingRequestReportCounts]
        /// </summary>
        public const string GetTrainingRequestReportCounts = "[API].[GetTrainingRequestReportCounts]";

        /// <summary>
        /// [API].[GetUserLoginDeviceReportCounts]
        /// </summary>
        public const string GetUserLoginDeviceReportCounts = "[API].[GetUserLoginDeviceReportCounts]";

        /// <summary>
        /// [API].[GetNonComplianceObjectCount]
        /// </summary>
        public const string GetNonComplianceObjectCount = "[API].[GetNonComplianceObjectCount]";

        /// <summary>
        /// [API].[GetUserRightsList]
        /// </summary>
        public const string GetUserRightsList = "[API].[GetUserRightsList]";

        /// <summary>
        /// [API].[GetUserBadgeReport]
        /// </summary>
        public const string GetUserBadgeReport = "[API].[GetUserBadgeReport]";

        /// <summary>
        /// [API].[GetUserGameKeyValuesReport]
        /// </summary>
        public const string GetUserGameKeyValuesReport = "[API].[GetUserGameKeyValuesReport]";

        /// <summary>
        /// [Communication].[EventTriggersHistoryReport]
        /// </summary>
        public const string EventTriggersHistoryReport = "[Communication].[EventTriggersHistoryReport]";

        /// <summary>
        /// [API].[GetReportsRequestList]
        /// </summary>
        public const string GetReportsRequestList = "[API].[GetReportsRequestList]";

        /// <summary>
        /// [Communication].[CommunicationLogReport]
        /// </summary>
        public const string CommunicationLogReport = "[Communication].[CommunicationLogReport]";

        /// <summary>
        /// [dbo].[SetUserReportFilePath]
        /// </summary>
        public const string SetUserReportFilePath = "[dbo].[SetUserReportFilePath]";

        /// <summary>
        /// [API].[GetTrainingRoleMappingReport]
        /// </summary>
        public const string GetTrainingRoleMappingReport = "[API].[GetTrainingRoleMappingReport]";

        /// <summary>
        /// [API].[GET_GEN_UserAccessTrainingCount]
        /// </summary>
        public const string GET_GEN_UserAccessTrainingCount = "[API].[GET_GEN_UserAccessTrainingCount]";

        /// <summary>
        /// [API].[Insert_GEN_UserAccessTrainingCount]
        /// </summary>
        public const string Insert_GEN_UserAccessTrainingCount = "[API].[Insert_GEN_UserAccessTrainingCount]";
        
        /// <summary>
        /// [API].[GetExternalLearningIndividualReport]
        /// </summary>
        public const string GetExternalLearningIndividualReport = "[API].[GetExternalLearningIndividualReport]";

        /// <summary>
        /// [API].[GetLearningInterventionSalesReports]
        /// </summary>
        public const string GetLearningInterventionSalesReports = "[API].[GetLearningInterventionSalesReports]";

        /// <summary>
        /// [API].[GetDomainUserDataReviewReports]
        /// </summary>
        public const string GetDomainUserDataReviewReports = "[API].[GetDomainUserDataReviewReports]";

        /// <summary>
        /// [API].[GetUserDeviceInfoReport]
        /// </summary>
        public const string GetUserDeviceInfoReport = "[API].[GetUserDeviceInfoReport]";

        /// <summary>
        /// [API].[GetUserDeviceInfoReportCounts]
        /// </summary>
        public const string GetUserDeviceInfoReportCounts = "[API].[GetUserDeviceInfoReportCounts]";

        /// <summary>
        /// [API].[GetUserActiveDeactiveLogReports]
        /// </summary>
        public const string GetUserActiveDeactiveLogReports = "[API].[GetUserActiveDeactiveLogReports]";

        /// <summary>
        /// [API].[GetLIObjectChangeLogReport]
        /// </summary>
        public const string GetLIObjectChangeLogReport = "[API].[GetLIObjectChangeLogReport]";

        /// <summary>
        /// [API].[AddUserScormLogData]
        /// </summary>
        public const string SetUserScormLogData = "[API].[AddUserScormLogData]";

        /// <summary>
        /// [API].[GetArchiveCommunicationLogReport]
        /// </summary>
        public const string GetArchiveCommunicationLogReport = "[API].[GetArchiveCommunicationLogReport]";

        /// <summary>
        /// [API].[GetSyncedCourseReport]
        /// </summary>
        public const string GetSyncedCourseReport = "[API].[GetSyncedCourseReport]";

        /// <summary>
        /// [API].[GetNotSyncedCourseReport]
        /// </summary>
        public const string GetNotSyncedCourseReport = "[API].[GetNotSyncedCourseReport]";

        /// <summary>
        /// [API].[GetNotSyncedCourseErrorReport]
        /// </summary>
        public const string GetNotSyncedCourseErrorReport = "[API].[GetNotSyncedCourseErrorReport]";

        /// <summary>
        /// [API].[GetLearningContentStatusReport]
        /// </summary>
        public const string GetLearningContentStatusReport = "[API].[GetLearningContentStatusReport]";

        /// <summary>
        /// [API].[GetUserBasicInformationReport]
        /// </summary>
        public const string GetUserBasicInformationReport = "[API].[GetUserBasicInformationReport]";

        /// <summary>
        /// [API].[GetUserLeaveReport]
        /// </summary>
        public const string GetUserLeaveReport = "[API].[GetUserLeaveReport]";

        /// <summary>
        /// [API].[GetIntegrationClassIDReport]
        /// </summary>
        public const string GetIntegrationClassIDReport = "[API].[GetIntegrationClassIDReport]";

        /// <summary>
        /// [API].[GetDomainUserAuditReport]
        /// </summary>
        public const string GetDomainUserAuditReport = "[API].[GetDomainUserAuditReport]";

        /// <summary>
        /// [API].[GetDomainNonComplianceReport]
        /// </summary>
        public const string GetDomainNonComplianceReport = "[API].[GetDomainNonComplianceReport]";

        /// <summary>
        /// [API].[GetDomainStageStatisticsReport]
        /// </summary>
        public const string GetDomainStageStatisticsReport = "[API].[GetDomainStageStatisticsReport]";

        /// <summary>
        /// [API].[GetLearningObjectCountReport]
        /// </summary>
        public const string GetLearningObjectCountReport = "[API].[GetLearningObjectCountReport]";

        /// <summary>
        /// [API].[GetUserLearningBatchScoreReport]
        /// </summary>
        public const string GetUserLearningBatchScoreReport = "[API].[GetUserLearningBatchScoreReport]";

        /// <summary>
        /// [API].[GetUserLearningBatchFeedbackReport]
        /// </summary>
        public const string GetUserLearningBatchFeedbackReport = "[API].[GetUserLearningBatchFeedbackReport]";

        /// <summary>
        /// [API].[GetModuleIncontinenceDataCountReport]
        /// </summary>
        public const string GetModuleIncontinenceDataCountReport = "[API].[GetModuleIncontinenceDataCountReport]";

        /// <summary>
        /// [API].[GetDomainDataFileErrorLog]
        /// </summary>
        public const string GetDomainDataFileErrorLog = "[API].[GetDomainDataFileErrorLog]";

        /// <summary>
        /// [API].[GetDomainDataFileImportLog]
        /// </summary>
        public const string GetDomainDataFileImportLog = "[API].[GetDomainDataFileImportLog]";

        /// <summary>
        /// [API].[GetDomainDataFileTransferLog]
        /// </summary>
        public const string GetDomainDataFileTransferLog = "[API].[GetDomainDataFileTransferLog]";

        /// <summary>
        /// [API].[GetProviderContentImportLog]
        /// </summary>
        public const string GetProviderContentImportLog = "[API].[GetProviderContentImportLog]";

        /// <summary>
        /// [API].[GetLeftMenuReport]
        /// </summary>
        public const string GetLeftMenuReport = "[API].[GetLeftMenuReport]";

        /// <summary>
        /// [API].[GetUserCompetencyReport]
        /// </summary>
        public const string GetUserCompetencyReport = "[API].[GetUserCompetencyReport]";

        /// <summary>
        /// [API].[GetDomainUserCountReport]
        /// </summary>
        public const string GetDomainUserCountReport = "[API].[GetDomainUserCountReport]";

        /// <summary>
        /// [API].[GetDomainUserStatusReport]
        /// </summary>
        public const string GetDomainUserStatusReport = "[API].[GetDomainUserStatusReport]";

        /// <summary>
        /// [API].[GetUserMasterCompetencyReport]
        /// </summary>
        public const string GetUserMasterCompetencyReport = "[API].[GetUserMasterCompetencyReport]";

        /// <summary>
        /// [API].[GetUserCompetencyObjectReport]
        /// </summary>
        public const string GetUserCompetencyObjectReport = "[API].[GetUserCompetencyObjectReport]";

        /// <summary>
        /// [API].[GetCourseIndividualReport]
        /// </summary>
        public const string GetCourseIndividualReport = "[API].[GetCourseIndividualReport]";

        /// <summary>
        /// [API].[GetAssessmentIndividualReport]
        /// </summary>
        public const string GetAssessmentIndividualReport = "[API].[GetAssessmentIndividualReport]";

        /// <summary>
        /// [API].[GetAssessmentCategoryWiseReport]
        /// </summary>
        public const string GetAssessmentCategoryWiseReport = "[API].[GetAssessmentCategoryWiseReport]";

        /// <summary>
        /// [API].[GetClassroomTrainingIndividualReport]
        /// </summary>
        public const string GetClassroomTrainingIndividualReport = "[API].[GetClassroomTrainingIndividualReport]";

        /// <summary>
        /// [dbo].[GetLearningPathSummaryReport]
        /// </summary>
        public const string GetLearningPathSummaryReports = "[dbo].[GetLearningPathSummaryReport]";

        /// <summary>
        /// [API].[GetContentProviderUserActivityLog]
        /// </summary>
        public const string GetContentProviderUserActivityLog = "[API].[GetContentProviderUserActivityLog]";

        /// <summary>
        /// [API].[GetUserObjectAdminActivityLog]
        /// </summary>
        public const string GetUserObjectAdminActivityLog = "[API].[GetUserObjectAdminActivityLog]";

        /// <summary>
        /// [dbo].[GetLearningPathIndividualReports]
        /// </summary>
        public const string GetLearningPathIndividualReports = "[dbo].[GetLearningPathIndividualReports]";

        /// <summary>
        /// [API].[GetLibraryIndividualReport]
        /// </summary>
        public const string GetLibraryIndividualReport = "[API].[GetLibraryIndividualReport]";

        /// <summary>
        /// [API].[ManagePendingUserQueue]
        /// </summary>
        public const string ManagePendingUserQueue = "[API].[ManagePendingUserQueue]";

        /// <summary>
        /// [API].[ManagePendingAssignmentQueue]
        /// </summary>
        public const string ManagePendingAssignmentQueue = "[API].[ManagePendingAssignmentQueue]";

        /// <summary>
        /// [API].[ManagePendingReportQueue]
        /// </summary>
        public const string ManagePendingReportQueue = "[API].[ManagePendingReportQueue]";

        /// <summary>
        /// [API].[GetUserDetails]
        /// </summary>
        public const string GetUserDetails = "[API].[GetUserDetails]";

        /// <summary>
        /// [API].[CheckUserFieldValue]
        /// </summary>
        public const string CheckUserFieldValue = "[API].[CheckUserFieldValue]";

        /// <summary>
        /// [API].[AddModifyUser]
        /// </summary>
        public const string AddModifyUser = "[API].[AddModifyUser]";

        /// <summary>
        /// [API].[AddModifyUserToUserRelationship]
        /// </summary>
        public const string AddModifyUserToUserRelationship = "[API].[AddModifyUserToUserRelationship]";

        /// <summary>
        /// [API].[AddModifyUserFieldMapping]
        /// </summary>
        public const string AddModifyUserFieldMapping = "[API].[AddModifyUserFieldMapping]";

        /// <summary>
        /// [API].[AddModifyUserAudienceMapping]
        /// </summary>
        public const string AddModifyUserAudienceMapping = "[API].[AddModifyUserAudienceMapping]";

        /// <summary>
        /// [API].[GetUserFieldDataList]
        /// </summary>
        public const string GetUserFieldDataList = "[API].[GetUserFieldDataList]";

        /// <summary>
        /// [API].[GetUserList]
        /// </summary>
        public const string GetUserList = "[API].[GetUserList]";

        /// <summary>
        /// [API].[CheckUserIsExistOrNot]
        /// </summary>
        public const string CheckUserIsExistOrNot = "[API].[CheckUserIsExistOrNot]";

        /// <summary>
        /// [API].[GetUserDetail]
        /// </summary>
        public const string GetUserDetail = "[API].[GetUserDetail]";

        /// <summary>
        /// [API].[GetUserAuthorityList]
        /// </summary>
        public const string GetUserAuthorityList = "[API].[GetUserAuthorityList]";

        /// <summary>
        /// [API].[GetReportingUserList]
        /// </summary>
        public const string GetReportingUserList = "[API].[GetReportingUserList]";

        /// <summary>
        /// [API].[ActiveDeActiveUserList]
        /// </summary>
        public const string ActiveDeActiveUserList = "[API].[ActiveDeActiveUserList]";

        /// <summary>
        /// [API].[UserRequestedTrainings]
        /// </summary>
        public const string UserRequestedTrainings = "[API].[UserRequestedTrainings]";

        /// <summary>
        /// [API].[GetDistributorDetails]
        /// </summary>
        public const string GetDistributorDetails = "[API].[GetDistributorDetails]";

        /// <summary>
        /// [API].[RequestPassword]
        /// </summary>
        public const string RequestPassword = "[API].[RequestPassword]";

        /// <summary>
        /// [API].[AddModifyUserMasterFieldData]
        /// </summary>
        public const string SP_AddModifyUserMasterFieldData = "[API].[AddModifyUserMasterFieldData]";

        #region COMMUNICATION
        /// <summary>
        /// [Communication].[CreateUpdate_Modes_V2]
        /// </summary>
        public const string createUpdateMode = "[Communication].[CreateUpdate_Modes_V2]"; 

        /// <summary> 
        /// [Communication].[GetAllRecords_Modes_V2] 
        /// </summary> 
        public const string GetModes = "[Communication].[GetAllRecords_Modes_V2]";

        /// <summary> 
        /// [Communication].[DeleteExistModeRecord_Modes_V2] 
        /// </summary> 
        public const string DeleteMode = "[Communication].[DeleteExistModeRecord_Modes_V2]";

        /// <summary> 
        /// [Communication].[CreateUpdate_Categories_V2] 
        /// </summary> 
        public const string createUpdateCategories = "[Communication].[CreateUpdate_Categories_V2]";

        /// <summary> 
        /// [Communication].[DeleteExistModeRecord_Categories_V2] 
        /// </summary>  
        public const string DeleteCategories = "[Communication].[DeleteExistModeRecord_Categories_V2]";

         /// <summary>
        /// [Communication].[GetAllRecords_Categories_V2]
        /// </summary>
        public const string GetCategories = "[Communication].[GetAllRecords_Categories_V2]"; 

        /// <summary>
        /// [dbo].[GetAllModuleName_V2]
        /// </summary>
        public const string GetAllModuleName = "[dbo].[GetAllModuleName_V2]"; 

        /// <summary>
        /// [dbo].[GetAllRecords_GenModules_V2]
        /// </summary> 
        public const string GetAllGenModules = "[dbo].[GetAllRecords_GenModules_V2]";

        /// <summary>
        /// [dbo].[CreateUpdate_GenModules_V2]
        /// </summary>
        public const string createUpdateGenModules = "[dbo].[CreateUpdate_GenModules_V2]";

        /// <summary>
        /// [dbo].[Delete_GenModules_V2]
        /// </summary>
        public const string DeleteGenModules = "[dbo].[Delete_GenModules_V2]";

        /// <summary>
        /// [Communication].[CreateUpdate_APIDetails_V2]
        /// </summary> 
        public const string createUpdateAPIDetails = "[Communication].[CreateUpdate_APIDetails_V2]";

        /// <summary>
        /// [Communication].[Delete_APIDetails_V2]
        /// </summary> 
        public const string DeleteAPIDetails = "[Communication].[Delete_APIDetails_V2]";

        /// <summary> 
        /// [Communication].[GetAllRecord_APIDetails_V2] 
        /// </summary> 
        public const string GetAllAPIDetails = "[Communication].[GetAllRecord_APIDetails_V2]";

        /// <summary> 
        /// [Communication].[CreateUpdate_Signatures_V2] 
        /// </summary> 
        public const string createUpdateSignatures = "[Communication].[CreateUpdate_Signatures_V2]";

        /// <summary> 
        /// [Communication].[GetAllRecords_Signatures_V2] 
        /// </summary> 
        public const string GetAllSignatures = "[Communication].[GetAllRecords_Signatures_V2]";

        /// <summary> 
        /// [Communication].[Delete_Signatures_V2] 
        /// </summary> 
        public const string DeleteSignatures = "[Communication].[Delete_Signatures_V2]";

        /// <summary> 
        /// [Communication].[CreateUpdate_Templates_V2] 
        /// </summary> 
        public const string createUpdateTemplates = "[Communication].[CreateUpdate_Templates_V2]";

        /// <summary> 
        /// [Communication].[Create_Update_Templates_V2] 
        /// </summary> 
        public const string create_Update_Templates = "[Communication].[Create_Update_Templates_V2]";

        /// <summary>
        /// [Communication].[GetAllRecord_Templates_V2]
        /// </summary>
        public const string GetAllTemplates = "[Communication].[GetAllRecord_Templates_V2]";

        /// <summary> 
        /// [Communication].[Delete_TEMPLATES_V2] 
        /// </summary>
        public const string DeletelTemplates = "[Communication].[Delete_TEMPLATES_V2]";

        /// <summary>
        /// [Communication].[Template_GetStaticToCcBccKeys]
        /// </summary>
        public const string GetStaticToCcBccKeys = "[Communication].[Template_GetStaticToCcBccKeys]";

        /// <summary> 
        /// [Communication].[CreateUpdate_TemplateCategoryMapping_V2] 
        /// </summary> 
        public const string TemplateCategoryMapping = "[Communication].[CreateUpdate_TemplateCategoryMapping_V2]";

        /// <summary> 
        /// [Communication].[GetAllRecord_TemplateCategoryMapping_V2] 
        /// </summary> 
        public const string GetAllRecordTemplateCategoryMapping = "[Communication].[GetAllRecord_TemplateCategoryMapping_V2]";

        /// <summary> 
        /// [Communication].[Delete_TemplateCategoryMapping_V2]
        /// </summary> 
        public const string DeletelTemplateCategoryMapping = "[Communication].[Delete_TemplateCategoryMapping_V2]";

        /// <summary> 
        /// [dbo].[CreateUpdate_GenEvents_V2] 
        /// </summary> 
        public const string createUpdateGenEvents = "[dbo].[CreateUpdate_GenEvents_V2]";

        /// <summary> 
        /// [dbo].[Delete_GenEvents_V2] 
        /// </summary> 
        public const string DeleteGenEvents = "[dbo].[Delete_GenEvents_V2]";

        /// <summary>
        /// [dbo].[GetAllRecord_GenEvents_V2]
        /// </summary>
        public const string GetAllRecordGenEvents = "[dbo].[GetAllRecord_GenEvents_V2]";

        /// <summary>
        /// [Communication].[CreateUpdate_SenderEmails_V2]
        /// </summary>
        public const string createUpdateSenderEmails = "[Communication].[CreateUpdate_SenderEmails_V2]";

        /// <summary>
        /// [Communication].[Delete_SenderEmails_V2]
        /// </summary>
        public const string DeleteSenderEmails = "[Communication].[Delete_SenderEmails_V2]";

        /// <summary>
        /// [Communication].[GetAllRecord_SenderEmails_V2]
        /// </summary>
        public const string GetAllSenderEmails = "[Communication].[GetAllRecord_SenderEmails_V2]";
        /// <summary>
        /// [Communication].[ApiDetails_ServiceProviders]
        /// </summary>
        public const string GetServiceProviders = "[Communication].[ApiDetails_ServiceProviders]";


        /// <summary>
        /// [Communication].[GetTemplatesList_UsingFilter]
        /// </summary>
        public const string GetAllTemplatesUsingFilters = "[Communication].[GetTemplatesList_UsingFilter]";


        /// <summary>
        /// [Communication].[ManageTemplateLayout]
        /// </summary>
        public const string ManageTemplateLayout = "[Communication].[ManageTemplateLayout]";

        /// <summary>
        /// [Communication].[Manage_Services]
        /// </summary>
        public const string Manage_Services = "[Communication].[Manage_Services]";

        /// <summary>
        /// [Communication].[Manage_Communication_Queue]
        /// </summary>
        public const string ManageCommunicationQueue = "[Communication].[Manage_Communication_Queue]";


        /// <summary>
        /// [Communication].[MANAGE_SERVICEMANAGER]
        /// </summary>
        public const string Manage_Servicemanager = "[Communication].[MANAGE_SERVICEMANAGER]";

        /// <summary>
        /// [dbo].[ManageFormViewTypes]
        /// </summary>
        public const string GetFormViewTypes = "[dbo].[ManageFormViewTypes]";

        /// <summary>
        /// [Communication].[Manage_BlackAndWhiteListUsersAndDomain]
        /// </summary>
        public const string Manage_BlackAndWhiteListUsersAndDomain = "[Communication].[Manage_BlackAndWhiteListUsersAndDomain]";

        /// <summary>
        /// [dbo].[SP_GetVersionList]
        /// </summary>
        public const string GetAllVersions = "[dbo].[SP_GetVersionList]";


        /// <summary>
        /// [Communication].[UserUnsubscriptionBulkImport]
        /// </summary>
        public const string UserUnsubscriptionBulkImport = "[Communication].[UserUnsubscriptionBulkImport]";

        /// <summary>
        /// [Communication].[Get_AllTemplates_Version]
        /// </summary>
        public const string Get_AllTemplates_Version = "[Communication].[Get_AllTemplates_Version]";

        /// <summary>
        /// [Communication].[Events_List]
        /// </summary>
        public const string EventsList = "[Communication].[Events_List]";

        /// <summary>
        /// [Communication].[Manage_User_Unsubscription]
        /// </summary>
        public const string ManageUserUnsubscription = "[Communication].[Manage_User_Unsubscription]";

        /// <summary>
        /// [DBO].[AttachProcessFormToEnquiry]
        /// </summary>
        public const string AttachProcessFormToEnquiry = "[DBO].[AttachProcessFormToEnquiry]";

        /// <summary>
        /// [Communication].[Get_StaticKeys_For_ExcelExport]
        /// </summary>
        public const string Get_StaticKeys_For_ExcelExport = "[Communication].[Get_StaticKeys_For_ExcelExport]";

        /// <summary>
        /// [Communication].[Get_TemplateKeys_For_ExcelExport]
        /// </summary>
        public const string Get_TemplateKeys_For_ExcelExport = "[Communication].[Get_TemplateKeys_For_ExcelExport]";

        /// <summary>
        /// [Communication].[Import_Gen_StaticKeys_Data]
        /// </summary>
        public const string Import_Gen_StaticKeys_Data = "[Communication].[Import_Gen_StaticKeys_Data]";

        /// <summary>
        /// [Communication].[USP_ExportDomainTemplates]
        /// </summary>
        public const string USP_ExportDomainTemplates = "[Communication].[USP_ExportDomainTemplates]";

        /// <summary>
        /// [Communication].[USP_ExportTemplateKeys]
        /// </summary>
        public const string USP_ExportTemplateKeys = "[Communication].[USP_ExportTemplateKeys]";

        /// <summary>
        /// [dbo].[USP_ExportEvents]
        /// </summary>
        public const string USP_ExportEvents = "[dbo].[USP_ExportEvents]";

        /// <summary>
        /// [Communication].[USP_ImportTemplates]
        /// </summary>
        public const string USP_ImportTemplates = "[Communication].[USP_ImportTemplates]";

        /// <summary>
        /// [Communication].[USP_ImportDomainTemplates]
        /// </summary>
        public const string USP_ImportDomainTemplates = "[Communication].[USP_ImportDomainTemplates]";

        /// <summary>
        /// [Communication].[USP_ImportTemplateKeys]
        /// </summary>
        public const string USP_ImportTemplateKeys = "[Communication].[USP_ImportTemplateKeys]";

        /// <summary>
        /// [dbo].[USP_ImportEvents]
        /// </summary>
        public const string USP_ImportEvents = "[dbo].[USP_ImportEvents]";

        /// <summary>
        /// [Communication].[GetAllRecords_Unsubscription]
        /// </summary>
        public const string GetAllRecords_Unsubscription  = "[Communication].[GetAllRecords_Unsubscription]";

        /// <summary>
        /// [Communication].[Manage_UserAndAudienceUnsubscription]
        /// </summary>
        public const string Manage_UserAndAudienceUnsubscription  = "[Communication].[Manage_UserAndAudienceUnsubscription]";

        /// <summary>
        /// [Communication].[Delete_UserAudienceUnsubscription]
        /// </summary>
        public const string Delete_UserAudienceUnsubscription  = "[Communication].[Delete_UserAudienceUnsubscription]";

        /// <summary>
        ///   [Communication].[Create_Update_CustomTemplates_V2] 
        /// </summary>
        public const string Create_Update_CustomTemplates_V2  = "[Communication].[Create_Update_CustomTemplates_V2]";

        /// <summary>
        ///   [Communication].[UserUnSubscribe] 
        /// </summary> 
        public const string UserUnsubscribe = "[Communication].[UserUnSubscribe]";

        /// <summary>
        ///   [Communication].[User_Unsubscription_List] 
        /// </summary> 
        public const string UserUnsubscriptionList = "[Communication].[User_Unsubscription_List]";

        /// <summary>
        /// [Communication].[CreateUpdate_BusinessRequirements_V2]
        /// </summary>
        public const string createUpdateBusinessRequirements = "[Communication].[CreateUpdate_BusinessRequirements_V2]";

        /// <summary>
        /// [Communication].[Delete_BusinessRequirements_V2]
        /// </summary>
        public const string DeleteBusinessRequirements = "[Communication].[Delete_BusinessRequirements_V2]";

        /// <summary>
        /// [Communication].[GetAllRecord_BusinessRequirements_V2]
        /// </summary>
        public const string GetAllBusinessRequirements = "[Communication].[GetAllRecord_BusinessRequirements_V2]";

        /// <summary>
        /// [Communication].[CreateUpdate_TestCases_V2]
        /// </summary>
        public const string createUpdateTestCases = "[Communication].[CreateUpdate_TestCases_V2]";

        /// <summary>
        /// [Communication].[Delete_TestCases_V2]
        /// </summary>
        public const string DeleteTestCases = "[Communication].[Delete_TestCases_V2]";

        /// <summary>
        /// [Communication].[GetAllRecord_TestCases_V2]
        /// </summary>
        public const string GetAllTestCases = "[Communication].[GetAllRecord_TestCases_V2]";

        /// <summary>
        /// [Communication].[CreateUpdate_TemplateKeys_V2]
        /// </summary>
        public const string createUpdateTemplateKeys = "[Communication].[CreateUpdate_TemplateKeys_V2]";

        /// <summary>
        /// [Communication].[GetAllRecord_TemplateKeys_V2]
        /// </summary>
        public const string GetAllTemplateKeys = "[Communication].[GetAllRecord_TemplateKeys_V2]";

        /// <summary>
        /// [Communication].[Delete_TemplateKeys_V2]
        /// </summary>
        public const string DeleteTemplateKeys = "[Communication].[Delete_TemplateKeys_V2]";

        /// <summary>
        /// [Communication].[Insert_TemplateKeyValues_V2]
        /// </summary>
        public const string InsertTemplateKeyValues = "[Communication].[Insert_TemplateKeyValues_V2]";

        /// <summary>
        /// [Communication].[Insert_SignatureValues_V2]
        /// </summary>
        public const string InsertSignatureValues = "[Communication].[Insert_SignatureValues_V2]";

        /// <summary>
        /// [Communication].[USP_ExportTemplates]
        /// </summary>
        public const string USP_ExportTemplates = "[Communication].[USP_ExportTemplates]";

        /// <summary>
        /// [Communication].[Manage_EventTriggers]
        /// </summary>
        public const string ManageEventTriggers = "[Communication].[Manage_EventTriggers]";


        /// <summary>
        /// [API].[CommunicationErrorQueue]
        /// </summary>
        public const string CommunicationErrorQueue = "[API].[CommunicationErrorQueue]";

        /// <summary>
        /// [API].[ReSendErrorQueue]
        /// </summary>
        public const string ReSendErrorQueue = "[API].[ReSendErrorQueue]";

        /// <summary>
        /// [Campaign].[USP_GetCampaignData]
        /// </summary>
        public const string GetCampaignData = "[Campaign].[USP_GetCampaignData]";

        /// <summary>
        /// [Campaign].[USP_GetAudienceAnalyticalData]
        /// </summary>
        public const string GetAnalyticalData = "[Campaign].[USP_GetAudienceAnalyticalData]";

        /// <summary>
        /// [Campaign].[USP_GetTemplateBody]
        /// </summary>
        public const string GetTemplateBody = "[Campaign].[USP_GetTemplateBody]";

        /// <summary>
        /// [Campaign].[USP_ResendCampaignToPendingAudience]
        /// </summary>
        public const string ResendCampaignToPendingAudience = "[Campaign].[USP_ResendCampaignToPendingAudience]";
        /// <summary>
        /// [Campaign].[USP_GetCampaignName]
        /// </summary>
        public const string GetCampaignName = "[Campaign].[USP_GetCampaignName]";

        /// <summary>
        /// [Campaign].[USP_GetCampaignAudienceForMailEvents]
        /// </summary>
        public const string GetCampaignAudienceForMailEvents = "[Campaign].[USP_GetCampaignAudienceForMailEvents]";

        /// <summary>
        /// [Communication].[GetUserdetails]
        /// </summary>
        public const string GetUserdetails = "[Communication].[GetUserdetails]";

        /// <summary>
        /// [Communication].[USP_AddInAppNotification]
        /// </summary>
        public const string AddInAppNotification = "[Communication].[USP_AddInAppNotification]";

        /// <summary>
        /// [Communication].[USP_CheckForUserUnsubscription]
        /// </summary>
        public const string CheckForUserUnsubscription = "[Communication].[USP_CheckForUserUnsubscription]";

        /// <summary>
        /// [Communication].[USP_GetTemplatesForApproval]
        /// </summary>
        public const string GetTemplatesForApproval  = "[Communication].[USP_GetTemplatesForApproval]";

        /// <summary>
        /// [Communication].[USP_ApproveDomainTemplate]
        /// </summary>
        public const string ApproveDomainTemplate  = "[Communication].[USP_ApproveDomainTemplate]";
        /// <summary>
        /// [Communication].[CampaignMaster]
        /// </summary>
        public const string CampaignMaster  = "[Communication].[CampaignMaster]";

        /// <summary>
        /// [Communication].[GetCampaignMaster]
        /// </summary>
        public const string GetCampaignMaster  = "[Communication].[GetCampaignMaster]";

        /// <summary>
        /// [Communication].[GetCampaignThreads]
        /// </summary>
        public const string GetCampaignThreads  = "[Communication].[GetCampaignThreads]";

        /// <summary>
        /// [Communication].[USP_GetDomainThreads]
        /// </summary>
        public const string USP_GetDomainThreads = "[Communication].[USP_GetDomainThreads]";

        /// <summary>
        /// [dbo].[USP_GetAnnouncementTriggerNames]
        /// </summary>
        public const string GetAnnouncementTriggerNames  = "[dbo].[USP_GetAnnouncementTriggerNames]";

        /// <summary>
        /// [dbo].[USP_GetTemplateKeyCategory]
        /// </summary>
        public const string GetTemplateKeyCategory  = "[dbo].[USP_GetTemplateKeyCategory]";

        /// <summary>
        /// [Campaign].[GetMasterThread]
        /// </summary>
        public const string GetMasterThread = "[Campaign].[GetMasterThread]";

        /// <summary>
        /// [dbo].[USP_TriggerEventForAudience]
        /// </summary>
        public const string TriggerEventForAudience = "[dbo].[USP_TriggerEventForAudience]";

        /// <summary>
        /// [Mailgun].[GetDomain]
        /// </summary>
        public const string GetMailgunDomain = "[Mailgun].[GetDomain]";

        /// <summary>
        /// [Mailgun].[AddSuppression]
        /// </summary>
        public const string AddSuppression = "[Mailgun].[AddSuppression]";
        #endregion
        #region API TEST
        /// <summary>
        /// [API].[ManageFormPdfReport]
        /// </summary>
        public const string ManageFormPdfReport = "[API].[ManageFormPdfReport]";

        /// <summary>
        /// [API].[AddModifyInvalidRecipients]
        /// </summary>
        public const string AddModifyInvalidRecipients = "[API].[AddModifyInvalidRecipients]";
        /// <summary>
        /// [dbo].[USP_ManageMediaAsset]
        /// </summary>
        public const string SP_ManageMediaAsset = "[dbo].[USP_ManageMediaAsset]";

        /// <summary>
        /// [dbo].[GetTrainingBatchDetails]
        /// </summary>
        public const string GetTrainingBatchDetails_V2 = "[dbo].[GetTrainingBatchDetails]";

        /// <summary>
        /// [API].[GetSupportManagerDetailsById]
        /// </summary>
        public const string GetSupportManagerDetailsById = "[API].[GetSupportManagerDetailsById]";

        /// <summary>
        /// [DBO].[ManageFormName]
        /// </summary>
        public const string ManageFormName = "[DBO].[ManageFormName]";

        /// <summary>
        /// [DBO].[ManageFormSection]
        /// </summary>
        public const string ManageFormSection = "[DBO].[ManageFormSection]";

        /// <summary>
        /// [DBO].[FormSectionList]
        /// </summary>
        public const string FormSectionList = "[DBO].[FormSectionList]";

        /// <summary>
        /// [DBO].[FormNameWithSectionVersionList]
        /// </summary>
        public const string FormNameWithSectionVersionList = "[DBO].[FormNameWithSectionVersionList]";

        /// <summary>
        /// [DBO].[ActiveDeactiveDeleteForm]
        /// </summary>
        public const string activeDeactiveDeleteForm = "[DBO].[ActiveDeactiveDeleteForm]";

        /// <summary>
        /// [dbo].[ControlSettingTypeList]
        /// </summary>
        public const string ControlSettingTypeList = "[dbo].[ControlSettingTypeList]";

        /// <summary>
        /// [dbo].[AddModifyControlSettingType]
        /// </summary>
        public const string AddModifyControlSettingType = "[dbo].[AddModifyControlSettingType]";

        /// <summary>
        /// [dbo].[USP_UserDashboardDateFilters]
        /// </summary>
        public const string SP_UserDashboardDateFilters = "[dbo].[USP_UserDashboardDateFilters]";

        /// <summary>
        /// [dbo].[ManageControlTypeSetting]
        /// </summary>
        public const string ManageControlTypeSetting = "[dbo].[ManageControlTypeSetting]";

        /// <summary>
        /// [dbo].[AllowDisallowUserFormDashboardSettings]
        /// </summary>
        public const string AllowDisallowUserFormDashboardSettings = "[dbo].[AllowDisallowUserFormDashboardSettings]";

        /// <summary>
        /// [dbo].[AvailableControlSettingSequence]
        /// </summary>
        public const string AvailableControlSettingSequence = "[dbo].[AvailableControlSettingSequence]";

        /// <summary>
        /// [dbo].[UserFormDashboardSettingsList]
        /// </summary>
        public const string UserFormDashboardSettingsList = "[dbo].[UserFormDashboardSettingsList]";

        /// <summary>
        /// [dbo].[ValidateControlSettingIdentifier]
        /// </summary>
        public const string ValidateControlSettingIdentifier = "[dbo].[ValidateControlSettingIdentifier]";

        /// <summary>
        /// [dbo].[Add_Gen_KeyLanguageMappings]
        /// </summary>
        public const string Add_Gen_KeyLanguageMappings = "[dbo].[Add_Gen_KeyLanguageMappings]";

        /// <summary>
        /// [dbo].[ValidateControlSettingSequence]
        /// </summary>
        public const string ValidateControlSettingSequence = "[dbo].[ValidateControlSettingSequence]";

        /// <summary>
        /// [dbo].[USP_ManageControlType]
        /// </summary>
        public const string SP_ManageControlType = "[dbo].[USP_ManageControlType]"; 

        /// <summary> 
        /// [dbo].[ControlSettingsList] 
        /// </summary> 
        public const string ControlSettingsList = "[dbo].[ControlSettingsList]";


        /// <summary>
        ///[dbo].[GetFormFieldCategoryWithSubScales]
        /// </summary>
        public const string GetFormFieldCategoryWithSubScales = "[dbo].[GetFormFieldCategoryWithSubScales]";

        /// <summary>
        /// [dbo].[AllowDisallowSettings]
        /// </summary>
        public const string AllowDisallowSettings = "[dbo].[AllowDisallowSettings]";

        /// <summary>
        /// [dbo].[ManageFormStatus]
        /// </summary>
        public const string ManageFormStatus = "[dbo].[ManageFormStatus]";

        /// <summary>
        /// [dbo].[USP_Fetch_languageTranslation]
        /// </summary>
        public const string USP_Fetch_languageTranslation = "[dbo].[USP_Fetch_languageTranslation]";

        /// <summary>
        /// [dbo].[UpdateSectionFieldOptionSequences]
        /// </summary>
        public const string UpdateSectionFieldOptionSequences = "[dbo].[UpdateSectionFieldOptionSequences]";

        /// <summary>
        /// [dbo].[ManageFormType]
        /// </summary>
        public const string ManageFormType = "[dbo].[ManageFormType]";

        /// <summary>
        /// [dbo].[USP_GetFormProcess]
        /// </summary>
        public const string USP_GetFormProcess = "[dbo].[USP_GetFormProcess]";

        /// <summary>
        /// [dbo].[ManageFormModules]
        /// </summary>
        public const string ManageFormModules = "[dbo].[ManageFormModules]";


        /// <summary>
        /// [dbo].[USP_GetUserFormDashboardSettingParamValue]
        /// </summary>
        public const string SP_GetUserFormDashboardSettingParamValue = "[dbo].[USP_GetUserFormDashboardSettingParamValue]";

        /// <summary>
        /// [dbo].[USP_SaveUserFormDashboardSettingParamValue]
        /// </summary>
        public const string SP_SaveUserFormDashboardSettingParamValue = "[dbo].[USP_SaveUserFormDashboardSettingParamValue]";

        /// <summary>
        /// [API].[GetCompanyFieldDetails]
        /// </summary>
        public const string GetCompanyFieldDetails = "[API].[GetCompanyFieldDetails]";
        #endregion
        #region Payment Log


        /// <summary>
        /// [API].[updatepaymentlog]
        /// </summary>
        public const string updatepaymentlog = "[API].[updatepaymentlog]";

        /// <summary>
        /// [API].[paymentstatus]
        /// </summary>
        public const string paymentstatus = "[API].[paymentstatus]";

        /// <summary>
        /// [API].[GetPaymentLog]
        /// </summary>
        public const string getpaymentlog = "[API].[GetPaymentLog]";
        #endregion
        #region WEBHOOK IMPLEMENTATION
        /// <summary>
        /// [API].[UpdateWebhookPendingTransaction]
        /// </summary>
        public const string UpdateWebhookPendingTransaction = "[API].[UpdateWebhookPendingTransaction]";

        /// <summary>
        /// [API].[GetWebhookPendingUserObjectTransaction]
        /// </summary>
        public const string GetWebhookPendingUserObjectTransaction = "[API].[GetWebhookPendingUserObjectTransaction]";
        #endregion
        #region BOT SETTING
        /// <summary>
        /// [API].[AddModifyAPIConfiguration]
        /// </summary>
        public const string AddModifyAPIConfiguration = "[API].[AddModifyAPIConfiguration]";

        /// <summary>
        /// [API].[GetAPIConfigurationList]
        /// </summary>
        public const string GetAPIConfigurationList = "[API].[GetAPIConfigurationList]";

        /// <summary>
        /// [API].[ManageAPIConfiguration]
        /// </summary>
        public const string ManageAPIConfiguration = "[API].[ManageAPIConfiguration]";
        #endregion

        #region KMS
        /// <summary>
        /// [dbo].[Get_LMS_Topic_Hierarchy]
        /// </summary>
        public const string Get_LMS_Topic_Hierarchy = "[dbo].[Get_LMS_Topic_Hierarchy]";
        #endregion

        #region ASSIGNMENT
        /// <summary>
        /// [dbo].[Get_ASS_Assignment_Count]
        /// </summary>
        public const string Get_ASS_Assignment_Count = "[dbo].[Get_ASS_Assignment_Count]";

        /// <summary>
        /// [dbo].[Manage_ASS_UserAssignment_Attachment]
        /// </summary>
        public const string Manage_ASS_UserAssignment_Attachment = "[dbo].[Manage_ASS_UserAssignment_Attachment]";

        /// <summary>
        /// [dbo].[Manage_ASS_UserAssignment_Status]
        /// </summary>
        public const string Manage_ASS_UserAssignment_Status = "[dbo].[Manage_ASS_UserAssignment_Status]";

        /// <summary>
        /// [dbo].[Get_ASS_UserAndAssignment_Mapping]
        /// </summary>
        public const string Get_ASS_UserAndAssignment_Mapping = "[dbo].[Get_ASS_UserAndAssignment_Mapping]";
        #endregion

        #region VIRTUAL CLASS ROOM TRAINING
        /// <summary>
        /// [API].[GetVirtualClassRoomTrainingList]
        /// </summary>
        public const string GetVirtualClassRoomTrainingList = "[API].[GetVirtualClassRoomTrainingList]";

        /// <summary>
        /// [API].[GetVirtualClassRoomSessionDetails]
        /// </summary>
        public const string GetVirtualClassRoomSessionDetails = "[API].[GetVirtualClassRoomSessionDetails]";

        /// <summary>
        /// [API].[SetVCDownloadRecordingRequest]
        /// </summary>
        public const string SetVCDownloadRecordingRequest = "[API].[SetVCDownloadRecordingRequest]";
        #endregion

        #region Training Diagnostics
        /// <summary>
        /// [API].[GetTrainerWiseFeedbackDetails]
        /// </summary>
        public const string GetTrainerWiseFeedbackDetails = "[API].[GetTrainerWiseFeedbackDetails]";
        #endregion

        #region Target Audience Filter
        /// <summary>
        /// [API].[TargetAudienceFilterData]
        /// </summary>
        public const string TargetAudienceFilterData = "[API].[TargetAudienceFilterData]";

        /// <summary>
        /// [dbo].[USP_ExportAudienceUsers]
        /// </summary>
        public const string ExportAudienceUsers = "[dbo].[USP_ExportAudienceUsers]";


        /// <summary>
        /// [API].[TargetAudienceFilter]
        /// </summary>
        public const string TargetAudienceFilter = "[API].[TargetAudienceFilter]";
        #endregion

        #region GEN-COMPANMASTER
        /// <summary>
        /// [API].[GetCompanyMasterDetails]
        /// </summary>
        public const string GetCompanyMasterDetails = "[API].[GetCompanyMasterDetails]";

        /// <summary>
        /// [API].[GetUserMasterDetails]
        /// </summary>
        public const string GetUserMasterDetails = "[API].[GetUserMasterDetails]";
        #endregion

        #region Chat Bot Settings
        /// <summary>
        /// [API].[GetChatAssistantIDByModuleURL]
        /// </summary>
        public const string GetChatAssistantIDByModuleURL = "[API].[GetChatAssistantIDByModuleURL]";

        /// <summary>
        /// [chatbot].[ManageChatAssistatntKeyConfig]
        /// </summary>
        public const string ManageChatAssistatntKeyConfig1 = "[chatbot].[ManageChatAssistatntKeyConfig]";

        #endregion

        #region Domain Email
        /// <summary>
        /// [dbo].[SP_GetDomainEmailConfiguration]
        /// </summary>
        public const string SP_GetDomainEmailConfiguration = "[dbo].[SP_GetDomainEmailConfiguration]";
        #endregion

        #region GAME
        /// <summary>
        /// [API].[GetPlayerGameStatus]
        /// </summary>
        public const string GetPlayerGameStatus = "[API].[GetPlayerGameStatus]";

        /// <summary>
        /// [API].[SetPlayerGameStatus]
        /// </summary>
        public const string SetPlayerGameStatus = "[API].[SetPlayerGameStatus]";
        #endregion

        #region ClickAudio
        /// <summary>
        /// [dbo].[USP_ManageFolder]
        /// </summary>
        public const string ManageFolder = "[dbo].[USP_ManageFolder]";

        /// <summary>
        /// [dbo].[USP_GetFolders]
        /// </summary>
        public const string GetFolders = "[dbo].[USP_GetFolders]";

        /// <summary>
        /// [dbo].[USP_ManageNote]
        /// </summary>
        public const string ManageNote = "[dbo].[USP_ManageNote]";

        /// <summary>
        /// [dbo].[USP_SaveNoteUserFlag]
        /// </summary>
        public const string SaveNoteUserFlag = "[dbo].[USP_SaveNoteUserFlag]";

        /// <summary>
        /// [dbo].[USP_GetUserNotes]
        /// </summary>
        public const string GetUserNotes = "[dbo].[USP_GetUserNotes]";

        /// <summary>
        /// [dbo].[USP_SaveSuggestion]
        /// </summary>
        public const string SaveSuggestion = "[dbo].[USP_SaveSuggestion]";

        /// <summary>
        /// [dbo].[USP_GetUserSuggestions]
        /// </summary>
        public const string GetUserSuggestion = "[dbo].[USP_GetUserSuggestions]";

        /// <summary>
        /// [dbo].[USP_SaveFolderUserFlag]
        /// </summary>
        public const string SaveFolderUserFlag = "[dbo].[USP_SaveFolderUserFlag]";
        #endregion

        #region GamiFication

        /// <summary>
        /// [API].[SetUserGameKeyValues]
        /// </summary>
        public const string SetUserGameKeyValues = "[API].[SetUserGameKeyValues]";

        /// <summary>
        /// [API].[SetLearningPathObjectStatus]
        /// </summary>
        public const string SetLearningPathObjectStatus = "[API].[SetLearningPathObjectStatus]";

        /// <summary>
        /// [API].[GetLearningPathObjectStatus]
        /// </summary>
        public const string GetLearningPathObjectStatus = "[API].[GetLearningPathObjectStatus]";
        #endregion

        #region AI talk
        /// <summary>
        /// [chatbot].[Manageconversations]
        /// </summary>
        public const string Manageconversations = "[chatbot].[Manageconversations]";

        /// <summary>
        /// [chatbot].[GetUserChatConversationReport]
        /// </summary>
        public const string GetUserChatConversationReport = "[chatbot].[GetUserChatConversationReport]";

        /// <summary>
        /// [API].[GetChatHistory]
        /// </summary>
        public const string GetChatHistory = "[API].[GetChatHistory]";

        /// <summary>
        /// [API].[GetChatHistorySessionDataByKey]
        /// </summary>
        public const string GetChatHistorySessionDataByKey = "[API].[GetChatHistorySessionDataByKey]";

        /// <summary>
        /// [API].[InsertOrUpdateChatHistorySessionData]
        /// </summary>
        public const string InsertOrUpdateChatHistorySessionData = "[API].[InsertOrUpdateChatHistorySessionData]";

        /// <summary>
        /// [API].[DeleteChatHistory]
        /// </summary>
        public const string DeleteChatHistory = "[API].[DeleteChatHistory]";

        /// <summary>
        /// [chatbot].[ManageAssistantKeyConfigAttachement]
        /// </summary>
        public const string ManageAssistantKeyConfigAttachement = "[chatbot].[ManageAssistantKeyConfigAttachement]";
        #endregion


        #region Enquiry ManageDecisionTree Manage
        /// <summary>
        /// [dbo].[ManageDecisionTree]
        /// </summary>
        public const string ManageDecisionTree = "[dbo].[ManageDecisionTree]";

        #endregion


        #region PORTALPERMISSIONS
        /// <summary>
        /// [dbo].[SaveApiLog]
        /// </summary>
        public const string SaveApiLog = "[dbo].[SaveApiLog]";

        /// <summary>
        /// [dbo].[ManageUserPotalPermission]
        /// </summary>
        public const string ManageUserPotalPermission =  "[dbo].[ManageUserPotalPermission]";

        /// <summary>
        /// [dbo].[AddModifyUserEmailTemplatePermissions]
        /// </summary>
        public const string AddModifyUserEmailTemplatePermissions = "[dbo].[AddModifyUserEmailTemplatePermissions]";

        /// <summary>
        /// [dbo].[GetUserTypePotalPermission]
        /// </summary>
        public const string GetUserTypePotalPermission = "[dbo].[GetUserTypePotalPermission]";

        #endregion

        #region ASSIGNMENT COUNT
        /// <summary>
        /// [dbo].[Get_ASS_Assignment_Details]
        /// </summary>
        public const string Get_ASS_Assignment_Details = "[dbo].[Get_ASS_Assignment_Details]";
        #endregion

        #region [ASSESSMENT ATTEMPT HISTORY]
        /// <summary>
        /// [API].[GetAssessmentAttemptHistory]
        /// </summary>
        public const string GetAssessmentAttemptHistory = "[API].[GetAssessmentAttemptHistory]";
        #endregion

        #region Payment Status
        /// <summary>
        /// [API].[SetUserOrderStatus]
        /// </summary>
        public const string SetUserOrderStatus = "[API].[SetUserOrderStatus]";
        #endregion


        #region Assessment

        /// <summary>
        ///[API].[GetUserAssignedSurvey]
        /// </summary>
        public const string GetUserAssignedSurveyList = "[API].[GetUserAssignedSurvey]";

        #endregion

        #region FORMS

        /// <summary>
        ///[dbo].[USP_DeleteComment]
        /// </summary>
        public const string DeleteComment = "[dbo].[USP_DeleteComment]";

        /// <summary>
        ///[dbo].[USP_SaveCommentUserLike]
        /// </summary>
        public const string SaveCommentUserLike = "[dbo].[USP_SaveCommentUserLike]";

        /// <summary>
        /// [Cost].[ValidateProductCost]
        /// </summary>
        public const string ValidateProductCost = "[Cost].[ValidateProductCost]";

        /// <summary>
        /// [API].[GetTrainingSessions]
        /// </summary>
        public const string GetTrainingSessions = "[API].[GetTrainingSessions]";

        /// <summary>
        /// [dbo].[Manage_ASS_Assignment]
        /// </summary>
        public const string Manage_ASS_Assignment = "[dbo].[Manage_ASS_Assignment]";

        /// <summary>
        /// [dbo].[Manage_ASS_AssignmentAttachment]
        /// </summary>
        public const string Manage_ASS_AssignmentAttachment = "[dbo].[Manage_ASS_AssignmentAttachment]";

        /// <summary>
        /// [dbo].[Manage_ASS_AssignmentSubmission_Details]
        /// </summary>
        public const string Manage_ASS_AssignmentSubmission_Details = "[dbo].[Manage_ASS_AssignmentSubmission_Details]";

        /// <summary>
        /// [dbo].[Manage_ASS_TrainerAssignment_Mapping]
        /// </summary>
        public const string Manage_ASS_TrainerAssignment_Mapping = "[dbo].[Manage_ASS_TrainerAssignment_Mapping]";

        /// <summary>
        /// [dbo].[UserFormDasboardEnquires]
        /// </summary>
        public const string UserFormDasboardEnquires  = "[dbo].[UserFormDasboardEnquires]";

        /// <summary>
        ///[dbo].[USP_UpdateEnquiryStatus]
        /// </summary>
        public const string UpdateEnquiryStatus = "[dbo].[USP_UpdateEnquiryStatus]";
        #endregion

        #region AI Talk Add On

        /// <summary>
        /// [dbo].[SaveChatInitiate]
        /// </summary>
        public const string SaveChatInitiate = "[dbo].[SaveChatInitiate]";
        /// <summary>
        /// [dbo].[ManageChatHistory]
        /// </summary>
        public const string ManageChatHistory = "[dbo].[ManageChatHistory]";

        /// <summary>
        /// [dbo].[GetChatUsersList]
        /// </summary>
        public const string GetChatUsersList = "[dbo].[GetChatUsersList]";

        /// <summary>
        /// [dbo].[GetUserChatHistoryList]
        /// </summary>
        public const string GetUserChatHistoryList = "[dbo].[GetUserChatHistoryList]";
        #endregion

        #region VLMS

        /// <summary>
        /// [VLMS].[ManageCourseLicensesDtls]
        /// </summary>
        public const string ManageCourseLicensesDtls = "[VLMS].[ManageCourseLicensesDtls]";

        /// <summary>
        /// [VLMS].[ManageCourseAccHisDtls]
        /// </summary>
        public const string ManageCourseAccessHistoryDetails = "[VLMS].[ManageCourseAccHisDtls]";

        #endregion

        #region ARCHIVE/DELETE DATA
        /// <summary>
        /// [API].[ManageUserDataRequest]
        /// </summary>
        public const string ManageUserDataRequest = "[API].[ManageUserDataRequest]";
        #endregion

        #region Chatbot Sales

        /// <summary>
        /// [chatbot].[GetSalesTransactionsDtls]
        /// </summary>
        public const string GetSalesTransactionsDtls = "[chatbot].[GetSalesTransactionsDtls]";

        #endregion

        #region CHATBOT SETTINGS
        /// <summary>
        /// [chatbot].[ManageChatBotProvider]
        /// </summary>
        public const string ManageChatBotProvider = "[chatbot].[ManageChatBotProvider]";

        #endregion

        #region Theme Settings
        /// <summary>
        /// [chatbot].[ManageChatBotTheme]
        /// </summary>
        public const string ManageChatBotTheme = "[chatbot].[ManageChatBotTheme]";

        #endregion

        #region Chat Bot Modules

        /// <summary>
        /// [chatbot].[ManageChatbotModulePricingDetails]
        /// </summary>
        public const string ManageChatbotModulePricingDetails = "[chatbot].[ManageChatbotModulePricingDetails]";

        #endregion

        #region GET_SCORECARD_IMPORT
        /// <summary>
        /// [API].[USP_GET_SCORECARD_IMPORT]
        /// </summary>
        public const string USP_GET_SCORECARD_IMPORT = "[API].[USP_GET_SCORECARD_IMPORT]";

        #endregion

        #region VIDEO CONFERENCING PROVIDER
        /// <summary>
        /// [API].[AddModifyVideoConferencingProvider]
        /// </summary>
        public const string AddModifyVideoConferencingProvider = "[API].[AddModifyVideoConferencingProvider]";

        /// <summary>
        /// [API].[GetVideoConferencingProvider]
        /// </summary>
        public const string GetVideoConferencingProvider = "[API].[GetVideoConferencingProvider]";

        #endregion
        #region Trainer Redirection


        /// <summary>
        /// [API].[GetLearningPathListForQuickRedirection]
        /// </summary>
        public const string GetLearningPathListForQuickRedirection = "[API].[GetLearningPathListForQuickRedirection]";

        /// <summary>
        /// [API].[GetUserAllLIObjectList]
        /// </summary>
        public const string GetUserAllLIObjectList = "[API].[GetUserAllLIObjectList]";

        /// <summary>
        ///[API].[GetTrainerLearningPathStepActivityDetails]
        /// </summary>
        public const string GetTrainerLearningPathStepActivityDetails = "[API].[GetTrainerLearningPathStepActivityDetails]";

        /// <summary>
        /// [API].[GetUserPrerequisiteObjectStatus]
        /// </summary>
        public const string GetUserPrerequisiteObjectStatus = "[API].[GetUserPrerequisiteObjectStatus]";

        /// <summary>
        /// [API].[GetTrainerLearningPathStepActivity]
        /// </summary>
        public const string GetTrainerLearningPathStepActivity = "[API].[GetTrainerLearningPathStepActivity]";

        /// <summary>
        /// [DBO].[ManageFieldSettingConfiguration]
        /// </summary>
        public const string ManageFieldSettingConfiguration = "[DBO].[ManageFieldSettingConfiguration]";

        /// <summary>
        /// [API].[SetTrainerLearningPathStepActivityStatus]
        /// </summary>
        public const string SetTrainerLearningPathStepActivityStatus = "[API].[SetTrainerLearningPathStepActivityStatus]";

        #endregion

        /// <summary>
        /// [API].[CHECKUSERAVAILABILITYINLINKEDDOMAIN]
        /// </summary>
        public const string CHECKUSERAVAILABILITYINLINKEDDOMAIN = "[API].[CHECKUSERAVAILABILITYINLINKEDDOMAIN]";

        /// <summary>
        /// [API].[GetAccessCount]
        /// </summary>
        public const string GetAccessCount = "[API].[GetAccessCount]";

        /// <summary>
        /// [dbo].[USP_SaveCommentAttachment]
        /// </summary>
        public const string SaveCommentAttachment = "[dbo].[USP_SaveCommentAttachment]";

        /// <summary>
        /// [API].[GetB2CInvestorLearningPathList]
        /// </summary>
        public const string GetB2CInvestorLearningPathList = "[API].[GetB2CInvestorLearningPathList]";

        /// <summary>
        /// [DBO].[WorkflowConditionTypeList]
        /// </summary>
        public const string WorkflowConditionTypeList = "[DBO].[WorkflowConditionTypeList]";

        /// <summary>
        /// USP_KeyCategoriesCRUD
        /// </summary>
        public const string USP_KeyCategoriesCRUD = "USP_KeyCategoriesCRUD";

        /// <summary>
        /// [dbo].[Get_ASS_Assignment_ForTrainerReview]
        /// </summary>
        public const string Get_ASS_Assignment_ForTrainerReview = "[dbo].[Get_ASS_Assignment_ForTrainerReview]";

        /// <summary>
        /// [DBO].[GetWorkflowActions]
        /// </summary>
        public const string GetWorkflowAction = "[DBO].[GetWorkflowActions]";

        /// <summary>
        /// [API].[MapUserToMasterData]
        /// </summary>
        public const string MapUserToMasterData = "[API].[MapUserToMasterData]";


        #region Payment Gateway Product and Services

        /// <summary>
        /// [API].[AddModifyUserOrderDetails]
        /// </summary>
        public const string AddModifyUserOrderDetails = "[API].[AddModifyUserOrderDetails]";

        /// <summary>
        /// [API].[GetUserOrderAndOrderObject]
        /// </summary>
        public const string GetUserOrderAndOrderObject = "[API].[GetUserOrderAndOrderObject]";
        #endregion

        #region INTEGRATION GET KEY VALUE 

        /// <summary>
        /// USP_GetIntegrationKeyValueData
        /// </summary>
        public const string USP_GetIntegrationKeyValueData = "USP_GetIntegrationKeyValueData";
        #endregion

        #region

        /// <summary>
        /// [DBO].[UpdateFormCreatorFieldValues]
        /// </summary>
        public const string UpdateFormCreatorFieldValues = "[DBO].[UpdateFormCreatorFieldValues]";

        #endregion

        #region USER DATA REQUEST 
        /// <summary>
        /// [API].[AddUserDataRequest]
        /// </summary>
        public const string AddUserDataRequest = "[API].[AddUserDataRequest]";


        #endregion

        #region GET FORM ACTION  

        /// <summary>
        /// [DBO].[WorkflowActionTypeList]
        /// </summary>
        public const string WorkflowActionTypeList = "[DBO].[WorkflowActionTypeList]";

        #endregion

        /// <summary>
        /// [API].[GetEnrolledUsersList]
        /// </summary>
        public const string GetEnrolledUsersList = "[API].[GetEnrolledUsersList]";

        /// <summary>
        /// [dbo].[CopyFormModuleStatus]
        /// </summary>
        public const string CopyFormModuleStatus = "[dbo].[CopyFormModuleStatus]";

        #region Gen Company Manager
        /// <summary>
        /// [API].[AddModifyCompanyFieldMapping]
        /// </summary>
        public const string AddModifyCompanyFieldMapping = "[API].[AddModifyCompanyFieldMapping]";



        /// <summary>
        /// [API].[AddModifyCompany]
        /// </summary>
        public const string AddModifyCompany = "[API].[AddModifyCompany]";

        /// <summary>
        /// [API].[GetCompanyList]
        /// </summary>
        public const string GetCompanyList = "[API].[GetCompanyList]";
        #endregion
        #region OJT_COMMENTS
        /// <summary>
        /// [dbo].[USP_GetUserComments]
        /// </summary>
        public const string GetUserComments = "[dbo].[USP_GetUserComments]";
        #endregion

        #region white labelling
        /// <summary>
        /// [API].[GetDomainBrandingAndURL]
        /// </summary>
        public const string GetDomainBrandingAndURL = "[API].[GetDomainBrandingAndURL]";
        #endregion

        #region MASTER COMPETENCY MAPPING
        /// <summary>
        /// [API].[GetUserCompetencyProficiencyList]
        /// </summary>
        public const string GetUserCompetencyProficiencyList = "[API].[GetUserCompetencyProficiencyList]";

        /// <summary>
        /// [API].[GetUserCompetencyProficiencyList]
        /// </summary>
        public const string GetUserCompetencyHistoryList = "[API].[GetUserCompetencyProficiencyList]";

        /// <summary>
        /// [API].[AddModifyUserCompetencyProficiency]
        /// </summary>
        public const string AddModifyUserCompetencyProficiency = "[API].[AddModifyUserCompetencyProficiency]";

        #endregion

        #region Integration
        /// <summary>
        /// [API].[GetIntegrationProviderList]
        /// </summary>
        public const string GetIntegrationProviderList = "[API].[GetIntegrationProviderList]";

        /// <summary>
        /// [API].[AddModifyIntegrationProvider]
        /// </summary>
        public const string AddModifyIntegrationProvider = "[API].[AddModifyIntegrationProvider]";

        /// <summary>
        /// [API].[AddModifyIntegrationProviderModels]
        /// </summary>
        public const string AddModifyIntegrationProviderModels = "[API].[AddModifyIntegrationProviderModels]";

        #endregion
        #region API DS 


        /// <summary>
        /// [API].[GetDomainPanelConfiguration]
        /// </summary>
        public const string GetDomainPanelConfiguration = "[API].[GetDomainPanelConfiguration]";


        /// <summary>
        /// [API].[GetUserLIObjectAction]
        /// </summary>
        public const string GetUserLIObjectAction = "[API].[GetUserLIObjectAction]";
        #endregion

        #region REPORT_STORED PROECEDURE
        /// <summary>
        /// [dbo].[USP_AdvanceReportDetails]
        /// </summary>
        public const string USP_AdvanceReportDetails = "[dbo].[USP_AdvanceReportDetails]";

        #endregion

        #region Zoom

        /// <summary>
        /// SP_GetMeetingDetails
        /// </summary>
        public const string SP_GetMeetingDetails = "SP_GetMeetingDetails";
        #endregion

        #region White Label
        /// <summary>
        /// [API].[GetDomainStatus]
        /// </summary>
        public const string GetDomainStatus = "[API].[GetDomainStatus]";
        #endregion

        #region External Registration

        /// <summary>
        /// [API].[GetRegistrationFieldConfiguration]
        /// </summary>
        public const string GetRegistrationFieldConfiguration = "[API].[GetRegistrationFieldConfiguration]";

        /// <summary>
        /// [API].[GetParentCompanyMasterList]
        /// </summary>
        public const string GetParentCompanyMasterList = "[API].[GetParentCompanyMasterList]";
        #endregion

        #region Workflow Condition
        /// <summary>
        /// [DBO].[GetWorkflowConditions]
        /// </summary>
        public const string GetWorkflowCondition = "[DBO].[GetWorkflowConditions]";
        #endregion

        #region WORKFLOW ACTION

        /// <summary>
        /// [API].[AssignTrainingBatchToUser]
        /// </summary>
        public const string AssignTrainingBatchToUser = "[API].[AssignTrainingBatchToUser]";

        #endregion
        #region Badge Action  
        /// <summary>
        /// [API].[GetUserGameStatusDetails]
        /// </summary>
        public const string GetUserGameStatusDetails = "[API].[GetUserGameStatusDetails]";

        /// <summary>
        /// [API].[GetGameRecentActivities]
        /// </summary>
        public const string GetGameRecentActivities = "[API].[GetGameRecentActivities]";

        /// <summary>
        /// USP_ManageRules
        /// </summary>
        public const string BadgeRulesCRUD = "USP_ManageRules";
        #endregion
        #region RANK USER 
        /// <summary>
        /// [API].[GetUserLearningPathScoreCard]
        /// </summary>
        public const string GetUserLearningPathScoreCard = "[API].[GetUserLearningPathScoreCard]";

        #endregion

        #region COMMENT IMPROVEMENT
        #region OJTFORM COMMENT IMPROVEMENT CHANGES

        /// <summary>
        /// [dbo].[USP_SaveComment]
        /// </summary>
        public const string SaveComment = "[dbo].[USP_SaveComment]";
        #endregion

        #endregion
        #region trainer 

        /// <summary>
        /// [API].[GetTrainerLearningPathList]
        /// </summary>
        public const string GetTrainerLearningPathList = "[API].[GetTrainerLearningPathList]";
        #endregion

        #region OJTFORM COMMENT IMPROVEMENT CHANGES

        /// <summary>
        /// [dbo].[USP_SaveCommentReference]
        /// </summary>
        public const string SaveCommentReference = "[dbo].[USP_SaveCommentReference]";
        #endregion


        #region CONTENT PROVIDER
        /// <summary>
        /// [API].[GetLearningProviderContentList]
        /// </summary>
        public const string GetLearningProviderContentList = "[API].[GetLearningProviderContentList]";

        #endregion

        #region CLASSROOM TRAINING
        /// <summary>
        /// [API].[UploadUserTrainingAttendance]
        /// </summary>
        public const string UploadUserTrainingAttendance = "[API].[UploadUserTrainingAttendance]";
        #endregion
        #region OBJECT TOPIC
        /// <summary>
        /// [API].[GetObjectTopicList]
        /// </summary>
        public const string GetObjectTopicList = "[API].[GetObjectTopicList]";
        #endregion

        #region GET USERMASTER LIST

        /// <summary>
        /// Get_UserMasterList
        /// </summary>
        public const string Get_UserMasterList = "Get_UserMasterList";

        /// <summary>
        /// [API].[GetUserMasterDataMapping]
        /// </summary>
        public const string GetUserMasterDataMapping = "[API].[GetUserMasterDataMapping]";
        #endregion

        /// <summary>
        /// [API].[GetTrainingBatchNameList]
        /// </summary>
        public const string GetTrainingBatchNameList = "[API].[GetTrainingBatchNameList]";

        /// <summary>
        /// [API].[USP_UserTestimonials]
        /// </summary>
        public const string USP_UserTestimonials = "[API].[USP_UserTestimonials]";


        #region Additional Form

        /// <summary>
        /// [DBO].[GetFormFieldSettingConfigurations]
        /// </summary>
        public const string SP_GetFormFieldSettingConfigurations = "[DBO].[GetFormFieldSettingConfigurations]";

        /// <summary>
        /// [DBO].[AddModifyQuestions]
        /// </summary>
        public const string AddModifyQuestions = "[DBO].[AddModifyQuestions]";

        /// <summary>
        /// [DBO].[SaveFormFieldOptions]
        /// </summary>
        public const string SaveFormFieldOptions = "[DBO].[SaveFormFieldOptions]";

        /// <summary>
        /// [dbo].[CreateFormVersion]
        /// </summary>
        public const string CreateFormVersion = "[dbo].[CreateFormVersion]";

        /// <summary>
        /// [API].[GetGlobalSearchObjectsList]
        /// </summary>
        public const string GetGlobalSearchObjectsList = "[API].[GetGlobalSearchObjectsList]";

        #endregion
        #endregion

    }
}
