/*
 * Course-authoring data access: resource attachments, copying and saving course language data,
 * reordering authoring items, mapping layouts and templates to a domain, and course audio
 * settings. Each method builds a DBParameterCollection of typed input parameters, runs one stored
 * procedure in the [CA] schema through MSSqlDBHelper, and shapes the result. The result is a JSON
 * string or sentinel, a scalar as text, a mapped list, a Status/Message pair, or a raw count. Most
 * async methods wrap the synchronous helper call in Task.Run and await it. Some build a fresh
 * helper from _configuration, while others use the class's shared objDBHelper field. Several
 * procedures are shared between methods and told apart only by the @dbOperation code each method
 * passes.
 */
using System.Data;
using System.Text.Json.Nodes;
using Galravia.API.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.VAuthor;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;


namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Creates, deletes or reads attachment rows through one procedure; the caller's
        /// dbOperation code picks both the procedure's action and how this method reads the result.
        /// </summary>
        public async Task<string> ManageCourseResourceAttachments(ResourceAttachmentsInfo objRequestInfo)
        {
            // Stays empty and is returned as-is when the read path finds a null first table.
            string response = string.Empty;
            try
            {
                // All eight values are always sent, whatever the operation, so the procedure
                // receives the same parameter set for insert, delete and read.
                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter objDBParameter = new DataHelper.DataHelper.DBParameter("@Attachment_Id", objRequestInfo.Attachment_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@ReferenceCode", objRequestInfo.ReferenceCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@AttachmentName", objRequestInfo.AttachmentName, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@AttachmentType", objRequestInfo.AttachmentType, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@AttachmentPath", objRequestInfo.AttachmentPath, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objRequestInfo.Ref_Domain_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", objRequestInfo.UserCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                objDBParameter = new DataHelper.DataHelper.DBParameter("@dbOperation", objRequestInfo.dbOperation, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                objDBParameterCollection.Add(objDBParameter);

                // A new helper is built per call from the injected configuration rather than using
                // the class-level objDBHelper.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // The comparison is exact and case-sensitive: "I" and "D" return a scalar, while
                // every other code, including "i", "d", "S" or an empty string, takes the dataset
                // path below.
                if (objRequestInfo.dbOperation == "I" || objRequestInfo.dbOperation == "D")
                {
                    // The procedure's first returned value is turned into text, so a numeric 42
                    // comes back to the caller as "42".
                    response = (await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[ManageCourseResourceAttachments]", objDBParameterCollection, System.Data.CommandType.StoredProcedure)).ConfigureAwait(true)).ToString();
                }
                else
                {
                    // The read path expects the first result set to hold the attachment rows; any
                    // further tables in the dataset are ignored.
                    DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[ManageCourseResourceAttachments]", objDBParameterCollection, System.Data.CommandType.StoredProcedure)).ConfigureAwait(true));
                    // When the first table is null, no sentinel is set, so the caller gets an
                    // empty string rather than "NORECORDSFOUND".
                    if (ds.Tables[0] != null)
                    {
                        // Zero rows are reported with the text sentinel instead of an empty JSON
                        // array, so callers must check for "NORECORDSFOUND" before parsing.
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            response = "NORECORDSFOUND";
                        }
                        else
                        {
                            // Newtonsoft serializes the table as a JSON array with one object per
                            // row, keyed by column name, e.g. [{"Attachment_Id":5,...}].
                            response = JsonConvert.SerializeObject(ds.Tables[0]);
                        }
                        // An empty JSON array is mapped to the same sentinel, so every empty
                        // outcome of the read path looks alike to the caller.
                        if (response == "[]")
                        {
                            response = "NORECORDSFOUND";
                        }
                    }
                }

                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies a course into another language by running one procedure and returns its scalar
        /// result as a string.
        /// </summary>
        public async Task<string> CopyCourseLanguage(string UserCode, CopyCourseLanguageVO objCopyCourse)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();

                // CourseCode is sent as a Guid, so the VO value must be a Guid or convertible to
                // one when the helper binds it.
                DataHelper.DataHelper.DBParameter objDbParameter = new DataHelper.DataHelper.DBParameter("@CourseCode", objCopyCourse.CourseCode, System.Data.DbType.Guid);
                paramCol.Add(objDbParameter);

                // The acting user comes from the separate UserCode argument, not from the VO.
                objDbParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_Id", objCopyCourse.Ref_Domain_Id, System.Data.DbType.Int64);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@CourseName", objCopyCourse.CourseName, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                // The VO's LanguageCode is the target language of the copy, bound to
                // @To_LanguageCode.
                objDbParameter = new DataHelper.DataHelper.DBParameter("@To_LanguageCode", objCopyCourse.LanguageCode, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this._configuration);
                // Convert.ToString turns a null or DBNull scalar into an empty string instead of
                // throwing, so "no value" reaches the caller as "".
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[USP_CopyCourseLanguage]", paramCol, System.Data.CommandType.StoredProcedure)).ConfigureAwait(true));

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a course's per-language name and statements for one domain and language; it is
        /// synchronous and returns nothing, so success is signalled only by the absence of an
        /// exception.
        /// </summary>
        public void SaveCourseLanguageData(string UserCode, CourseLanguageDataVO objCourseLanagugaeData)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();

                // Each of the eight values is passed straight from the VO except UserCode, which
                // is the method argument.
                DataHelper.DataHelper.DBParameter objDbParameter = new DataHelper.DataHelper.DBParameter("@CourseCode", objCourseLanagugaeData.CourseCode, System.Data.DbType.Guid);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@CourseName", objCourseLanagugaeData.CourseName, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@HeadsetStatement", objCourseLanagugaeData.HeadsetStatement, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@ProvideClosingStatement", objCourseLanagugaeData.ProvideClosingStatement, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@DisclaimerStatement", objCourseLanagugaeData.DisclaimerStatement, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objCourseLanagugaeData.Ref_Domain_Id, System.Data.DbType.Int64);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@LanguageCode", objCourseLanagugaeData.LanguageCode, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(objDbParameter);


                // Like the other methods that use a local helper, this one builds it from
                // _configuration for this call only.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this._configuration);
                // Runs on the caller's thread, so the caller sees completion and any error.
                objDBHelper.ExecuteNonQuery("[CA].[USP_SaveCourseLanguageData]", paramCol, System.Data.CommandType.StoredProcedure);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Moves an item in the authoring structure by sending both its current and new positions,
        /// then returns the procedure's scalar result as text.
        /// </summary>
        public async Task<string> ChangeCourseAuthoringSequence(string UserCode, CourseAuthoringSequence objFormCreatorSequence)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();

                // Parameters come in current/new pairs (section parent id, sequence, page index,
                // section index), so the procedure can locate the item where it was and where it
                // goes.
                DataHelper.DataHelper.DBParameter objDbParameter = new DataHelper.DataHelper.DBParameter("@newSectionParentId", objFormCreatorSequence.newSectionParentId, System.Data.DbType.Int64);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@curSectionParentId", objFormCreatorSequence.curSectionParentId, System.Data.DbType.Int64);
                paramCol.Add(objDbParameter);

                // Sequences are bound as Double, so fractional positions such as 2.5 survive the
                // round trip rather than being truncated to integers.
                objDbParameter = new DataHelper.DataHelper.DBParameter("@curSequence", objFormCreatorSequence.curSequence, System.Data.DbType.Double);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@newSequence", objFormCreatorSequence.newSequence, System.Data.DbType.Double);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@curpageIndex", objFormCreatorSequence.curpageIndex, System.Data.DbType.Int32);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@newpageIndex", objFormCreatorSequence.newpageIndex, System.Data.DbType.Int32);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@newsectionIndex", objFormCreatorSequence.newsectionIndex, System.Data.DbType.Int32);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@curSectionIndex", objFormCreatorSequence.curSectionIndex, System.Data.DbType.Int32);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@CourseCode", objFormCreatorSequence.CourseCode, System.Data.DbType.Guid);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@Id", objFormCreatorSequence.Id, System.Data.DbType.Int64);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@PageCode", objFormCreatorSequence.PageCode, System.Data.DbType.Guid);
                paramCol.Add(objDbParameter);

                // actionType is passed through as text; this method does not check its value, so
                // the procedure alone decides what each action means.
                objDbParameter = new DataHelper.DataHelper.DBParameter("@actionType", objFormCreatorSequence.actionType, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_Id", objFormCreatorSequence.Ref_Domain_Id, System.Data.DbType.Int64);
                paramCol.Add(objDbParameter);

                objDbParameter = new DataHelper.DataHelper.DBParameter("@LanguageCode", objFormCreatorSequence.LanguageCode, System.Data.DbType.String);
                paramCol.Add(objDbParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this._configuration);
                // A null or DBNull scalar becomes an empty string through Convert.ToString.
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[USP_ManageCourseAuthoringSequence]", paramCol, System.Data.CommandType.StoredProcedure)).ConfigureAwait(true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists the course layouts for a domain, each with an IsChecked flag, by calling the
        /// layout-mapping procedure in its "S" mode.
        /// </summary>
        public async Task<List<CourseLayout>> GetAssignedDoaminLayouts(RequestInfo objRequestInfo)
        {
            DataHelper.DataHelper.DBParameterCollection objDPC;
            // Starts as an empty list, so a null or empty result table gives the caller an empty
            // list, never null.
            List<CourseLayout> objCourseLayoutList = new List<CourseLayout>();
            try
            {
                objDPC = new DataHelper.DataHelper.DBParameterCollection();
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // "S" is fixed here; AssignDomainCourseLayout calls the same procedure with "A",
                // so the code alone selects between listing and assigning.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "S"
                });
                // Uses the shared objDBHelper field rather than a per-call helper, and runs the
                // synchronous query on the thread pool.
                System.Data.DataTable dt = await Task.Run(() => this.objDBHelper.ExecuteDataTable("[CA].[ManageCourseLayoutMapping]", objDPC, System.Data.CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    objCourseLayoutList = (from row in dt.AsEnumerable()
                                           select new CourseLayout()
                                           {
                                               // Field<Guid> and Field<bool> throw if the column is
                                               // DBNull, so every row must carry a LayoutCode and
                                               // an IsChecked value; only LayoutName may be null.
                                               LayoutCode = row.Field<Guid>("LayoutCode"),
                                               LayoutName = row.Field<string?>("LayoutName"),
                                               IsChecked = row.Field<bool>("IsChecked")
                                           }).ToList();
                }
                return objCourseLayoutList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves layout assignments for a domain by sending the selected codes and an action key to
        /// the layout-mapping procedure in "A" mode.
        /// </summary>
        public async Task<int> AssignDomainCourseLayout(ManageActionRequest objRequestInfo)
        {
            DataHelper.DataHelper.DBParameterCollection objDPC;
            int resultStatus = 0;
            try
            {
                objDPC = new DataHelper.DataHelper.DBParameterCollection();
                // The selected layout codes travel as one string parameter, so any list format,
                // such as a delimiter, has to be one the procedure can split.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.selectedCodes
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.UserCode
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.actionKey
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // "A" selects assigning in the same procedure that GetAssignedDoaminLayouts reads
                // with "S".
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "A"
                });
                // The returned integer is whatever the helper's ExecuteNonQuery reports for the
                // procedure, and it is passed back unchanged; exceptions bypass the return and
                // propagate.
                resultStatus = await Task.Run(() => this.objDBHelper.ExecuteNonQuery("[CA].[ManageCourseLayoutMapping]", objDPC, System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
            return resultStatus;
        }

        /// <summary>
        /// Lists course templates for a domain with their IsChecked flag, using the
        /// template-mapping procedure in "S" mode in the same way as the layout list.
        /// </summary>
        public async Task<List<CourseTemplate>> GetAssignedDoaminTemplates(RequestInfo objRequestInfo)
        {
            DataHelper.DataHelper.DBParameterCollection objDPC;
            List<CourseTemplate> objCourseTemplateList = new List<CourseTemplate>();
            try
            {
                objDPC = new DataHelper.DataHelper.DBParameterCollection();
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "S"
                });
                // Reads through the shared objDBHelper field; a null or empty table leaves the
                // list empty.
                System.Data.DataTable dt = await Task.Run(() => this.objDBHelper.ExecuteDataTable("[CA].[ManageCourseTemplateMapping]", objDPC, System.Data.CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    objCourseTemplateList = (from row in dt.AsEnumerable()
                                             select new CourseTemplate()
                                             {
                                                 // CourseTemplateCode and IsChecked must be non-null
                                                 // in every row, because Field<T> on a non-nullable
                                                 // type throws for DBNull.
                                                 CourseTemplateCode = row.Field<Guid>("CourseTemplateCode"),
                                                 TemplateName = row.Field<string?>("TemplateName"),
                                                 IsChecked = row.Field<bool>("IsChecked")
                                             }).ToList();
                }
                return objCourseTemplateList;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Saves template assignments for a domain, sending the same five values as
        /// AssignDomainCourseLayout but to the template-mapping procedure.
        /// </summary>
        public async Task<int> AssignDomainCourseTemplate(ManageActionRequest objRequestInfo)
        {
            DataHelper.DataHelper.DBParameterCollection objDPC;
            int resultStatus = 0;
            try
            {
                objDPC = new DataHelper.DataHelper.DBParameterCollection();
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.selectedCodes
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.UserCode
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.actionKey
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "A"
                });
                // Returns the helper's ExecuteNonQuery result as-is, with 0 only if the helper
                // itself reports 0.
                resultStatus = await Task.Run(() => this.objDBHelper.ExecuteNonQuery("[CA].[ManageCourseTemplateMapping]", objDPC, System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
            return resultStatus;
        }

        /// <summary>
        /// Saves one audio setting through the audio-settings procedure, with the operation code
        /// chosen by the caller, and returns the Status and Message from the first result row.
        /// </summary>
        public async Task<ResponseInfo> SaveCourseAudioSetting(CourseAudioSettingRequestInfo objRequestInfo, string dbOperation)
        {
            try
            {
                ResponseInfo objResponseInfo = new ResponseInfo();

                // All values except Ref_Domain_ID, UserCode and dbOperation come from the nested
                // objCourseAudioSettingInfo, which must be non-null or building the first
                // parameter throws.
                DataHelper.DataHelper.DBParameterCollection objDPC = new DataHelper.DataHelper.DBParameterCollection();
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@AudioSettingCode",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Guid,
                    Value = objRequestInfo.objCourseAudioSettingInfo.AudioSettingCode
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@CourseLanguageCode",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.CourseLanguageCode
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Engine",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.Engine
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.LanguageCode
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@MediaType",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.MediaType
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Provider",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.Provider
                });
                // SampleRate is sent as text, not as a number, so the procedure receives values
                // such as "24000" as strings.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@SampleRate",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.SampleRate
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@TextType",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.TextType
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@VoiceName",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.VoiceName
                });
                 objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Gender",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.Gender
                });

                // Pitch is bound as Int64, so the setting's pitch must be a whole number.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Pitch",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.objCourseAudioSettingInfo.Pitch
                });

                // The setting's SettingName value is what the procedure receives as @textContent.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@textContent",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.objCourseAudioSettingInfo.SettingName
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.UserCode
                });
                // Unlike ManageCourseAudioSetting, which always sends "D", this method passes the
                // caller's code through, so one procedure serves several operations.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = dbOperation
                });
                // A per-call helper is built here, while ManageCourseAudioSetting uses the shared
                // objDBHelper field.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this._configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[ManageCourseAudioSettings]", objDPC, System.Data.CommandType.StoredProcedure));
                // With no rows, the ResponseInfo keeps its default Status and Message, and the
                // caller cannot tell that apart from a row that returned those same values.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Field<int> requires the Status column to be exactly an int and non-null; a
                    // bigint or DBNull value throws here.
                    objResponseInfo.Status = dt.Rows[0].Field<int>("Status");
                    objResponseInfo.Message = dt.Rows[0].Field<string>("Message");
                }
                return objResponseInfo;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Acts on a set of audio settings by sending selected codes and an action key to the
        /// audio-settings procedure with the operation fixed to "D", and returns its Status and
        /// Message.
        /// </summary>
        public async Task<ResponseInfo> ManageCourseAudioSetting(ManageActionRequest objRequestInfo)
        {
            ResponseInfo objResponseInfo = new ResponseInfo();
            try
            {
                DataHelper.DataHelper.DBParameterCollection objDPC = new DataHelper.DataHelper.DBParameterCollection();
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.selectedCodes
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.actionKey
                });
                // No @UserCode is sent here, unlike SaveCourseAudioSetting, so the procedure gets
                // only codes, action key, domain and operation.
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDPC.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "D"
                });
                // Uses the shared objDBHelper field, so this call depends on the rest of the class
                // having set it up.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[ManageCourseAudioSettings]", objDPC, System.Data.CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Convert.ToInt32 accepts any numeric column type, so a bigint or decimal
                    // Status of 1 becomes 1, but a DBNull Status still throws
                    // InvalidCastException.
                    objResponseInfo.Status = Convert.ToInt32(dt.Rows[0]["Status"]);
                    // Convert.ToString maps a DBNull Message to an empty string instead of
                    // throwing.
                    objResponseInfo.Message = Convert.ToString(dt.Rows[0]["Message"]);
                }

            }
            catch
            {
                throw;
            }
            // Returned from outside the try, so an empty result still yields a non-null
            // ResponseInfo with default values.
            return objResponseInfo;
        }

    }

}
