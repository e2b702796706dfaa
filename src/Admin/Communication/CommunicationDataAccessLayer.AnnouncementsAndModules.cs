/*
 * Wraps calls to SQL Server stored procedures for user announcements, announcement trigger names,
 * template key categories, generic modules, communication templates and a domain thread count.
 * Each method builds its own DBParameterCollection from the request values, creates a new
 * MSSqlDBHelper from the shared _configuration, runs one procedure and maps the first result table
 * into entity objects or a scalar. The methods share no state apart from _configuration, so they
 * can be called in any order. Most push the synchronous helper call onto the thread pool with
 * Task.Run and await it, and any exception is rethrown to the caller.
 */
using System.Data;
using System.Dynamic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Communication;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Loads the announcements for one user in one domain by calling the shared
        /// ManageAnnouncements procedure with the operation set to "GET".
        /// objRequestInfo.objAnnouncement must be non-null, because all four parameters are read
        /// from it. Returns an empty list when the procedure yields no table or no rows.
        /// </summary>
        public async Task<List<Announcement>> GetUserAnnouncements(AnnouncementRequest objRequestInfo)
        {
            // Starts as an empty list, so the caller gets an empty list rather than null when
            // nothing matches.
            List<Announcement> objCourseLayoutList = new List<Announcement>();
            try
            {
                DBParameterCollection objParam = new DBParameterCollection();
                objParam.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.objAnnouncement.Ref_Domain_ID
                });
                objParam.Add(new DBParameter
                {
                    Name = "@Ref_User_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.objAnnouncement.Ref_User_Id
                });
                // The same procedure also handles updates, and this value selects its read branch;
                // UpdateUserAnnouncementsReadStatus sends "A" plus an action key instead.
                objParam.Add(new DBParameter
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "GET"
                });
                objParam.Add(new DBParameter
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objAnnouncement.UserCode
                });
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // ExecuteDataTable is synchronous, so Task.Run moves the database wait onto a
                // thread-pool thread and the caller's thread is released while it runs.
                DataTable dt = await Task<DataTable>.Run(() => objDBHelper.ExecuteDataTable("[Announcements].[ManageAnnouncements]", objParam, CommandType.StoredProcedure));


                if (dt != null && dt.Rows.Count > 0)
                {
                    // Field<long> and Field<bool> throw on a DBNull cell, so those columns must
                    // never be NULL. ReadDateTime is read as DateTime? so unread rows with no read
                    // time map to null. The ! on the string columns only silences nullable
                    // warnings; a NULL cell still arrives as null.
                    objCourseLayoutList = dt.AsEnumerable().Select(row => new Announcement()
                    {
                        Ref_User_Announcements_Id = row.Field<long>("Ref_User_Announcements_Id"),
                        Ref_User_Id = row.Field<long>("Ref_User_Id"),
                        Message = row.Field<string>("Message")!,
                        AnnouncementType = row.Field<string>("AnnouncementType")!,
                        Attachment = row.Field<string>("Attachment")!,
                        IsRead = row.Field<bool>("IsRead"),
                        ReadDateTime = row.Field<DateTime?>("ReadDateTime"),
                        Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                        ButtonLabel = row.Field<string>("ButtonLabel")!,
                    }).ToList();
                }

            }
            catch
            {
                throw;
            }
            return objCourseLayoutList;
        }

        /// <summary>
        /// Marks one user announcement as read through the same ManageAnnouncements procedure.
        /// Unlike the reader above, it runs on the caller's thread and returns nothing, so success
        /// is only signalled by the absence of an exception.
        /// </summary>
        public void UpdateUserAnnouncementsReadStatus(AnnouncementRequest objRequestInfo)
        {
            try
            {
                DBParameterCollection objParam = new DBParameterCollection();
                // Ref_User_Announcements_Id identifies the row to update; the domain, user and
                // user-code values go along with it to the procedure.
                objParam.Add(new DBParameter
                {
                    Name = "@Ref_User_Announcements_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.objAnnouncement.Ref_User_Announcements_Id
                });
                objParam.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.objAnnouncement.Ref_Domain_ID
                });
                objParam.Add(new DBParameter
                {
                    Name = "@Ref_User_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.objAnnouncement.Ref_User_Id
                });
                // "A" together with the action key "UPDATEREADSTATUS" selects the read-status
                // update inside the procedure, as opposed to the "GET" read path.
                objParam.Add(new DBParameter
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "A"
                });
                objParam.Add(new DBParameter
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "UPDATEREADSTATUS"
                });
                objParam.Add(new DBParameter
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objAnnouncement.UserCode
                });
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // ExecuteNonQuery discards any result set, so the procedure's outcome is not
                // inspected here.
                objDBHelper.ExecuteNonQuery("[Announcements].[ManageAnnouncements]", objParam, CommandType.StoredProcedure);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the "Name" column of every row produced for the domain, in the order the
        /// procedure returns them. A null table and an empty table both give an empty list, so
        /// callers never receive null.
        /// </summary>
        public async Task<List<string>> GetAnnouncementTriggerNames(long domainID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter strDomainId = new DBParameter("@DomainID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(strDomainId);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The using block disposes the DataTable when it exits. ToList inside the block
                // builds the list before that happens, so the returned strings do not depend on
                // the disposed table.
                using (DataTable dt = await Task<DataTable>.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_GetAnnouncementTriggerNames]", ObJParameterCOl, CommandType.StoredProcedure)))
                {
                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // A NULL Name cell becomes a null entry in the list rather than being
                            // skipped.
                            return dt.AsEnumerable().Select(row => row.Field<string>("Name")).ToList();
                        }
                        else
                        {
                            return new List<string>();
                        }

                    }
                    else
                    {
                        return new List<string>();
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        public async Task<List<string>> GetTemplateKeyCategory(long domainID = 0)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter strDomainId = new DBParameter("@DomainID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(strDomainId);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                using (DataTable dt = await Task<DataTable>.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_GetTemplateKeyCategory]", ObJParameterCOl, CommandType.StoredProcedure)))
                {
                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // Each row adds one string, so duplicate categories in the result stay
                            // duplicated.
                            return dt.AsEnumerable().Select(row => row.Field<string>("KeyCategory")).ToList();
                        }
                        else
                        {
                            return new List<string>();
                        }

                    }
                    else
                    {
                        return new List<string>();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads control option entries for a domain into a ResponseList. Only the first table of
        /// the returned DataSet is mapped, and an empty ResponseList comes back when there are no
        /// tables.
        /// </summary>
        public async Task<ResponseList<GenericControlsModel>> GetModuleName(long Ref_Domain_ID)
        {
            try
            {
                ResponseList<GenericControlsModel> rsMM = new ResponseList<GenericControlsModel>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter strDomainId = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(strDomainId);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet can return several tables; any after Tables[0] are ignored here.
                DataSet ds = await Task<DataSet>.Run(() => objDBHelper.ExecuteDataSet("[dbo].[GetAllModuleName_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Ref_Control_Type_ID is read as a non-nullable long, so a NULL there throws
                    // during mapping; Controls_Options may be null.
                    IList<GenericControlsModel> ctrlOptionsRss = ds.Tables[0].AsEnumerable().Select(
                        Row => new GenericControlsModel
                        {
                            controlsOptions = Row.Field<string>("Controls_Options"),
                            refControlTypeID = Row.Field<long>("Ref_Control_Type_ID")
                        }).ToList();

                    rsMM.AddRange(ctrlOptionsRss);
                }

                return rsMM;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one module's fields to CreateUpdate_GenModules_V2 and returns the id and message
        /// from the first result row. mod must be non-null. Whether a module is created or updated
        /// is decided by the procedure from these inputs.
        /// </summary>
        public async Task<ResponseModel> CreateUpdateGenModules(AdminGenericModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter objParam = new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);


                // These parameter names carry a trailing space exactly as written, and they are
                // passed to the helper in that form.
                objParam = new DBParameter("@Module_Code ", mod.moduleCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Purchase_ID ", mod.purchaseID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Module_Name ", mod.name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Description ", mod.description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task<DataSet>.Run(() => objDBHelper.ExecuteDataSet("[dbo].[CreateUpdate_GenModules_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Reads row 0 without checking the row count, so the method relies on the
                    // procedure returning at least one row whenever it returns a table.
                    // DBNull.ToString gives "", so a NULL Scope_Identity becomes an empty id.
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString()!;
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString()!;
                }

                // If no table came back, res keeps the default values of a new ResponseModel.
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a module identified by user, module code and domain, and returns the same
        /// id/message pair shape as CreateUpdateGenModules, taken from the first row of
        /// Delete_GenModules_V2.
        /// </summary>
        public async Task<ResponseModel> DeleteGenModules(AdminGenericModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter objParam = new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Module_Code ", mod.moduleCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task<DataSet>.Run(() => objDBHelper.ExecuteDataSet("[dbo].[Delete_GenModules_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // As in the create path, the first row is read directly, so an empty first
                    // table makes Rows[0] throw and that exception reaches the caller.
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString()!;
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString()!;
                }

                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists the generic modules of a domain, converting GUIDs and dates to strings for the
        /// AdminGenericModel fields.
        /// </summary>
        public async Task<ResponseList<AdminGenericModel>> GetGenModules(long Ref_Domain_ID)
        {
            try
            {
                ResponseList<AdminGenericModel> rsMM = new ResponseList<AdminGenericModel>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter strDomainId = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(strDomainId);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task<DataSet>.Run(() => objDBHelper.ExecuteDataSet("[dbo].[GetAllRecords_GenModules_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Module_Code is stored as a GUID and turned into its default string form. The
                    // two dates are read as non-nullable DateTime and formatted with
                    // DateTime.ToString, which follows the current culture. Field<DateTime> and
                    // Field<bool> throw if any row holds NULL in those columns.
                    IList<AdminGenericModel> getRss = ds.Tables[0].AsEnumerable().Select(
                        Row => new AdminGenericModel
                        {
                            moduleCode = Row.Field<Guid>("Module_Code").ToString(),
                            purchaseID = Row.Field<string>("Purchase_ID"),
                            name = Row.Field<string>("Module_Name").ToString(),
                            description = Row.Field<string>("Description"),

                            createdBy = Row.Field<string>("CreatedBy"),
                            CreatedDateTime = Row.Field<DateTime>("CreatedDatetime").ToString(),
                            modifiedBy = Row.Field<string>("ModifiedBy"),
                            modifiedDateTime = Row.Field<DateTime>("ModifiedDatetime").ToString(),
                            isActive = Row.Field<bool>("IsActive"),
                            isDeleted = Row.Field<bool>("IsDeleted")
                        }).ToList();

                    // Modules are appended in the order the procedure returns them; no sorting or
                    // filtering happens here.
                    rsMM.AddRange(getRss);
                }

                return rsMM;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends every template field to Create_Update_Templates_V2 and returns the "Msg" text from
        /// the first result row. It returns an empty string when no table comes back, so callers
        /// cannot tell "no result" from an empty message.
        /// </summary>
        public async Task<string> Create_Update_Templates(Templates_Model mod)
        {
            string result = string.Empty;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                // The *_Codes values are passed as single strings, so any list of codes must
                // already be packed into one string by the caller in whatever format the procedure
                // expects.
                DBParameter objParam = new DBParameter("@Module_Codes", mod.module_Codes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Event_Codes", mod.event_Codes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Category_Codes", mod.category_Codes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Template_Keys_Codes", mod.template_Keys_Codes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@AttachmentKey", mod.attachment_Keys_Codes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Mode_Code", mod.mode_Code, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                // TemplateCode is the only GUID-typed parameter; all other identifiers here are
                // strings or Int64.
                objParam = new DBParameter("@TemplateCode", mod.templateCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Identifier", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@To", mod.to, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@CC", mod.cc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@BCC", mod.bcc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Signature_Identifier", mod.signature_Identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Subject", mod.subject, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Static_Attachment", mod.static_Attachment, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Language_ID", mod.language_ID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Body", mod.body, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Active_Flag", mod.active_Flag, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@IsGlobal", mod.isGlobal, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@IsAttachmentAvailable", mod.isAttachmentAvailable, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);


                objParam = new DBParameter("@Ref_Domain_ID", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                // Flag and MajorChange are passed through unchanged; this method does not
                // interpret them.
                objParam = new DBParameter("@Flag", mod.flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@MajorChange", mod.isMajorChange, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                // jsonTemplate is sent as a plain string and is not parsed or validated before the
                // call.
                objParam = new DBParameter("@jsonTemplate", mod.jsonTemplate, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@AnnouncementType", mod.AnnouncementType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@Switch_Link_ID", mod.Switch_Link_ID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@ButtonLabel", mod.ButtonLabel, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                objParam = new DBParameter("@IsFullWidthTemplates", mod.IsFullWidthTemplates, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task<DataSet>.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Create_Update_Templates_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Row 0 is read directly, with the same reliance on at least one row as the
                    // module methods; a NULL Msg becomes "".
                    result = ds.Tables[0].Rows[0]["Msg"].ToString()!;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the numeric "Response" value from the first row of GetMasterThread for a domain,
        /// or 0 when there is no table or no rows. A call with no argument sends 0 as the domain
        /// ID.
        /// </summary>
        public async Task<long> getDomainThread(long Ref_Domain_ID = 0)
        {
            // Stays 0 unless a row is found, so 0 also means "no result".
            long countThread = 0;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter strDomainId = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(strDomainId);

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task<DataTable>.Run(() => objDbHelper.ExecuteDataTable("[Campaign].[GetMasterThread]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The cell is turned into a string and then parsed, so a value such as 12 or
                    // the text "12" both yield 12L. A NULL cell becomes "" and Convert.ToInt64("")
                    // throws FormatException, which is rethrown below. Text that is not numeric
                    // throws the same way.
                    countThread = Convert.ToInt64(dt.Rows[0]["Response"].ToString());
                }
            }
            catch
            {
                throw;
            }
            return countThread;
        }
    }
}
