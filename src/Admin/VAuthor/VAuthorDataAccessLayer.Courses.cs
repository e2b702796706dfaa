/*
 * Reads and writes course-authoring data through the stored procedures [CA].[ManageCourses],
 * [CA].[ManageCourseSections] and [CA].[ManageCourseTemplates], all run through the objDBHelper
 * member. GetCourses runs the course query, maps the first result table to courses and the second
 * to each course's languages. It then calls GetCourseTemplateList and attaches the matching
 * template to each course by CourseTemplateCode. ManageCourses applies an action to a set of
 * selected codes and picks the delete or action operation from the action key. SaveCourseSection
 * forwards a caller-chosen operation flag and returns the first cell of the result.
 */
using Galravia.API.DataHelper;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.VAuthor;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Galravia.API.Entity.Admin.Attribute;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        #region Course
        /// <summary>
        /// Returns the courses visible for the request's domain, user, course code and language,
        /// each with its language list and template filled in. If the dataset is null or has no
        /// tables, the list stays empty, but the template query still runs. When the first table
        /// has rows, the mapping also reads ds.Tables[1], so the procedure must return a second
        /// table in that case.
        /// </summary>
        public async Task<List<CourseAuthority>> GetCourses(CourseAuthorityRequest objRequestInfo)
        {
            DataSet? ds;
            List<CourseAuthority> objCourseAuthorityList = new List<CourseAuthority>();
            try
            {
                DBParameterCollection objDBParameterCollection = new DBParameterCollection();
                // A null or empty LanguageCode is normalised to an empty string, so the parameter
                // always carries a string rather than a null. This writes back into the caller's
                // request object, so the caller sees "" after the call where it passed null.
                if (objRequestInfo.LanguageCode == null || objRequestInfo.LanguageCode == "")
                {
                    objRequestInfo.LanguageCode = "";
                }
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });
                // "S" selects the read path of the procedure. ManageCourses calls the same
                // procedure with "A" or "D" for its write paths.
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });

                // Task.Run moves the synchronous ExecuteDataSet call onto a thread-pool thread, so
                // the caller awaits instead of blocking. The database call itself is still
                // synchronous on that worker thread.
                ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[CA].[ManageCourses]", objDBParameterCollection, CommandType.StoredProcedure);

                });
                if (ds != null && ds.Tables.Count > 0)
                {

                    // Each course row is projected with DataRow.Field<T>. For value types such as
                    // Guid, long, int, bool and DateTime, this throws if the column is DBNull, so
                    // those columns must never be null. Nullable and reference types such as
                    // string? and Guid? return null instead. The column TemplateIdentifier feeds
                    // CourseTemplateIdentifier, and CourseTime is read as a double and narrowed to
                    // float. For each course, objCourseLanguages scans every row of the second
                    // table for the same CourseCode. A course with no language rows gets an empty
                    // list, not null.
                    objCourseAuthorityList = ds.Tables[0].AsEnumerable().Select(row => new CourseAuthority
                    {
                        CourseCode = row.Field<Guid>("CourseCode"),
                        CourseId = row.Field<long>("CourseId"),
                        CourseName = row.Field<string>("CourseName"),
                        LanguageCourseName = row.Field<string?>("LanguageCourseName"),
                        CourseTemplateCode = row.Field<Guid>("CourseTemplateCode"),
                        CourseTemplateName = row.Field<string?>("CourseTemplateName"),
                        CourseTemplateIdentifier = row.Field<string?>("TemplateIdentifier"),
                        CourseTypeCode = row.Field<Guid>("CourseTypeCode"),
                        CourseTypeName = row.Field<string?>("CourseTypeName"),
                        CourseTypeIdentifier = row.Field<string?>("CourseTypeIdentifier"),
                        CurrentStep = row.Field<int>("CurrentStep"),
                        CourseTopic = row.Field<string?>("CourseTopic"),
                        AssessmentTime = row.Field<string?>("AssessmentTime"),
                        QuestionTime = row.Field<string?>("QuestionTime"),
                        IsTimeQuestionWise = row.Field<bool>("IsTimeQuestionWise"),
                        PersonalisedIntroVideoId = row.Field<int>("PersonalisedIntroVideoId"),
                        ThemeVideoId = row.Field<int>("ThemeVideoId"),
                        IsRequireGameVideo = row.Field<bool>("IsRequireGameVideo"),
                        PersonalisedIntoVideoPath = row.Field<string?>("PersonalisedIntoVideoPath"),
                        ThemeVideoPath = row.Field<string?>("ThemeVideoPath"),
                        GameVideoPath = row.Field<string?>("GameVideoPath"),
                        IsGlossaryDataRequired = row.Field<bool>("IsGlossaryDataRequired"),
                        GlossaryDataExcelPath = row.Field<string?>("GlossaryDataExcelPath"),
                        IsResourceFileRequired = row.Field<bool>("IsResourceFileRequired"),
                        CourseTime = Convert.ToSingle(row.Field<double>("CourseTime")),
                        TemplateThumbnailImage = row.Field<string?>("TemplateThumbnailImage"),
                        OptionRandomize = row.Field<bool>("OptionRandomize"),
                        PassingScore = row.Field<int>("PassingScore"),
                        QuestionBank = row.Field<string?>("QuestionBank"),
                        QuestionRandomize = row.Field<bool>("QuestionRandomize"),
                        QuestionRequired = row.Field<string?>("QuestionRequired"),
                        CoursePreviewLink = row.Field<string?>("CoursePreviewLink"),
                        CourseZipLink = row.Field<string?>("CourseZipLink"),
                        PublishedOn = row.Field<string?>("PublishedOn"),
                        Ref_Course_ID = row.Field<long>("Ref_Course_ID"),
                        Ref_Topic_ID = row.Field<long>("Ref_Topic_ID"),
                        Ref_Category_ID = row.Field<long>("Ref_Category_ID"),
                        Ref_Course_Type_ID = row.Field<long>("Ref_Course_Type_ID"),
                        IsCourseInEditMode = row.Field<bool>("IsCourseInEditMode"),
                        IsReviewer = row.Field<bool>("IsReviewer"),
                        Course_Path = row.Field<string?>("Course_Path"),
                        StatusMark = row.Field<string?>("StatusMark"),
                        CourseStatusCode = row.Field<Guid>("CourseStatusCode"),
                        PackageSize = row.Field<string?>("PackageSize"),
                        StatusIdentifier = row.Field<string?>("StatusIdentifier"),
                        StatusName = row.Field<string?>("StatusName"),
                        DownloadPkgReqCount = row.Field<long>("DownloadPkgReqCount"),
                        IsPublished = row.Field<bool>("IsPublished"),
                        IsAssigned = row.Field<bool>("IsAssigned"),
                        AssignedUserCount = row.Field<int>("AssignedUserCount"),
                        CourseSPPreviewLink = row.Field<string?>("CourseSPPreviewLink"),
                        LanguageCode = row.Field<string?>("LanguageCode"),
                        DefaultLanguageCode = row.Field<string?>("DefaultLanguageCode"),
                        AudioSettingCode = row.Field<Guid?>("AudioSettingCode"),
                        CommonSettingCode = row.Field<Guid>("CommonSettingCode"),
                        CourseBackgroundColor = row.Field<string?>("CourseBackgroundColor"),
                        CourseLogoPath = row.Field<string?>("CourseLogoPath"),
                        CourseAudioPath = row.Field<string?>("CourseAudioPath"),
                        HeaderBand = row.Field<bool>("HeaderBand"),
                        IsSystemCheck = row.Field<bool>("IsSystemCheck"),
                        IsDisclaimerRequired = row.Field<bool>("IsDisclaimerRequired"),
                        ProvideClosingStatement = row.Field<string?>("ProvideClosingStatement"),
                        PlayerType = row.Field<string?>("PlayerType"),
                        IsHeadsetRequired = row.Field<bool>("IsHeadsetRequired"),
                        Orientation = row.Field<bool>("Orientation"),
                        ShowMenu = row.Field<bool>("ShowMenu"),
                        IsColorSchemeRequired = row.Field<bool>("IsColorSchemeRequired"),
                        NavigationBtnColor = row.Field<string?>("NavigationBtnColor"),
                        NavigationBgColor = row.Field<string?>("NavigationBgColor"),
                        TextScalling = row.Field<bool>("TextScalling"),
                        AudioEndNext = row.Field<bool>("AudioEndNext"),
                        PageAutoNext = row.Field<bool>("PageAutoNext"),
                        CourseResumeOptionId = row.Field<int>("CourseResumeOptionId"),
                        HeadsetStatement = row.Field<string?>("HeadsetStatement"),
                        DisclaimerStatement = row.Field<string?>("DisclaimerStatement"),
                        HeadsetTxtAudio = row.Field<string?>("HeadsetTxtAudio"),
                        DisclaimerAudio = row.Field<string?>("DisclaimerAudio"),
                        UseDefaultCourseLogo = row.Field<bool>("UseDefaultCourseLogo"),
                        DisclaimerAudioCode = row.Field<Guid>("DisclaimerAudioCode"),
                        HeadsetTxtAudioCode = row.Field<Guid>("HeadsetTxtAudioCode"),
                        IsIntroScreenRequired = row.Field<bool>("IsIntroScreenRequired"),
                        IntroScreenStatement = row.Field<string?>("IntroScreenStatement"),
                        IntroScreenImage = row.Field<string?>("IntroScreenImage"),
                        IntroScreenAudio = row.Field<string?>("IntroScreenAudio"),
                        IsExploreScreenRequired = row.Field<bool>("IsExploreScreenRequired"),
                        ExploreScreenStatement = row.Field<string?>("ExploreScreenStatement"),
                        ExploreScreenImage = row.Field<string?>("ExploreScreenImage"),
                        ExploreScreenAudio = row.Field<string?>("ExploreScreenAudio"),
                        CourseGUITemplateCode = row.Field<Guid?>("CourseGUITemplateCode"),
                        GuiIdentifier = row.Field<string?>("GuiIdentifier"),
                        GuiName = row.Field<string?>("GuiName"),
                        IsActive = row.Field<bool>("IsActive"),
                        CreatedBy = row.Field<string?>("CreatedBy"),
                        CreatedOn = row.Field<DateTime>("CreatedOn"),
                        ModifiedOn = row.Field<DateTime>("ModifiedOn"),
                        ReviewAssessment = row.Field<bool>("ReviewAssessment"),
                        objCourseLanguages = ds.Tables[1].AsEnumerable().Where(item => item.Field<Guid>("CourseCode") == row.Field<Guid>("CourseCode")).Select(field => new CourseLanguage
                        {
                            CourseCode = field.Field<Guid>("CourseCode"),
                            LanguageCode = field.Field<string?>("LanguageCode"),
                            LanguageName = field.Field<string?>("LanguageName"),
                            LocalLanguageName = field.Field<string?>("LocalLanguageName"),
                            IsDefault = field.Field<bool>("IsDefault")
                        }).ToList(),
                        isMobile = row.Field<bool>("isMobile"),
                        isOffline = row.Field<bool>("isOffline"),
                        LearningStandard = row.Field<string?>("LearningStandard")
                    }).ToList();
                }

                // Templates are fetched once per call, after all courses are mapped. The same
                // request object is passed on, which the compiler accepts because
                // CourseAuthorityRequest converts to RequestInfo. Only its Ref_Domain_ID is used
                // there.
                List<CourseTemplate> lstCoursTemplateModels = await GetCourseTemplateList(objRequestInfo);

                foreach (CourseAuthority objCourseAuthority in objCourseAuthorityList)
                {
                    objCourseAuthority.objCourseTemplate = new CourseTemplate();

                    // FirstOrDefault leaves objCourseTemplate null when no template has the
                    // course's CourseTemplateCode. For example, a course whose template is missing
                    // from the domain's template list ends up with a null template, and callers
                    // must allow for that. If several templates share a code, the first in query
                    // order wins.
                    objCourseAuthority.objCourseTemplate = lstCoursTemplateModels.Where(x => x.CourseTemplateCode == objCourseAuthority.CourseTemplateCode).FirstOrDefault();
                }
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace intact. No
                // error is handled or logged here, and the partially built list is discarded.
                throw;
            }

            return objCourseAuthorityList;
        }

        /// <summary>
        /// Sends one bulk action against the codes in selectedCodes, passed as a single string, for
        /// the given domain. It returns whatever integer the helper's ExecuteNonQuery reports, and
        /// does not inspect it. Nothing is returned from the procedure beyond that count.
        /// </summary>
        public async Task<int> ManageCourses(ManageActionRequest objRequestInfo)
        {
            int result = 0;
            try
            {
                DBParameterCollection objDBParameterCollection = new DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@actionValue", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionValue });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // The check is an exact, case-sensitive match on "DELETE". "DELETE" sends
                // operation "D". Any other key, including "delete", "Delete" or null, sends "A".
                // This makes actionKey decide both the branch here and, with actionValue, what the
                // procedure does.
                if (objRequestInfo.actionKey != "DELETE")
                {
                    objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                    objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });

                // As in the other methods, the synchronous call is wrapped in Task.Run so the
                // awaiting caller is not blocked.
                result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[CA].[ManageCourses]", objDBParameterCollection, CommandType.StoredProcedure);

                });
            }
            catch
            {
                throw;
            }
            return result;
        }
        public async Task<long> SaveCourseSection(CourseSectionRequest objRequestInfo, string Flag)
        {
            long result = 0;
            try
            {
                DBParameterCollection objDBParameterCollection = new DBParameterCollection();
                // objRequestInfo.objCourseSection is read for most parameters, so it must be
                // non-null. Otherwise a NullReferenceException is thrown before any database call
                // and rethrown by the catch below.
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@SectionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCourseSection.SectionId });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseSection.CourseCode });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@SectionName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseSection.SectionName });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@SectionSequence", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseSection.SectionSequence });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@SectionParentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCourseSection.SectionParentId });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseSection.IsActive });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                // Flag is not validated here. Whatever string the caller passes reaches the
                // procedure as its operation code.
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // CopiedSectionId is sent on every call alongside SectionId, whatever the
                // operation. The procedure decides whether to use it.
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@CopiedSectionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCourseSection.CopiedSectionId });
                // Unlike GetCourses, LanguageCode is sent as given, so a null here reaches the
                // helper as null rather than "".
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });

                // ExecuteDataTable is used instead of ExecuteNonQuery because the method reads the
                // returned value from the result table, not a row count.
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[CA].[ManageCourseSections]", objDBParameterCollection, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Convert.ToInt64 accepts any numeric or numeric-string cell, for example an
                    // int 42 or a decimal 42 becomes 42L. A DBNull cell makes it throw
                    // InvalidCastException.
                    result = Convert.ToInt64(dt.Rows[0][0]);
                }
            }
            catch
            {
                throw;
            }
            return result;
        }
        /// <summary>
        /// Loads all course templates for the request's domain; only Ref_Domain_ID is sent, with
        /// read operation "S". It takes the base RequestInfo, so GetCourses can pass its own
        /// request straight through. The result is an empty list when the dataset is null or has no
        /// tables.
        /// </summary>
        public async Task<List<CourseTemplate>> GetCourseTemplateList(RequestInfo objRequestInfo)
        {
            DataSet? ds;
            List<CourseTemplate> objCourseTemplateList = new List<CourseTemplate>();
            try
            {
                DBParameterCollection objDBParameterCollection = new DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });

                ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[CA].[ManageCourseTemplates]", objDBParameterCollection, CommandType.StoredProcedure);

                });
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Each row of the first table becomes a CourseTemplate. Non-nullable columns
                    // such as CourseTemplateCode, CourseTemplateId, IsActive and DisplaySequence
                    // must not be DBNull, or Field<T> throws.
                    objCourseTemplateList = ds.Tables[0].AsEnumerable().Select(row => new CourseTemplate
                    {

                        CourseTemplateCode = row.Field<Guid>("CourseTemplateCode"),
                        TemplateName = row.Field<string>("TemplateName"),
                        TemplateDescription = row.Field<string?>("TemplateDescription"),
                        TemplateIdentifier = row.Field<string?>("TemplateIdentifier"),
                        TemplateThumbnailImage = row.Field<string?>("TemplateThumbnailImage"),
                        TemplateMobileCompatibility = row.Field<bool>("TemplateMobileCompatibility"),
                        TemplatePackagePath = row.Field<string?>("TemplatePackagePath"),
                        LayoutImagePath = row.Field<string?>("LayoutImagePath"),
                        FolderName = row.Field<string?>("FolderName"),
                        CourseTemplateId = row.Field<long>("CourseTemplateId"),
                        IsActive = row.Field<bool>("IsActive"),
                        IsHorizontalTemplate = row.Field<bool>("IsHorizontalTemplate"),
                        IsVerticalTemplate = row.Field<bool>("IsVerticalTemplate"),
                        DisplaySequence = row.Field<int>("DisplaySequence"),
                        TemplateType = row.Field<string?>("TemplateType"),

                        TemplateHorizontalImagePath = ds.Tables[1].AsEnumerable().Where(field => field.Field<Guid>("CourseTemplateCode") == row.Field<Guid>("CourseTemplateCode")  && field.Field<string>("ImageType")=="HorizontalImage").Select(field => new TemplateImage
                        {
                            TemplateImagePath = field.Field<string>("TemplateImagePath"),
                            TemplateImageName = field.Field<string?>("TemplateImageName")
                        }).ToList(),
                        TemplateVerticalImagePath = ds.Tables[1].AsEnumerable().Where(field => field.Field<Guid>("CourseTemplateCode") == row.Field<Guid>("CourseTemplateCode") && field.Field<string>("ImageType") == "VerticalImage").Select(field => new TemplateImage
                        {
                            TemplateImagePath = field.Field<string>("TemplateImagePath"),
                            TemplateImageName = field.Field<string?>("TemplateImageName")
                        }).ToList()
                    }).ToList();
                }

            }
            catch
            {
                // The exception is rethrown unchanged. Because GetCourses awaits this method
                // inside its own try, a template failure also fails GetCourses, and no courses are
                // returned.
                throw;
            }
            return objCourseTemplateList;
        }

        #endregion

    }
}
