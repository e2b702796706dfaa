/*
 * Reads and writes course types, course layouts and courses in SQL Server through stored
 * procedures in the CA schema, using the MSSqlDBHelper built in the constructor. Each method
 * builds a fresh DBParameterCollection, runs one procedure through Task.Run, and then does one of
 * two things: it maps the returned DataTable rows onto an entity list, or it returns the
 * ExecuteNonQuery count. The three layout methods all call the same ManageCourseLayouts procedure
 * and differ mainly in the @dbOperation value they send. The static constructor adds a
 * process-wide certificate check before the first instance is created, and exceptions are rethrown
 * unchanged to the caller.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Presentation;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.VisualBasic;
using System.Data;
using System.IO.Compression;
using System.Net;
using System.Net.Mime;
using System.Net.Security;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.VAuthor;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        /// <summary>
        /// The configuration passed to the constructor, kept for the lifetime of the instance and
        /// also handed to the database helper.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// A separate BaseDataAccessLayer created in the constructor; it is a distinct object from
        /// the base-class part of this instance.
        /// </summary>
        private readonly BaseDataAccessLayer _baseDataAccessLayer;
        /// <summary>
        /// Helper that runs every stored procedure in this class; each method builds its own
        /// parameter collection and passes it here, so the helper is the one per-instance object
        /// all methods share. It is public and not readonly, so other code can replace it after
        /// construction.
        /// </summary>
        public DataHelper.DataHelper.MSSqlDBHelper objDBHelper;

        static VAuthorDataAccessLayer()
        {
            // Registers a process-wide handler on the static ServicePointManager, so it affects
            // every outbound connection in the application. It accepts a server certificate only
            // when there are no SSL policy errors. The handler is added once per process, when
            // the type is first used.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VAuthorDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
            // The helper is built from the injected configuration, so each VAuthorDataAccessLayer
            // gets its own helper instance rather than sharing one across instances.
            objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
            _baseDataAccessLayer = new BaseDataAccessLayer();
        }

        #region Courses

        /// <summary>
        /// Returns course types for the domain in objRequestInfo.Ref_Domain_ID; that is the only
        /// field of the request this method reads.
        /// </summary>
        public async Task<List<CourseType>> GetCourseTypes(RequestInfo objRequestInfo)
        {
            DBParameterCollection objParameterCollection;
            // Starting with an empty list means the method returns an empty list, never null, when
            // the procedure yields no rows.
            var objCourseTypeList = new List<CourseType>();

            try
            {
                objParameterCollection = new DBParameterCollection();

                // USP Input Parameters
                objParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });

                // Task.Run moves the synchronous ExecuteDataTable call onto a thread-pool thread;
                // the caller's thread is released while awaiting, but one pool thread stays
                // blocked for the whole query.
                var row = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseTypes]", objParameterCollection, CommandType.StoredProcedure));

                // A null table and a table with zero rows are handled alike: the empty list
                // created above is returned.
                if (row != null && row.Rows.Count > 0)
                {
                    // The lambda's row is each DataRow, not the DataTable held in the outer row
                    // variable. Field<Guid> throws InvalidCastException if CourseTypeCode is
                    // DBNull, which fails the whole call, while the string columns simply map
                    // DBNull to null.
                    objCourseTypeList = row.AsEnumerable().Select(row => new CourseType()
                    {
                        CourseTypeCode = row.Field<Guid>("CourseTypeCode"),
                        CourseTypeName = row.Field<string>("CourseTypeName"),
                        CourseTypeIdentifier = row.Field<String>("CourseTypeIdentifier"),
                        ImageURL = row.Field<String>("ImageURL"),
                    }).ToList();
                }
            }
            catch
            {
                // throw; rethrows the original exception with its stack trace, so any database or
                // mapping error reaches the caller unchanged.
                throw;
            }
            return objCourseTypeList;

        }

        public async Task<int> SaveCourseLayout(CourseLayoutRequest objRequestInfo, string Flag)
        {
            DBParameterCollection objParameterCollection;
            // Every path that returns sets this from ExecuteNonQuery; if that call throws, the
            // exception escapes and this 0 is never returned.
            int rowsAffected = 0;

            try
            {
                objParameterCollection = new DBParameterCollection();

                // USP Input Parameters              
                objParameterCollection.Add(new DBParameter() { Name = "@LayoutCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseLayout.LayoutCode });
                objParameterCollection.Add(new DBParameter() { Name = "@FormCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseLayout.FormCode });
                objParameterCollection.Add(new DBParameter() { Name = "@LayoutName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseLayout.LayoutName });
                objParameterCollection.Add(new DBParameter() { Name = "@LayoutIdentifier", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseLayout.LayoutIdentifier });
                objParameterCollection.Add(new DBParameter() { Name = "@LayoutGroupCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseLayout.LayoutGroupCode });
                objParameterCollection.Add(new DBParameter() { Name = "@FormVersionCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseLayout.FormVersionCode });
                objParameterCollection.Add(new DBParameter() { Name = "@WorkFlowGroupCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseLayout.WorkflowGroupCode });
                // CourseTypeCodes is sent as one string value, not as a list or table-valued
                // parameter.
                objParameterCollection.Add(new DBParameter() { Name = "@CourseTypeCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseLayout.CourseTypeCodes });
                objParameterCollection.Add(new DBParameter() { Name = "@LayoutImage", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseLayout.LayoutImage });
                objParameterCollection.Add(new DBParameter() { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseLayout.IsActive });
                objParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // Domain and user come from the request wrapper itself, not from objCourseLayout.
                objParameterCollection.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                objParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // [CA].[ManageCourseLayouts] is shared with GetCourseLayoutList and
                // ManageCourseLayout. The three calls differ in the parameters they send and in
                // @dbOperation: S for the list, A or D for actions, and Flag here. The result is
                // whatever count ExecuteNonQuery reports.
                rowsAffected = await Task.Run(() => objDBHelper.ExecuteNonQuery(@"[CA].[ManageCourseLayouts]", objParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return rowsAffected;

        }

        /// <summary>
        /// Lists course layouts for the request's domain, together with the related names (form,
        /// version, layout group, course type, workflow group) that the same procedure returns in
        /// each row.
        /// </summary>
        public async Task<List<CourseLayout>> GetCourseLayoutList(RequestInfo objRequestInfo)
        {
            DBParameterCollection objParameterCollection;
            var objCourseLayoutList = new List<CourseLayout>();

            try
            {
                objParameterCollection = new DBParameterCollection();

                // USP Input Parameters
                objParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // The fixed value S is what distinguishes this read from the writes that go to the
                // same procedure.
                objParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });

                var row = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[ManageCourseLayouts]", objParameterCollection, CommandType.StoredProcedure));

                if (row != null && row.Rows.Count > 0)
                {
                    // Only WorkflowGroupCode is read as Guid?, so a NULL there becomes null on the
                    // entity. A NULL in LayoutCode, FormCode, FormVersionCode, LayoutGroupCode or
                    // IsActive makes Field<T> throw InvalidCastException, and no list is returned.
                    // For example, a row with WorkflowGroupCode NULL maps fine, while one with
                    // FormCode NULL aborts the whole call.
                    objCourseLayoutList = row.AsEnumerable().Select(row => new CourseLayout()
                    {
                        LayoutCode = row.Field<Guid>("LayoutCode"),
                        LayoutName = row.Field<string>("LayoutName"),
                        FormCode = row.Field<Guid>("FormCode"),
                        FormVersionCode = row.Field<Guid>("FormVersionCode"),
                        LayoutGroupCode = row.Field<Guid>("LayoutGroupCode"),
                        CourseTypeCodes = row.Field<String>("CourseTypeCodes"),
                        LayoutImage = row.Field<String>("LayoutImage"),
                        IsActive = row.Field<bool>("IsActive"),
                        FormName = row.Field<String>("FormName"),
                        FormVersionName = row.Field<String>("FormVersionName"),
                        LayoutGroupName = row.Field<String>("LayoutGroupName"),
                        CourseTypeName = row.Field<String>("CourseTypeName"),
                        LayoutIdentifier = row.Field<String>("LayoutIdentifier"),
                        WorkflowGroupCode = row.Field<Guid?>("WorkflowGroupCode"),
                        WorkflowGroupName = row.Field<String>("WorkflowGroupName"),
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            // Empty list, not null, when the procedure returns no table or no rows.
            return objCourseLayoutList;
        }

        /// <summary>
        /// This method is used to manage course layouts such as deleting them.
        /// </summary>
        /// <param name="objRequestInfo">The object containing the required information for the task.</param>
        /// <returns>A Task that resolves to an integer indicating the result of managing the course layouts.</returns>
        public async Task<int> ManageCourseLayout(ManageActionRequest objRequestInfo)
        {
            DBParameterCollection objParameterCollection;
            int rowsAffected = 0;

            try
            {
                objParameterCollection = new DBParameterCollection();

                // USP Input Parameters
                objParameterCollection.Add(new DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                objParameterCollection.Add(new DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                objParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });

                // The comparison is ordinal and case-sensitive, so only exactly DELETE maps to D.
                // Any other value maps to A, including delete in lower case, an unrelated key or
                // null, while actionKey itself is still sent as given.
                if (objRequestInfo.actionKey != "DELETE")
                {
                    objParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                {
                    objParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });
                }


                // Runs on the same procedure as the layout list and layout save; the return value
                // is the ExecuteNonQuery count, and failures propagate through the rethrow below.
                rowsAffected = await Task.Run(() => objDBHelper.ExecuteNonQuery(@"[CA].[ManageCourseLayouts]", objParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return rowsAffected;

        }


        /// <summary>
        /// This method is used to save course authority.
        /// </summary>
        /// <param name="objRequestInfo">The object containing the required information for the task.</param>
        /// <returns>A Task that resolves to an integer indicating the result of saving the course.</returns>
        public async Task<int> SaveCourse(CourseAuthorityRequest objRequestInfo, string Flag)
        {
            DBParameterCollection objParameterCollection;
            int rowsAffected = 0;

            try
            {
                // A new parameter collection is built on every call, so parameter objects are
                // never shared between calls.
                objParameterCollection = new DBParameterCollection();

                // USP Input Parameters              
                objParameterCollection.Add(new DBParameter() { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseAuthority.CourseCode });
                objParameterCollection.Add(new DBParameter() { Name = "@CourseName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.CourseName });
                objParameterCollection.Add(new DBParameter() { Name = "@LanguageCourseName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.LanguageCourseName });
                objParameterCollection.Add(new DBParameter() { Name = "@CourseTypeCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseAuthority.CourseTypeCode });
                objParameterCollection.Add(new DBParameter() { Name = "@CourseTemplateCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseAuthority.CourseTemplateCode });
                // CurrentStep and PassingScore go as Int32, while QuestionRequired, AssessmentTime
                // and QuestionTime go as strings, so their format is whatever the entity holds.
                objParameterCollection.Add(new DBParameter() { Name = "@CurrentStep", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objCourseAuthority.CurrentStep });
                objParameterCollection.Add(new DBParameter() { Name = "@PassingScore", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objCourseAuthority.PassingScore });
                objParameterCollection.Add(new DBParameter() { Name = "@QuestionBank", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.QuestionBank });
                objParameterCollection.Add(new DBParameter() { Name = "@QuestionRequired", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.QuestionRequired });
                objParameterCollection.Add(new DBParameter() { Name = "@QuestionRandomize", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.QuestionRandomize });
                objParameterCollection.Add(new DBParameter() { Name = "@OptionRandomize", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.OptionRandomize });
                objParameterCollection.Add(new DBParameter() { Name = "@AssessmentTime", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.AssessmentTime });
                objParameterCollection.Add(new DBParameter() { Name = "@QuestionTime", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.QuestionTime });
                objParameterCollection.Add(new DBParameter() { Name = "@IsTimeQuestionWise", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.IsTimeQuestionWise });
                // The two video ids are sent as Int32, and their paths follow as separate string
                // parameters.
                objParameterCollection.Add(new DBParameter() { Name = "@PersonalisedIntroVideoId", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objCourseAuthority.PersonalisedIntroVideoId });
                objParameterCollection.Add(new DBParameter() { Name = "@ThemeVideoId", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objCourseAuthority.ThemeVideoId });
                objParameterCollection.Add(new DBParameter() { Name = "@IsRequireGameVideo", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.IsRequireGameVideo });
                objParameterCollection.Add(new DBParameter() { Name = "@PersonalisedIntoVideoPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.PersonalisedIntoVideoPath });
                objParameterCollection.Add(new DBParameter() { Name = "@ThemeVideoPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.ThemeVideoPath });
                objParameterCollection.Add(new DBParameter() { Name = "@IsGlossaryDataRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.IsGlossaryDataRequired });
                objParameterCollection.Add(new DBParameter() { Name = "@GlossaryDataExcelPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.GlossaryDataExcelPath });
                objParameterCollection.Add(new DBParameter() { Name = "@HeadsetStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.HeadsetStatement });
                objParameterCollection.Add(new DBParameter() { Name = "@DisclaimerStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.DisclaimerStatement });
                objParameterCollection.Add(new DBParameter() { Name = "@HeadsetTxtAudio", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.HeadsetTxtAudio });
                objParameterCollection.Add(new DBParameter() { Name = "@DisclaimerAudio", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.DisclaimerAudio });
                objParameterCollection.Add(new DBParameter() { Name = "@ProvideClosingStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.ProvideClosingStatement });
                objParameterCollection.Add(new DBParameter() { Name = "@CourseAudioPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.CourseAudioPath });
                // Ref_Topic_ID is sent as Int64, the same type used for the domain id.
                objParameterCollection.Add(new DBParameter() { Name = "@Ref_Topic_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCourseAuthority.Ref_Topic_ID });
                objParameterCollection.Add(new DBParameter() { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.IsActive });
                objParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                objParameterCollection.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                objParameterCollection.Add(new DBParameter() { Name = "@IsResourceFileRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.IsResourceFileRequired });
                objParameterCollection.Add(new DBParameter() { Name = "@PackageSize", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.PackageSize });
                objParameterCollection.Add(new DBParameter() { Name = "@IsCourseInEditMode", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.IsCourseInEditMode });
                // As in SaveCourseLayout, Flag is passed through unchecked as @dbOperation.
                objParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // These two use initializer syntax without parentheses, which builds the
                // DBParameter the same way as the other lines.
                objParameterCollection.Add(new DBParameter { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.LanguageCode });
                objParameterCollection.Add(new DBParameter { Name = "@DefaultLanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseAuthority.DefaultLanguageCode });
                objParameterCollection.Add(new DBParameter() { Name = "@AudioSettingCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseAuthority.AudioSettingCode });
                objParameterCollection.Add(new DBParameter() { Name = "@CommonSettingCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseAuthority.CommonSettingCode });
                objParameterCollection.Add(new DBParameter() { Name = "@ReviewAssessment", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseAuthority.ReviewAssessment });
                objParameterCollection.Add(new DBParameter() { Name = "@CourseGUITemplateCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseAuthority.CourseGUITemplateCode });
                // [CA].[ManageCourses] receives every parameter above in one call; the method
                // returns the ExecuteNonQuery count or lets the exception reach the caller.
                rowsAffected = await Task.Run(() => objDBHelper.ExecuteNonQuery(@"[CA].[ManageCourses]", objParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return rowsAffected;

        }
        #endregion
    }
}
