/*
 * Data access for the course authoring admin area: it validates course pages, saves image area
 * coordinates, imports bulk questions, changes course status and manages course comments and
 * replies. Each method follows the same path: copy request fields into a DataHelper parameter
 * collection, run one stored procedure in the CA schema on a thread-pool thread, then turn the
 * returned DataSet, DataTable or integer into the return value. Some methods use the objDBHelper
 * member, while others build a local MSSqlDBHelper from _configuration that hides that member
 * inside the method. Every catch block rethrows, so database errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Admin.VAuthor;
using System.Diagnostics.CodeAnalysis;
namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// This class for All functions related to Admin V Author
    /// </summary>
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        #region Course Pages Form Save

        /// <summary>
        /// Builds the course page validation result from the three result sets of
        /// USP_ValidateCoursePagesFormData, read by position: table 0 fills
        /// objCoursePageFormContentList, table 1 fills objCoursePageImageMissingAreaList and table
        /// 2 fills objCoursePageOtherFormContentList. If the procedure returns a null DataSet, all
        /// three lists come back empty rather than null.
        /// </summary>
        public async Task<CoursePageFormValidateResponse> ValidateCoursePagesFormData(CoursePageRequest objRequestInfo)
        {
            CoursePageFormValidateResponse objCoursePageFormValidateResponse = new();
            objCoursePageFormValidateResponse.objCoursePageFormContentList = new List<CoursePageFormContent>();
            objCoursePageFormValidateResponse.objCoursePageImageMissingAreaList = new List<CoursePageFormContent>();
            // Local lists start empty and are assigned to the response only after the query, so
            // any table with no rows leaves its list as an empty list instead of null.
            List<CoursePageFormContent> objCoursePageLayoutContentList = new List<CoursePageFormContent>();
            List<CoursePageFormContent> objCoursePageImageMissingAreaList = new List<CoursePageFormContent>();
            List<CoursePageOtherFormContent> objCoursePageOtherFormContentList = new List<CoursePageOtherFormContent>();

            try
            {
                DataHelper.DBParameterCollection ParamCol;
                ParamCol = new DataHelper.DBParameterCollection();
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });

                // The helper call is synchronous; Task.Run moves it to the thread pool so the
                // awaiting caller's thread is not blocked while the procedure runs.
                DataSet dsPagesCount = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[CA].[USP_ValidateCoursePagesFormData]", ParamCol, CommandType.StoredProcedure);
                });

                if (dsPagesCount != null)
                {
                    // Tables are read by index and not by name, so the procedure must keep its
                    // result sets in this order: layout content, then missing image areas, then
                    // other languages.
                    if (dsPagesCount.Tables[0].Rows.Count > 0)
                    {
                        // Only SectionName and PageTitle are mapped. The null-forgiving operator
                        // only silences the compiler, and a DBNull cell still becomes a null
                        // string.
                        objCoursePageLayoutContentList = dsPagesCount.Tables[0].AsEnumerable().Select(row => new CoursePageFormContent
                        {
                            SectionName = row.Field<string>("SectionName")!,
                            PageTitle = row.Field<string>("PageTitle")!,
                        }).ToList();
                    }

                    if (dsPagesCount.Tables[1].Rows.Count > 0)
                    {
                        objCoursePageImageMissingAreaList = dsPagesCount.Tables[1].AsEnumerable().Select(row => new CoursePageFormContent
                        {
                            SectionName = row.Field<string>("SectionName")!,
                            PageTitle = row.Field<string>("PageTitle")!,
                        }).ToList();
                    }

                    // The third result set is shaped differently from the first two and maps to
                    // CoursePageOtherFormContent with the language code, name and local name of
                    // each row.
                    if (dsPagesCount.Tables[2].Rows.Count > 0)
                    {
                        objCoursePageOtherFormContentList = dsPagesCount.Tables[2].AsEnumerable().Select(row => new CoursePageOtherFormContent
                        {
                            LanguageCode = row.Field<string>("LanguageCode")!,
                            LanguageName = row.Field<string>("LanguageName")!,
                            LocalLanguage = row.Field<string>("LocalLanguage")!,
                        }).ToList();
                    }

                }
            }
            catch
            {
                throw;
            }

            // These assignments replace the empty lists set at construction, so the response holds
            // whatever the query produced.
            objCoursePageFormValidateResponse.objCoursePageFormContentList = objCoursePageLayoutContentList;
            objCoursePageFormValidateResponse.objCoursePageImageMissingAreaList = objCoursePageImageMissingAreaList;
            objCoursePageFormValidateResponse.objCoursePageOtherFormContentList = objCoursePageOtherFormContentList;


            return objCoursePageFormValidateResponse;
        }

        #endregion

        #region Area Coordinate Create / Update

        /// <summary>
        /// Sends one area rectangle, given by its type, size and image X/Y position, with its
        /// attachment code and domain to USP_ManageAreaCoordinates. It returns the integer that
        /// ExecuteNonQuery reports, which stays 0 only if the helper itself returns 0.
        /// </summary>
        public async Task<int> SaveAreaCoordinate(AreaCoordinateRequest objRequestInfo)
        {
            int EnquiryCode = 0;
            try
            {
                DataHelper.DBParameterCollection ParamCol;
                ParamCol = new DataHelper.DBParameterCollection();
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@AreaType", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAreaCoordinate.AreaType });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@Height", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAreaCoordinate.Height });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@Width", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAreaCoordinate.Width });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@ImageX", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAreaCoordinate.ImageX });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@ImageY", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAreaCoordinate.ImageY });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@EnquiryAttachment_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAreaCoordinate.EnquiryAttachment_Code });
                ParamCol.Add(new DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // The variable is named EnquiryCode, but it receives the ExecuteNonQuery result
                // as-is, with no lookup of any code.
                EnquiryCode = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[CA].[USP_ManageAreaCoordinates]", ParamCol, CommandType.StoredProcedure);
                });
            }
            catch
            {
                throw;
            }
            return EnquiryCode;
        }

        #endregion

        #region Course Questions Bulk Import
        /// <summary>
        /// [CA].[USP_DownloadQuestionBulkTemplate]
        /// </summary>
        public async Task<DataSet> DownloadQuestionBulkTemplate(Guid FormVersionCode, Guid? CourseCode, string LanguageCode)
        {
            // Fetches the DataSet for the question bulk template of a form version and language
            // and returns it unchanged, so the caller must know the procedure's table layout.
            // CourseCode is nullable and is passed straight into the parameter.
            DataHelper.DBParameterCollection ParamCol;
            try
            {
                ParamCol = new DataHelper.DBParameterCollection();
                DBParameter Param = new DBParameter("@FormVersionCode", FormVersionCode, DbType.Guid, ParameterDirection.Input);
                ParamCol.Add(Param);

                Param = new DBParameter("@CourseCode", CourseCode, DbType.Guid, ParameterDirection.Input);
                ParamCol.Add(Param);

                Param = new DBParameter("@LanguageCode", LanguageCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(Param);

                // The DataSet from USP_DownloadQuestionBulkTemplate is returned directly, with no
                // null or table-count check here.
                return await Task.Run(() => { return objDBHelper.ExecuteDataSet("[CA].[USP_DownloadQuestionBulkTemplate]", ParamCol, CommandType.StoredProcedure); });
            }
            catch (Exception)
            {              
                throw;
            }            
        }

        public async Task<DataTable> UploadBulkQuestions(Guid CourseCode, Guid ImportCode, Int64 DomainID, string UserCode, string LanguageCode)
        {
           
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                // This DBParameter constructor takes no direction argument, unlike the other
                // methods, so direction is left to the constructor's default.
                DBParameter param = new DBParameter("@CourseCode",CourseCode, DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@ImportCode",ImportCode, DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID",DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CreatedBy",UserCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@LanguageCode",LanguageCode, DbType.String);
                paramCol.Add(param);
                // A local helper built from _configuration is used here instead of the objDBHelper
                // member, so this call gets its own helper instance.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                return await Task.Run(() => { return objDBHelper.ExecuteDataTable("[CA].[USP_ImportBulkQuestion]", paramCol, CommandType.StoredProcedure); });
            }
            catch (Exception ex)
            {
               throw ex;
            }
        }
        #endregion

        #region Update Course Status

        /// <summary>
        /// Moves a course to a new status by sending status and event identifiers together with the
        /// acting user and domain. It returns the Response text from the first row of the
        /// procedure's result.
        /// </summary>
        public async Task<string> UpdateCourseStatus(CourseStatusRequestInfo objRequestInfo)
        {
            try
            {
                string responseMessage = string.Empty;
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DBParameter param = new DBParameter("@CourseCode", objRequestInfo.CourseCode, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Status_Identifier", objRequestInfo.Status_Identifier, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Event_Identifier", objRequestInfo.Event_Identifier, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", objRequestInfo.UserCode, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);

				DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
				DataTable dt = await Task.Run(() =>
				{
					return objDBHelper.ExecuteDataTable("[CA].[USP_UpdateCourseStatus]", paramCol, CommandType.StoredProcedure);
				});
                // With a null table or no rows, the method returns string.Empty. Callers can treat
                // an empty result as "no message", not as an error, because errors surface as
                // exceptions.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first row's Response column is read and any further rows are
                    // ignored. A DBNull value comes back as null, despite the null-forgiving
                    // operator.
                    responseMessage = dt.Rows[0].Field<string>("Response")!;
                }
                return responseMessage;
            }
            catch (Exception) {
                throw;           
            }
        }

        /// <summary>
        /// Loads the status action history of a course for a user and domain from
        /// CourseStatusActionHistory and maps the first result table into a typed list.
        /// </summary>
        public async Task<List<CourseStatusActionHistory>> GetCourseStatusActionHistory(CourseActionHistoryRequestInfo objRequestInfo)
        {
            DataHelper.DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DataHelper.DBParameterCollection();
                ObJParameterCOl.Add(new DataHelper.DBParameter() { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                ObJParameterCOl.Add(new DataHelper.DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                ObJParameterCOl.Add(new DataHelper.DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });

                DataSet ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[CA].[CourseStatusActionHistory]", ObJParameterCOl, CommandType.StoredProcedure);
                });

                // The first table is handed to ConvertDataTableToList with
                // CourseStatusActionHistory as the target type. The DataSet is indexed without a
                // null check.
                return ConvertDataTableToList<CourseStatusActionHistory>(ds.Tables[0]);
            }
            catch
            {
                throw;
            }
        }


        #endregion

        #region Course Comments
        public async Task<string> ManageCourseComments(CourseCommentRequestInfo objRequestInfo,string Flag)
        {
            try
            {
                string responseMessage = string.Empty;
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DBParameter param = new DBParameter("@CourseCode", objRequestInfo.CourseCode, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@CommentDescription", objRequestInfo.CommentDescription, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@CommentReference", objRequestInfo.CommentReference, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@AttachmentPath", objRequestInfo.AttachmentPath, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@LanguageCode", objRequestInfo.LanguageCode, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                // DeviceTypeId is sent as Int16, so the request value must fit that range for the
                // conversion to succeed.
                param = new DBParameter("@DeviceTypeId", objRequestInfo.DeviceTypeId, DbType.Int16, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@CommentCode", objRequestInfo.CommentCode, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", objRequestInfo.UserCode, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                // Flag is passed through with no check. Its meaning depends entirely on how the
                // procedure reads @dbOperation.
                param = new DBParameter("@dbOperation", Flag, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
				DataTable dt = await Task.Run(() =>
				{
					return objDBHelper.ExecuteDataTable("[CA].[USP_ManageCourseComments]", paramCol, CommandType.StoredProcedure);
				});
                if (dt != null && dt.Rows.Count > 0)
                {
                    responseMessage = dt.Rows[0].Field<string>("Response")!;
                }
                return responseMessage;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Changes a comment's status by sending only CommentStatus as a Boolean, along with the
        /// comment, user and domain. Description, reference, attachment and language are not sent
        /// on this path.
        /// </summary>
        public async Task<string> ApproveCourseComments(CourseCommentRequestInfo objRequestInfo)
        {
            try
            {
                string responseMessage = string.Empty;
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DBParameter param = new DBParameter("@CommentStatus", objRequestInfo.CommentStatus, DbType.Boolean, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@CommentCode", objRequestInfo.CommentCode, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", objRequestInfo.UserCode, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);

                // @actionKey tells this call apart from DeleteCourseComments. Both send
                // @dbOperation "A", and this one sets the key to "CommentStatus" so the procedure
                // applies the Boolean status.
                param = new DBParameter("@actionKey", "CommentStatus", DbType.String, ParameterDirection.Input);
                paramCol.Add(param);

                // The operation value is fixed here, so callers cannot choose a different
                // @dbOperation through this method.
                param = new DBParameter("@dbOperation", "A", DbType.String, ParameterDirection.Input);
                paramCol.Add(param);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
				DataTable dt = await Task.Run(() =>
				{
					return objDBHelper.ExecuteDataTable("[CA].[USP_ManageCourseComments]", paramCol, CommandType.StoredProcedure);
				});
                if (dt != null && dt.Rows.Count > 0)
                {
                    responseMessage = dt.Rows[0].Field<string>("Response")!;
                }
                return responseMessage;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends only the comment code, user and domain, using the same "A" operation as approval
        /// but with the action key "Deactivate". It returns the procedure's Response text, or an
        /// empty string when no row comes back.
        /// </summary>
        public async Task<string> DeleteCourseComments(CourseCommentRequestInfo objRequestInfo)
        {
            try
            {
                string responseMessage = string.Empty;
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DBParameter param = new DBParameter("@CommentCode", objRequestInfo.CommentCode, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", objRequestInfo.UserCode, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);

                // This action key is the only parameter that sets this call apart from
                // ApproveCourseComments. No CommentStatus is sent, so the procedure must not rely
                // on it for this key.
                param = new DBParameter("@actionKey", "Deactivate", DbType.String, ParameterDirection.Input);
                paramCol.Add(param);

                param = new DBParameter("@dbOperation", "A", DbType.String, ParameterDirection.Input);
                paramCol.Add(param);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
				DataTable dt = await Task.Run(() =>
				{
					return objDBHelper.ExecuteDataTable("[CA].[USP_ManageCourseComments]", paramCol, CommandType.StoredProcedure);
				});
                if (dt != null && dt.Rows.Count > 0)
                {
                    responseMessage = dt.Rows[0].Field<string>("Response")!;
                }
                return responseMessage;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Course Comments Replies

        /// <summary>
        /// Adds a reply to an existing comment through USP_ManageCourseCommentReplies. It sends the
        /// comment code, reply text, user and domain and returns the first row's Response text.
        /// </summary>
        public async Task<string> ManageCourseCommentReplies(CourseCommentRepliesRequestInfo objRequestInfo)
        {
            try
            {
                string responseMessage = string.Empty;
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DBParameter param = new DBParameter("@CommentCode", objRequestInfo.CommentCode, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@ReplyDescription", objRequestInfo.ReplyDescription, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", objRequestInfo.UserCode, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                // The operation is fixed to "I", so this method sends only that one @dbOperation
                // value. Any other reply action would need a separate call with a different value.
                param = new DBParameter("@dbOperation", "I", DbType.String, ParameterDirection.Input);
                paramCol.Add(param);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
				DataTable dt = await Task.Run(() =>
				{
					return objDBHelper.ExecuteDataTable("[CA].[USP_ManageCourseCommentReplies]", paramCol, CommandType.StoredProcedure);
				});
                // As with the comment methods, a null table or an empty result gives string.Empty
                // rather than an exception.
                if (dt != null && dt.Rows.Count > 0)
                {
                    responseMessage = dt.Rows[0].Field<string>("Response")!;
                }
                return responseMessage;
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
