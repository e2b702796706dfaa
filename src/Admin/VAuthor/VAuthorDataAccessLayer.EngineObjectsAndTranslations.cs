using Microsoft.Extensions.Configuration;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.VAuthor;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using System.Linq;
using Galravia.API.Entity.Admin;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{

    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Loads the comments for one course, domain and device type, each with its replies. It
        /// calls the shared comment procedure in select mode.
        /// </summary>
        public async Task<List<CourseCommentInfo>> GetCourseCommentReplies(Guid Coursecode, long Ref_Domain_Id, int? DeviceTypeId, string CommentReference)
        {

            try
            {
                List<CourseCommentInfo> objCourseCommentInfo = new List<CourseCommentInfo>();
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                DBParameter param;
                // DeviceTypeId may be null, and it is passed through as given for the procedure to
                // handle.
                param = new DBParameter("@DeviceTypeId", DeviceTypeId, DbType.Int16, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                param = new DBParameter("@CommentReference", CommentReference, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                param = new DBParameter("@Coursecode", Coursecode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                param = new DBParameter("@Ref_Domain_ID", Ref_Domain_Id, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                // The comment procedure serves several operations, and "S" picks the read path
                // that returns the comment and reply tables.
                param = new DBParameter("@dbOperation", "S", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The helper call is synchronous, so it is moved to the thread pool to keep the
                // caller's thread free.
                var result = await Task.Run(() =>
                     objDBHelper.ExecuteDataSet("[CA].[USP_ManageCourseComments]", dBParameterCollection, CommandType.StoredProcedure));
                // When the procedure returns no table or no comment rows, the caller gets an empty
                // list rather than null.
                if (result != null && result.Tables.Count > 0 && result.Tables[0] != null && result.Tables[0].Rows.Count > 0)
                {
                    // Each comment gets the rows of the second result table whose CommentCode
                    // matches its own, so that table must exist whenever the first has rows. A
                    // comment with no replies gets an empty list, never null. The second table is
                    // scanned once per comment.
                    objCourseCommentInfo = result.Tables[0].AsEnumerable().Select(row =>
                        new CourseCommentInfo
                        {
                            CommentCode = row.Field<Guid>("CommentCode"),
                            CommentDescription = row.Field<string>("CommentDescription"),
                            CommentStatus = row.Field<bool>("CommentStatus"),
                            CommentReference = row.Field<string>("CommentReference"),
                            DeviceTypeId = row.Field<int>("DeviceTypeId"),
                            CommentedOn = row.Field<DateTime>("CommentedOn"),
                            CommentBy = row.Field<string>("CommentBy"),
                            AttachmentPath = row.Field<string>("AttachmentPath"),
                            LanguageCode = row.Field<string>("LanguageCode"),
                            UserProfile = row.Field<string>("UserProfile"),
                            objCourseReplyInfo = result.Tables[1].AsEnumerable().Where(x => x.Field<Guid>("CommentCode") == row.Field<Guid>("CommentCode")).Select(course => new CourseReplyInfo
                            {
                                ReplyCode = course.Field<Guid>("ReplyCode"),
                                ReplyDescription = course.Field<string>("ReplyDescription"),
                                ReplyBy = course.Field<string>("ReplyBy"),
                                RepliedOn = course.Field<DateTime>("RepliedOn"),
                                UserProfile = course.Field<string>("UserProfile")
                            }).ToList()
                        }).ToList();
                }
                return objCourseCommentInfo;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Assigns a reviewer to a course and returns the procedure's text response.
        /// </summary>
        public async Task<string> InsertCourseReviewers(CourseReviewersInfo objRequestInfo)
        {
            try
            {
                string responseMessage = string.Empty;

                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                DBParameter param = new DBParameter("@CourseCode", objRequestInfo.CourseCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                param = new DBParameter("@Reviewer_Id", objRequestInfo.Reviewer_Id, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                param = new DBParameter("@User_Code", objRequestInfo.User_Code, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(param);
                param = new DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                   objDBHelper.ExecuteDataTable("[CA].[USP_InsertCourseReviewers]", dBParameterCollection, CommandType.StoredProcedure));

                // If the procedure returns no row, the result is an empty string, so callers
                // cannot tell that case apart from an empty response.
                if (result != null && result.Rows.Count > 0)
                {
                    // Only the first row's Response column is read. Any other rows are ignored.
                    responseMessage = result.Rows[0].Field<string>("Response");
                }
                return responseMessage;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Reads engine script objects for one script file code and object code.
        /// </summary>
        public async Task<List<CourseEngineJSONObject>> GetCourseEngineJSONObjects(CourseEngineJSONObjectRequest objRequestInfo)
        {
            List<CourseEngineJSONObject> objCourseEngineJSONObjectList = new List<CourseEngineJSONObject>();
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@JsFileCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseEngineJSONObject.jsFileCode,
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@JsonFileCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseEngineJSONObject.JsonFileCode
                });
                // The engine object procedure is shared by read, bulk action and save calls, and
                // @dbOperation chooses among them. "S" selects rows here.
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "S"
                });
                // This method and the other engine object methods use the class-level helper
                // rather than creating their own instance.
                var result = await Task.Run(() =>
                   objDBHelper.ExecuteDataTable("[CA].[ManageCourseEngineJSONObjects]", dBParameterCollection, CommandType.StoredProcedure));

                if (result != null && result.Rows.Count > 0)
                {
                    // All the Guid and bool columns are read as non-nullable, so a DBNull in
                    // JsonFileParentCode or the other columns throws. Root objects must therefore
                    // carry a value there.
                    objCourseEngineJSONObjectList = result.AsEnumerable().Select(row => new CourseEngineJSONObject
                    {
                        jsFileCode = row.Field<Guid>("JsFileCode"),
                        JsonFileCode = row.Field<Guid>("JsonFileCode"),
                        JsonFileParentCode = row.Field<Guid>("JsonFileParentCode"),
                        JsonFileName = row.Field<string>("JsonFileName"),
                        VariableName = row.Field<string>("VariableName"),
                        IsVariableObject = row.Field<bool>("IsVariableObject"),
                        IsActive = row.Field<bool>("IsActive")

                    }).ToList();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return objCourseEngineJSONObjectList;
        }

        /// <summary>
        /// Applies one action to several engine objects at once. The selected codes travel as a
        /// single string, and the procedure splits and interprets them along with the action key.
        /// </summary>
        public async Task<int> ManageCourseEngineJSONObject(ManageActionRequest objRequestInfo)
        {
            int Response = 0;
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.selectedCodes,
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.actionKey
                });
                // "A" routes the shared procedure to its bulk action branch.
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "A"
                });
                // The helper's ExecuteNonQuery result is returned unchanged. Zero means the
                // procedure reported no affected rows.
                Response = await Task.Run(() =>
                      objDBHelper.ExecuteNonQuery("[CA].[ManageCourseEngineJSONObjects]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch (Exception)
            {
                throw;
            }
            return Response;
        }

        public async Task<int> SaveCourseEngineJSONObject(CourseEngineJSONObjectRequest objRequestInfo, string Flag)
        {
            int Response = 0;
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@JsFileCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseEngineJSONObject.jsFileCode,
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@JsonFileCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseEngineJSONObject.JsonFileCode
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@JsonFileParentCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseEngineJSONObject.JsonFileParentCode
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@JsonFileName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseEngineJSONObject.JsonFileName
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@VariableName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseEngineJSONObject.VariableName
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@IsVariableObject",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Boolean,
                    Value = objRequestInfo.objCourseEngineJSONObject.IsVariableObject
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@IsActive",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Boolean,
                    Value = objRequestInfo.objCourseEngineJSONObject.IsActive
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.UserCode
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = Flag
                });
                Response = await Task.Run(() =>
                  objDBHelper.ExecuteNonQuery("[CA].[ManageCourseEngineJSONObjects]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch (Exception)
            {
                throw;
            }
            return Response;
        }

        /// <summary>
        /// Copies page data for a course, language and domain, and hands back the raw result set.
        /// The caller is responsible for reading its tables.
        /// </summary>
        public async Task<DataSet> SaveCoursePagesData(Guid CourseCode, string LanguageCode, long Ref_Domain_Id, string UserCode)
        {
            DataSet result;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@CourseCode", CourseCode, DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@LanguageCode", LanguageCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                result = await Task.Run(() =>
                   objDBHelper.ExecuteDataSet("[CA].[USP_CopyPagesData]", paramCol, CommandType.StoredProcedure));

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;

        }

        /// <summary>
        /// Stores edited content for one form data entry, keyed by its code.
        /// </summary>
        public void SavePageFormData(TranslationPages objTranslationPages)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@EnquiryFieldDataCode", objTranslationPages.EnquiryFieldDataCode, DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@Content", objTranslationPages.Content, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                objDBHelper.ExecuteNonQuery("[CA].[USP_SavePageFormData]", paramCol, CommandType.StoredProcedure);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the language list. The procedure takes no parameters.
        /// </summary>
        public async Task<List<GoogleLanguageInfo>> GetGoogleLanguages()
        {

            List<GoogleLanguageInfo> response = new List<GoogleLanguageInfo>();
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var result = await Task.Run(() =>
                       objDBHelper.ExecuteDataSet("[dbo].[USP_GetGoogleLanguages]", ObJParameterCOl, CommandType.StoredProcedure));
                // Only the first result table is mapped. Its columns are matched to
                // GoogleLanguageInfo by the shared conversion helper.
                return ConvertDataTableToList<GoogleLanguageInfo>(result.Tables[0]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<List<EngineTooltipPropertObject>> GetEngineTooltipProperty()
        {

            List<EngineTooltipPropertObject> response = new List<EngineTooltipPropertObject>();
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var result = await Task.Run(() =>
                       objDBHelper.ExecuteDataSet("[CA].[USP_GetEngineTooltipPropertyDefaultData]", ObJParameterCOl, CommandType.StoredProcedure));

                // Default tooltip property rows come from the first result table only.
                return ConvertDataTableToList<EngineTooltipPropertObject>(result.Tables[0]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores tooltip text for one property in one language.
        /// </summary>
        public async Task<int> SaveEngineTooltipPropertyData(Galravia.API.Entity.Admin.VAuthor.EngineToolTipPorpertyInfo objEngineToolTipPorpertyInfo)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@PropertyId",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int32,
                    Value = objEngineToolTipPorpertyInfo.PropertyId,
                });
                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objEngineToolTipPorpertyInfo.LanguageCode,
                });

                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@LanguageData",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objEngineToolTipPorpertyInfo.LanguageData,
                });
                // "I" selects the insert branch of the tooltip procedure.
                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "I",
                });
                var result = await Task.Run(() =>
                      objDBHelper.ExecuteNonQuery("[CA].[USP_ManageEngineTooltipPropertyData]", ObJParameterCOl, CommandType.StoredProcedure));
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Links an audio setting to a course language and returns the procedure's status and
        /// message.
        /// </summary>
        public async Task<ResponseInfo> SaveCourseLanguageAudioSetting(CourseAudioSettingRequest objRequestInfo)
        {
            ResponseInfo objResponseInfo = new ResponseInfo();
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.LanguageCode,
                });
                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@CourseCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.CourseCode,
                });

                ObJParameterCOl.Add(new DBParameter()
                {
                    Name = "@AudioSettingCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.AudioSettingCode,
                });
                var result = await Task.Run(() =>
                      objDBHelper.ExecuteDataTable("[CA].[SP_SaveCourseLanguageAudioSetting]", ObJParameterCOl, CommandType.StoredProcedure));

                // If no row comes back, the default ResponseInfo is returned unchanged.
                if (result != null && result.Rows.Count > 0)
                {
                    // Convert.ToInt32 turns DBNull into 0 and Convert.ToString turns it into an
                    // empty string, so null Status or Message values do not throw.
                    objResponseInfo.Status = Convert.ToInt32(result.Rows[0]["Status"]);
                    objResponseInfo.Message = Convert.ToString(result.Rows[0]["Message"]);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return objResponseInfo;
        }

        /// <summary>
        /// Saves translated text and its audio URL for one content code. The Flag value tells the
        /// procedure which kind of content is being written.
        /// </summary>
        public void SaveTranslationOptions(CourseContent objTranslationOptions)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@Code", objTranslationOptions.Code, DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@TextContent", objTranslationOptions.Content, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@mp3url", objTranslationOptions.mp3url, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Flag", objTranslationOptions.Flag, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                objDBHelper.ExecuteNonQuery("[CA].[USP_SaveCourseContent]", paramCol, CommandType.StoredProcedure);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Repeats GetCoursePages and GetCoursePagesWithFormData of
        // VAuthorDataAccessLayer.CoursePagesAndSections.cs (the ones GetCourseSections calls) with
        // the same signatures and other code; kept out of the build.
#if VAUTHOR_REPEATED_COURSE_PAGES
        #region //-------------------------------------- Course Pages ----------------------------------------

        /// <summary>
        /// Lists the pages of a course in one language within a domain.
        /// </summary>
        public async Task<List<CoursePage>> GetCoursePages(CoursePageRequest objRequestInfo)
        {
            List<CoursePage> savedCoursePagesInfo = new List<CoursePage>();
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@CourseCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.CourseCode
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.Ref_Domain_Id
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.LanguageCode
                });
                var result = await Task.Run(() =>
                          objDBHelper.ExecuteDataTable("[CA].[ManageCoursePages]", dBParameterCollection, CommandType.StoredProcedure));

                // With no rows, an empty list is returned.
                if (result != null && result.Rows.Count > 0)
                {
                    // Every column here is read as a nullable type or a string, so DBNull values
                    // become null instead of throwing. The IsCSSStyleExist and IsJsFrameworkExist
                    // columns are mapped to CSSStyleExist and JsFrameworkExist.
                    savedCoursePagesInfo = result.AsEnumerable().Select(row => new CoursePage
                    {
                        CoursePageCode = row.Field<Guid?>("CoursePageCode"),
                        CoursePageName = row.Field<string>("CoursePageName"),
                        CoursePageDisplayName = row.Field<string>("CoursePageDisplayName"),
                        CoursePageView = row.Field<string>("CoursePageView"),
                        Content = row.Field<string>("Content"),
                        JsFilePath = row.Field<string>("JsFilePath"),
                        ExClusiveFilesPath = row.Field<string>("ExClusiveFilesPath"),
                        HotspotFilesPath = row.Field<string>("HotspotFilesPath"),
                        InputField = row.Field<int?>("InputField"),
                        CourseLanguageCode = row.Field<Guid?>("CourseLanguageCode"),
                        CSSStyleExist = row.Field<bool?>("IsCSSStyleExist"),
                        JsFrameworkExist = row.Field<bool?>("IsJsFrameworkExist")
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return savedCoursePagesInfo;
        }

        /// <summary>
        /// Returns the page and form data result set without mapping it. The caller reads the
        /// tables by position.
        /// </summary>
        public async Task<DataSet> GetCoursePagesWithFormData(CoursePageRequest objRequestInfo)
        {
            DataSet result;
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@CourseCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.CourseCode
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.Ref_Domain_Id
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.LanguageCode
                });
                result = await Task.Run(() =>
                        objDBHelper.ExecuteDataSet("[CA].[USP_GetCoursePagesWithFormData]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        #endregion
#endif

        #region //-------------------------------------- Dispose ----------------------------------------
        /// <summary>
        /// The class holds nothing here that needs releasing, so Dispose does no work.
        /// </summary>
        public void Dispose()
        {

        }


        #endregion

    }
}
