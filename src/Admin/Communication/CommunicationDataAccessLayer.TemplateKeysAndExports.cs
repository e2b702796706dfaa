/*
 * The methods here each build a DBParameterCollection, run one SQL Server stored procedure through
 * a fresh MSSqlDBHelper wrapped in Task.Run, and then either map the result into models or hand it
 * back as it is. Sender emails and template keys are read into ResponseList models; stored sender
 * passwords are decrypted with the key of the requested domain. Saving a template key is a
 * two-step flow: the main upsert returns an id, and only when that id is usable and the key is
 * static are per-language values written. The export methods return the procedure's DataTable
 * unchanged. The manage methods report "Success" whenever no exception escapes, and Unsubscribe
 * turns an encrypted token into a Guid and reports a status code.
 */
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Communication;
using Galravia.API.Security;


namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        #region Senderemail

        /// <summary>
        /// Reads sender emails for one domain and returns an empty list when no table comes back.
        /// Rows are mapped only from the first table.
        /// </summary>
        public async Task<ResponseList<SenderEmailModel>> GetAllSenderEmails(long Ref_Domain_ID)
        {
            try
            {
                ResponseList<SenderEmailModel> rsMM = new ResponseList<SenderEmailModel>();

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // Only the password decryption uses this; the key comes from the Ref_Domain_ID
                // argument, not from each row's own domain column.
                var clsCommon = new ClsCommon(_configuration);
                DBParameter ObJParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                // ExecuteDataSet is synchronous, so Task.Run moves it to a thread pool thread and
                // lets the caller await it.
                DataSet ds = await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[GetAllRecord_SenderEmails_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Select is deferred. The mapping, including every password decryption, runs
                    // only when ToList is called below, so a decryption error surfaces there and
                    // is still inside the try.
                    var senderEmailQuery = ds.Tables[0].AsEnumerable().Select(Row =>
                    {
                        // The Guid code is turned into a string, and both dates use
                        // DateTime.ToString() with the current culture. A password that is blank
                        // after trimming becomes "" and is not decrypted.
                        return new SenderEmailModel()
                        {
                            senderEmailCode = Row.Field<Guid>("SenderEmail_Code").ToString(),
                            name = Row.Field<string>("Name"),
                            description = Row.Field<string>("Description"),
                            email = Row.Field<string>("Email"),
                            refDomainID = Row.Field<long?>("Ref_Domain_ID"),
                            domainName = Row.Field<string>("DomainName"),
                            password = Row.Field<string>("Password").Trim() == "" ? "" : ClsEncryption.DecryptString(Row.Field<string>("Password"), clsCommon.GetEncryptionKey(Ref_Domain_ID)),
                            identifier = Row.Field<string>("Identifier"),
                            apiDetailCode = Row.Field<Guid?>("apiDetailCode"),
                            api = Row.Field<string>("Api"),
                            createdBy = Row.Field<string>("CreatedBy"),
                            CreatedDateTime = Row.Field<DateTime>("CreatedDatetime").ToString(),
                            modifiedBy = Row.Field<string>("ModifiedBy"),
                            modifiedDateTime = Row.Field<DateTime>("ModifiedDatetime").ToString(),
                            isActive = Row.Field<bool>("IsActive"),
                            isDeleted = Row.Field<bool>("IsDeleted"),
                            entityID = Row.Field<string>("EntityID"),
                        };
                    });
                    // Materialising here fixes the list before it is copied into the response.
                    IList<SenderEmailModel> SenderEmails = senderEmailQuery.ToList();
                    rsMM.AddRange(SenderEmails);
                }
                return rsMM;
            }
            catch (Exception ex)
            {
                // Any failure from the query, the mapping or decryption reaches the caller.
                throw ex;
            }

        }

        /// <summary>
        /// Upserts a template key, then stores its per-language values. Only the first row of the
        /// first returned table is read, and it must carry the Scope_Identity and Msg columns.
        /// </summary>
        public async Task<ResponseModel> CreateUpdateTemplateKeys(TemplateKeysModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();


                // Every model field goes to the procedure as a separate input parameter. The
                // parameter names must match the procedure's own names, because nothing here
                // checks them.
                DBParameter ObJParameter = new DBParameter("@templateKeyCode", mod.templateKeyCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@identifier", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@contentType", mod.contentType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@description", mod.description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@domainName", mod.domainName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@isActive", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@isDeleted", mod.isDeleted, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@isGlobal", mod.isGlobal, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@keyValueEncrypted", mod.keyValueEncrypted, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@IsEmbeddedImage", mod.isEmbeddedImage, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@name", mod.name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@refDomainID", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@refUserID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@sampleData", mod.sampleData, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@staticKey", mod.staticKey, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@valueFetchFromStaticKey", mod.valueFetchFromStaticKey, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@extras", mod.extras, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                ObJParameter = new DBParameter("@isAttachmentKey", mod.isAttachmentKey, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                ObJParameter = new DBParameter("@encryptValue", mod.encryptValue, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                ObJParameter = new DBParameter("@sameforall", mod.sameforall, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                ObJParameter = new DBParameter("@saveAsDomainwise", mod.saveAsDomainwise, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                // KeyCategory is the last parameter added. Order does not matter here because each
                // parameter is matched by name.
                ObJParameter = new DBParameter("@KeyCategory", mod.KeyCategory, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                // Only this call goes through Task.Run. The language inserts below run
                // synchronously on whatever thread resumes after this await.
                DataSet ds = await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_TemplateKeys_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Rows[0] needs the first table to hold at least one row. With an empty table
                    // the access throws and the catch passes the exception on.
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                    // The language loop runs only for a nonblank id other than "0" and a staticKey
                    // that is true. For example, id "57" with staticKey true writes the values,
                    // while id "0", or staticKey null or false, writes nothing and just returns
                    // res. languageDetails must be non-null when this branch runs.
                    if (res.id != null && res.id != "" && res.id.ToString() != "0" && mod.staticKey.GetValueOrDefault())
                    {
                        mod.languageDetails.ForEach(
                         delegate (LanguageDetails language)
                         {
                             // Each language gets its own new collection, so no parameter carries
                             // over from one language call to the next.
                             DBParameterCollection dBParameterCollectionLanguage = new DBParameterCollection();
                             dBParameterCollectionLanguage.Add(new DBParameter("@Identifier", mod.identifier, DbType.String));
                             // Saving domain-wise forces IsGlobal to false whatever the model
                             // says. For example, saveAsDomainwise true with isGlobal true sends
                             // false, while saveAsDomainwise null or false sends mod.isGlobal
                             // unchanged.
                             dBParameterCollectionLanguage.Add(new DBParameter("@IsGlobal", mod.saveAsDomainwise.GetValueOrDefault() ? false : mod.isGlobal, DbType.Boolean));
                             dBParameterCollectionLanguage.Add(new DBParameter("@KeyValue", language.keyValue, DbType.String));
                             dBParameterCollectionLanguage.Add(new DBParameter("@Ref_Language_ID", language.Ref_Language_ID, DbType.Int64));
                             dBParameterCollectionLanguage.Add(new DBParameter("@Ref_Domain_ID", mod.refDomainID, DbType.Int64));
                             dBParameterCollectionLanguage.Add(new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64));

                             // isLoopable is taken from the model, not from the language entry, so
                             // every language row gets the same value.
                             dBParameterCollectionLanguage.Add(new DBParameter("@isLoopable", mod.isLoopable, DbType.Boolean));
                             // The scalar result is ignored. If one language call fails, the loop
                             // stops and the catch rethrows, and this method does not undo the
                             // rows written by earlier calls.
                             objDBHelper.ExecuteScalar("[Communication].[Insert_TemplateKeyValues_V2]", dBParameterCollectionLanguage, CommandType.StoredProcedure);

                         });
                    }
                }


                return res;
            }
            catch (Exception ex)
            {
                // Exceptions from the upsert, the row access or any language insert all reach the
                // caller.
                throw ex;
            }

        }



        /// <summary>
        /// Passes the templatekeys string to the delete procedure exactly as given and returns
        /// whatever table that procedure produces.
        /// </summary>
        public async Task<DataTable> DeleteTemplateKeys(string templatekeys, long domainID, long userid)
        {
            try
            {
                var ObJParameterCOl = new DBParameterCollection();
                var ObJParameter = new DBParameter("@TemplateKeyCode", templatekeys, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                ObJParameter = new DBParameter("@Ref_User_ID", userid, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                ObJParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                return await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[Delete_TemplateKeys_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch (Exception ex)
            {
                // A failure inside the awaited Task.Run is rethrown to the caller here.
                throw ex;
            }

        }
        /// <summary>
        /// Reads keys from the first result table and their language values from the second, then
        /// joins them in memory. The second table must exist whenever the first does, because
        /// Tables[1] is read without a count check.
        /// </summary>
        public async Task<ResponseList<TemplateKeysModel>> GetAllTemplateKeys(long Ref_Domain_ID, bool IsList = false)
        {
            try
            {
                ResponseList<TemplateKeysModel> rsMM = new ResponseList<TemplateKeysModel>();

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var ObJParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                // IsList goes both to the procedure and to the in-memory join below, which changes
                // how language rows are matched.
                ObJParameter = new DBParameter("@isList", IsList, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                DataSet ds = await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[GetAllRecord_TemplateKeys_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (ds != null && ds.Tables.Count > 0)
                {
                    // The column names must match the procedure's output exactly, including the
                    // "Sample Data" column that contains a space.
                    var TemplateKeys = ds.Tables[0].AsEnumerable().Select(row =>
                    new TemplateKeysModel
                    {
                        templateKeyCode = row.Field<string>("TemplateKey_Code"),
                        identifier = row.Field<string>("Identifier"),
                        contentType = row.Field<string>("Type"),
                        description = row.Field<string>("Description"),
                        domainName = row.Field<string>("DomainName"),
                        isActive = row.Field<bool?>("IsActive"),
                        isDeleted = row.Field<bool?>("IsDeleted"),
                        isGlobal = row.Field<bool?>("IsGlobal"),
                        keyValueEncrypted = row.Field<bool?>("IsKeyValueEncrypted"),
                        isEmbeddedImage = row.Field<bool?>("IsEmbeddedImage"),
                        name = row.Field<string>("Name"),
                        refDomainID = row.Field<long?>("Ref_Domain_ID"),
                        sampleData = row.Field<string>("Sample Data"),
                        staticKey = row.Field<bool?>("IsStaticKey"),
                        valueFetchFromStaticKey = row.Field<bool?>("IsValueNeedToBeFetchedFromStaticKeys"),
                        extras = row.Field<string>("Extras"),
                        isAttachmentKey = row.Field<bool?>("IsAttachmentKey"),
                        encryptValue = row.Field<bool?>("encryptValue"),
                        sameforall = row.Field<bool?>("sameforall"),
                        isGlobalParent = row.Field<bool?>("IsGlobalParent"),
                        KeyCategory = row.Field<string>("KeyCategory"),
                        ParentID = row.Field<long?>("ParentID"),
                        languageDetails = ds.Tables[1].AsEnumerable().Where(x => x.Field<string>("Identifier") == row.Field<string>("Identifier")
                                    && row.Field<bool?>("IsGlobal") == (IsList ? true : x.Field<bool?>("IsGlobal"))).Select(language =>
                                     new LanguageDetails
                                     {
                                         identifier = language.Field<string>("Identifier"),
                                         Language_Code = language.Field<string>("Language_Code"),
                                         Language_Name = language.Field<string>("Language_Name"),
                                         Ref_Language_ID = language.Field<long?>("Ref_Language_ID"),
                                         keyValue = language.Field<string>("KeyValue"),
                                         isLoopable = language.Field<bool?>("IsLoopable"),

                                     }).ToList()
                    });
                    // The keys and their nested language lists are built here, when the deferred
                    // query is enumerated.
                    IList<TemplateKeysModel> TemplateKeysModels = TemplateKeys.ToList();
                    rsMM.AddRange(TemplateKeysModels);
                }
                return rsMM;
            }
            catch (Exception ex)
            {
                // A missing second table or a column type mismatch surfaces here and is passed on.
                throw ex;
            }

        }

        /// <summary>
        /// Returns the template export table for one domain, with no mapping applied.
        /// </summary>
        public async Task<DataTable> ExportTemplates(long domainID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var ObJParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                return await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[USP_ExportTemplates]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                // A bare throw passes the exception on with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Same pattern as ExportTemplates, but it runs the domain-templates export procedure.
        /// </summary>
        public async Task<DataTable> ExportApprovalTemplates(long domainID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var ObJParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                return await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[USP_ExportDomainTemplates]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                // The failure goes to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Returns the template key export table for the domain, unmapped.
        /// </summary>
        public async Task<DataTable> ExportTemplateKeys(long domainID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var ObJParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                return await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[USP_ExportTemplateKeys]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                // The failure goes to the caller unchanged.
                throw;
            }
        }
        /// <summary>
        /// Unlike the other exports, this procedure lives in the dbo schema rather than
        /// Communication.
        /// </summary>
        public async Task<DataTable> ExportEvents(long domainID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                var ObJParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                return await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[USP_ExportEvents]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                // The failure goes to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Applies the action named by process to an event trigger. The scalar result is discarded,
        /// so the method returns "Success" whenever no exception is thrown.
        /// </summary>
        public async Task<string> ManageEventTriggers(string eventTriggersCode, long refDomainID, string userCode, string process)
        {
            // This is the only value the method returns; failures come out as exceptions, not as
            // another string.
            string res = "Success";
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();


                DBParameter ObJParameter = new DBParameter("@EventTriggers_Code", eventTriggersCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@Ref_Domain_ID", refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@User_Code", userCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                // Upper-casing makes the flag case-insensitive for callers, so "delete" and
                // "Delete" both send "DELETE". A null process throws before the database is
                // called.
                ObJParameter = new DBParameter("@Flag", process.ToUpper(), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);


                var objDBHelper = new MSSqlDBHelper(_configuration);

                // The discard drops the scalar; only completion or an exception matters.
                _ = await Task.Run(delegate ()
                  {
                      return objDBHelper.ExecuteScalar("[Communication].[Manage_EventTriggers]", ObJParameterCOl, CommandType.StoredProcedure);
                  });




                return res;
            }
            catch (Exception ex)
            {
                // Exceptions from ToUpper or the procedure reach the caller.
                throw ex;
            }

        }

        public async Task<string> ManageCommunicationQueue(string queueCode, long refDomainID, string userCode, string process)
        {
            string res = "Success";
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();


                DBParameter ObJParameter = new DBParameter("@Queue_Code", queueCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@Ref_Domain_ID", refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                ObJParameter = new DBParameter("@User_Code", userCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);
                // As above, the flag is upper-cased, and a null process throws before any database
                // work.
                ObJParameter = new DBParameter("@Flag", process.ToUpper(), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJParameter);


                var objDBHelper = new MSSqlDBHelper(_configuration);

                // The scalar is discarded, and success is inferred only from no exception being
                // thrown.
                _ = await Task.Run(delegate ()
                {
                    return objDBHelper.ExecuteScalar("[Communication].[Manage_Communication_Queue]", ObJParameterCOl, CommandType.StoredProcedure);
                });




                return res;
            }
            catch (Exception ex)
            {
                // Exceptions from ToUpper or the procedure reach the caller.
                throw ex;
            }

        }
        /// <summary>
        /// Turns an encrypted unsubscribe token into a log Guid and records the unsubscribe. The
        /// result is always one of two codes, and no exception reaches the caller.
        /// </summary>
        public async Task<string> Unsubscribe(long domainID, string unsubscribeData)
        {

            try
            {
                // A domainID of 0 skips decryption and goes straight to "INVALID_LINK", since the
                // key is looked up per domain.
                if (domainID != 0)
                {
                    var _clscommon = new ClsCommon(_configuration);

                    try
                    {
                        // Decryption uses the requested domain's key, so a token made for another
                        // domain will not produce the expected Guid text.
                        string _SendersemailCode = ClsEncryption.DecryptString(unsubscribeData, _clscommon.GetEncryptionKey(domainID));
                        // The decrypted text must parse as a Guid. Text that does not parse gives
                        // "INVALID_LINK" without touching the database.
                        if (!string.IsNullOrEmpty(_SendersemailCode) && Guid.TryParse(_SendersemailCode, out Guid LogCode))
                        {
                            var ObJParameterCOl = new DBParameterCollection();
                            var ObJParameter = new DBParameter("@LogCode", LogCode, DbType.Guid, ParameterDirection.Input);
                            ObJParameterCOl.Add(ObJParameter);

                            ObJParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                            ObJParameterCOl.Add(ObJParameter);

                            var objDBHelper = new MSSqlDBHelper(_configuration);

                            // ExecuteNonQuery's count is discarded, so "USER_UNSUBSCRIBED" is
                            // returned whenever the call completes without an exception.
                            _ = await Task.Run(delegate ()
                            {
                                return objDBHelper.ExecuteNonQuery("[Communication].[UserUnSubscribe]", ObJParameterCOl, CommandType.StoredProcedure);
                            });
                            return "USER_UNSUBSCRIBED";
                        }
                        return "INVALID_LINK";
                    }
                    catch
                    {
                        // This catch also covers the database call, so a failed update is reported
                        // as "INVALID_LINK" rather than as an error.
                        return "INVALID_LINK";
                    }




                }
                // Reached only when domainID is 0.
                return "INVALID_LINK";
            }
            catch
            {
                // The outer catch covers the rest of the method, including the ClsCommon
                // construction, and reports any failure as "INVALID_LINK".
                return "INVALID_LINK";
            }

        }
        #endregion
    }
}
