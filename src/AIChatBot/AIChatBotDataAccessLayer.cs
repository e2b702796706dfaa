/*
 * Runs the data and integration work behind a chatbot. Most methods turn a request object into
 * named stored-procedure parameters, run them through an MSSqlDBHelper built from the injected
 * configuration, and return JSON, typed lists, raw DataTables or a scalar id. Some procedures are
 * shared by several methods: [API].[InsertChatHistory] is called with different parameter sets for
 * new messages, favourites and like or dislike values, and
 * [chatbot].[ManageChatAssistatntKeyConfig] serves assistant configuration, provider names and
 * media access, set apart by a dbOperation value. The rest extracts plain text from uploaded files
 * by extension and posts to HTTP endpoints whose keys and base URLs come from configuration.
 * saveconversations must insert the conversation header first, because the id it returns is
 * attached to every transcript row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.AIChatBot;


namespace Galravia.API.DataAccessLayer.AIChatBot
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public class AIChatBotDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Shared by every method: each MSSqlDBHelper is built from it, and the HTTP methods read
        /// their API key, base URLs and encryption key from it.
        /// </summary>
        IConfiguration configuration;
        private readonly HttpClient _httpClient;
        public AIChatBotDataAccessLayer(IConfiguration iconfiguration)
        {
            this.configuration = iconfiguration;
            _httpClient = new HttpClient();
        }
        /// <summary>
        /// Sends object id, user id, object name, keywords, domain id and user code to
        /// [chatbot].[knowledgebaseData] and returns the whole result table as Newtonsoft JSON, an
        /// array with one object per row. A null or empty table gives string.Empty rather than
        /// "[]", so callers should test for an empty string.
        /// </summary>
        public async Task<string> knowledgebaseData(VGenAIRequestInfo vGenAIRequestInfo, string UserCode)
        {
            string ReturnMsg = string.Empty;
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter tmp = new DataHelper.DBParameter("@ObjectID", vGenAIRequestInfo.ObjectID, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@Ref_User_ID", vGenAIRequestInfo.Ref_User_Id, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@ObjectName", vGenAIRequestInfo.ObjectName, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@Keywords", vGenAIRequestInfo.Keywords, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@Ref_Domain_ID", vGenAIRequestInfo.DomainID, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(tmp);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // The helper call is synchronous, so Task.Run moves it onto the thread pool and
                // the method can await it.
                System.Data.DataTable tbl = await Task.Run(() => objDBHelper.ExecuteDataTable("[chatbot].[knowledgebaseData]", paramCol, CommandType.StoredProcedure));

                // Only a table with at least one row is serialized. Otherwise ReturnMsg keeps its
                // initial string.Empty.
                if (tbl != null && tbl.Rows.Count > 0)
                {
                    ReturnMsg = JsonConvert.SerializeObject(tbl);
                }
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception with its stack trace intact, so callers
                // see the original database error.
                throw;
            }
            return ReturnMsg;
        }
        /// <summary>
        /// Maps every field of the request onto a parameter of [API].[InsertChatHistory] and
        /// returns the first column of the first result row as a long. Convert.ToInt64 turns a null
        /// scalar into 0, but throws on DBNull or on text that is not numeric.
        /// </summary>
        public async Task<long> InsertChatHistory(InsertChatHistoryRequestInfo objRequestInfo, string UserCode)
        {
            long iResult = 0;
            try
            {

                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter tmp = new DataHelper.DBParameter("@userMessage", objRequestInfo.userMessage, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@assistantMessage", objRequestInfo.assistantMessage, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UserMessageDate", objRequestInfo.UserMessageDate, DbType.DateTime);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UsedInputToken", objRequestInfo.UsedInputToken, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UsedOutputToken", objRequestInfo.UsedOutputToken, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@TotalTokenUsed", objRequestInfo.TotalTokenUsed, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@Sessionid", objRequestInfo.Sessionid, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@imageUrl", objRequestInfo.imageUrl, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@audioFileUrl", objRequestInfo.audioFileUrl, DbType.String);
                paramCol.Add(tmp);

                // RemainingToken and the four credit values below are declared as DbType.String,
                // while the token counts above are Int64. Keep those declared types if the
                // procedure's parameter types change.
                tmp = new DataHelper.DBParameter("@RemainingToken", objRequestInfo.RemainingToken, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UsedInputCredit", objRequestInfo.UsedInputCredit, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UsedOutputCredit", objRequestInfo.UsedOutputCredit, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@TotalCreditUsed", objRequestInfo.TotalCreditUsed, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@RemainingCreditBalance", objRequestInfo.RemainingCreditBalance, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@AssistantKeyConfigId", objRequestInfo.AssistantKeyConfigId, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@IsHistoryShow", objRequestInfo.IsHistoryShow, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@UserId", objRequestInfo.UserId, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@DomainId", objRequestInfo.DomainId, DbType.Int64);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@ModuleURL", objRequestInfo.ModuleURL, DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@GPTModel", objRequestInfo.GPTModel, DbType.String);
                paramCol.Add(tmp);

                // The fixed value "I" is what sets this call apart from MarkFavouriteResponseInDB
                // and LikedDislikedResponseInDB. Those two reach the same procedure with the
                // caller's own Flag.
                tmp = new DataHelper.DBParameter("@Flag", "I", DbType.String);
                paramCol.Add(tmp);

                tmp = new DataHelper.DBParameter("@hasAudioOutputs", objRequestInfo.hasAudioOutputs, DbType.Boolean);
                paramCol.Add(tmp);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // The scalar is converted inside the Task.Run lambda, so a conversion failure
                // surfaces from the awaited task like a database error.
                iResult = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[InsertChatHistory]", paramCol, CommandType.StoredProcedure)));

            }
            catch
            {
                throw;
            }
            return iResult;
        }
        /// <summary>
        /// Synchronous, unlike most methods here. Runs [chatbot].[ManageChatAssistatntKeyConfig]
        /// with the domain and user code and no dbOperation. Each row of the first result set
        /// becomes one config object, and its matching rows from the second result set become its
        /// attachments. If no tables come back, the result is an empty list.
        /// </summary>
        public List<ChatAssistatntKeyConfigRequest> ChatAssistatntKeyConfig(long DomainID, string UserCode)
        {
            DataSet ds;

            List<ChatAssistatntKeyConfigRequest> Result = new List<ChatAssistatntKeyConfigRequest>();
            try
            {
                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection();
                parameters.Add(new DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = DomainID });
                parameters.Add(new DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = UserCode });

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                // ExecuteDataSet is used rather than ExecuteDataTable because the mapping below
                // needs two result sets.
                ds = objDBHelper.ExecuteDataSet("[chatbot].[ManageChatAssistatntKeyConfig]", parameters, CommandType.StoredProcedure);
                // Only the first table is checked, yet the projection also reads ds.Tables[1].
                // Whenever the first table has rows, the procedure must also return a second
                // result set, or indexing it throws.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // row.Field<T> throws InvalidCastException when a column typed as long, bool,
                    // DateTime or decimal holds DBNull, while string columns simply give null.
                    // Attachments are matched by scanning the whole second table once per config
                    // row. For example, a config row with Ref_Assistant_Key_Config_Id 7 collects
                    // every second-table row whose id is also 7, in table order.
                    Result = ds.Tables[0].AsEnumerable().Select(row => new ChatAssistatntKeyConfigRequest
                    {
                        Ref_Assistant_Key_Config_Id = row.Field<long>("Ref_Assistant_Key_Config_Id"),
                        Ref_AssistantID = row.Field<string>("Ref_AssistantID"),
                        BotFearures = row.Field<string>("BotFearures"),
                        BotImageUrl = row.Field<string>("BotImageUrl"),
                        BotName = row.Field<string>("BotName"),
                        is_deleted = row.Field<bool>("is_deleted"),
                        CreatedDate = row.Field<DateTime>("CreatedDate"),
                        UpdatedDate = row.Field<DateTime>("UpdatedDate"),
                        IsActive = row.Field<bool>("IsActive"),
                        BotProfilePhoto = row.Field<string?>("BotProfilePhoto"),
                        BotLogo = row.Field<string?>("BotLogo"),
                        BotAnimation = row.Field<string?>("BotAnimation"),
                        Suggestion = row.Field<string?>("Suggestion"),
                        Menu = row.Field<string?>("Menu"),
                        Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                        DomainIDs = row.Field<string>("DomainIDs"),
                        Ref_ChatBotProvider_Id = row.Field<long>("Ref_ChatBotProvider_Id"),
                        Ref_ChatBotTheme_Id = row.Field<long>("Ref_ChatBotTheme_Id"),
                        ProviderName = row.Field<string>("ProviderName"),
                        ThemeClassName = row.Field<string>("ThemeClassName"),
                        MediaAccess = row.Field<string>("MediaAccess"),
                        SystemInstruction = row.Field<string>("SystemInstruction"),
                        IsAssignmentBased = row.Field<bool>("IsAssignmentBased"),
                        TotalToken = row.Field<decimal>("TotalToken"),
                        TotalCreditBalance = row.Field<decimal>("TotalCreditBalance"),
                        AssistantKeyConfigAttachement = ds.Tables[1].AsEnumerable()
                            .Where(item => item.Field<long>("Ref_Assistant_Key_Config_Id") == row.Field<long>("Ref_Assistant_Key_Config_Id"))
                            .Select(field => new clsAssistantKeyConfigAttachement
                            {
                                Attachment = field.Field<string>("Attachment"),
                                DomainName = field.Field<string>("DomainName"),
                                Ref_Assistant_Key_Config_Id = field.Field<long>("Ref_Assistant_Key_Config_Id"),
                                Ref_Domain_ID = field.Field<long>("Ref_Domain_ID")
                            }).ToList(),
                        Version = row.Field<string?>("Version"),
                        PromptStrategy = row.Field<string?>("PromptStrategy"),
                        accessTypes = row.Field<string?>("AccessTypes"),
                        Is_AI_Fallback_Data = row.Field<bool>("Is_AI_Fallback_Data"),
                        reportNames = row.Field<string?>("ReportNames"),
                        enableFor = row.Field<string?>("enableFor"),
                        filterReportBy = row.Field<string?>("filterReportBy"),
                        daemonFeatures = row.Field<string?>("daemonFeatures"),
                        elevenLabsVoiceAgents = row.Field<string?>("elevenLabsVoiceAgents")
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return Result;
        }
        /// <summary>
        /// The body is empty, so disposing an instance does no work.
        /// </summary>
        public void Dispose()
        {
        }


        /// <summary>
        /// Synchronous. First inserts the conversation header with dbOperation "IC" and reads the
        /// new Ref_Conversation_Id from the scalar. It then makes one "ICT" call per transcript
        /// entry, passing that id. If a transcript insert throws, the exception propagates and this
        /// method does not undo the header or the rows already inserted.
        /// </summary>
        public long saveconversations (ClsConversationsRequest RequestInfo, string UserCode)
        {
            MSSqlDBHelper objDBHelper;
            long Ref_Conversation_Id = 0;
            #region
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter dbParameter = new DataHelper.DBParameter("@Ref_Domain_Id", RequestInfo.domain_id, DbType.Int64);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@Conversation_Id", RequestInfo.conversation_id, DbType.String);
                paramCol.Add(dbParameter);

                // Date and time are passed as strings in whatever format the caller supplied;
                // nothing here parses or checks them.
                dbParameter = new DataHelper.DBParameter("@date", RequestInfo.date, DbType.String);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@time", RequestInfo.time, DbType.String);
                paramCol.Add(dbParameter);             

                dbParameter = new DataHelper.DBParameter("@AgentId", RequestInfo.agent_id, DbType.String);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@Sessionid", RequestInfo.session_id, DbType.String);
                paramCol.Add(dbParameter);              


                dbParameter = new DataHelper.DBParameter("@Ref_User_Id", RequestInfo.user_id, DbType.Int64);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@Conversation_Audio_Url", RequestInfo.conversation_audio_url, DbType.String);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@summary", RequestInfo.summary, DbType.String);
                paramCol.Add(dbParameter);

                dbParameter = new DataHelper.DBParameter("@dbOperation", "IC", DbType.String);
                paramCol.Add(dbParameter);

                objDBHelper = new MSSqlDBHelper(configuration);
                // This call must run before the transcript loop, because the scalar it returns is
                // the link written into every transcript row. A null scalar converts to 0, and
                // that 0 would then be sent with every transcript entry.
                Ref_Conversation_Id = (Convert.ToInt64(objDBHelper.ExecuteScalar("[chatbot].[Manageconversations]", paramCol, System.Data.CommandType.StoredProcedure)));


                // A null transcript skips the loop and leaves just the header. An empty list also
                // makes no extra calls.
                if (RequestInfo.transcript != null)
                {
                    // The lambda reassigns the captured paramCol and dbParameter variables and
                    // reuses the one objDBHelper. Building a new collection for each entry keeps
                    // parameters from one entry out of the next.
                    RequestInfo.transcript.ForEach(transcript => 
                    {
                        paramCol = new DataHelper.DBParameterCollection();

                        dbParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                        paramCol.Add(dbParameter);

                        dbParameter = new DataHelper.DBParameter("@Ref_Conversation_Id", Ref_Conversation_Id, DbType.Int64);
                        paramCol.Add(dbParameter);
                        
                        dbParameter = new DataHelper.DBParameter("@Conversation_Id", RequestInfo.conversation_id, DbType.String);
                        paramCol.Add(dbParameter);

                        dbParameter = new DataHelper.DBParameter("@Ref_Domain_Id", RequestInfo.domain_id, DbType.Int64);
                        paramCol.Add(dbParameter);

                        dbParameter = new DataHelper.DBParameter("@role", transcript.role, DbType.String);
                        paramCol.Add(dbParameter);

                        dbParameter = new DataHelper.DBParameter("@message", transcript.message, DbType.String);
                        paramCol.Add(dbParameter);

                        // The seconds offset is sent as DbType.String, not as a number.
                        dbParameter = new DataHelper.DBParameter("@time_in_call_secs", transcript.time_in_call_secs, DbType.String);
                        paramCol.Add(dbParameter);

                        dbParameter = new DataHelper.DBParameter("@dbOperation", "ICT", DbType.String);
                        paramCol.Add(dbParameter);

                        // The scalar from each transcript insert is ignored; only the header id is
                        // returned.
                        objDBHelper.ExecuteScalar("[chatbot].[Manageconversations]", paramCol, System.Data.CommandType.StoredProcedure);
                    });
                }
            }
            catch
            {
                throw;
            }
            return Ref_Conversation_Id;
            #endregion
        }

        public async Task<DataTable> GetAssistantIDFromDB(AssistantRequest request)
        {
            try
            {
                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection
                {
                    new DataHelper.DBParameter("@userMessage", request.message, DbType.String, ParameterDirection.Input),
                    new DataHelper.DBParameter("@Ref_User_Id", request.Ref_User_Id, DbType.Int64, ParameterDirection.Input),
                    new DataHelper.DBParameter("@Ref_Domain_ID", request.Ref_Domain_Id, DbType.Int64, ParameterDirection.Input)
                };

                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => dbHelper.ExecuteDataTable("[API].[GetChatAssistantIDByModuleURL]", parameters, System.Data.CommandType.StoredProcedure));
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries a prefix and
                // whose InnerException holds the original. Code that catches a specific database
                // exception type must inspect InnerException.
                throw new Exception("Error executing stored procedure GetAssistantIDFromDB: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Calls the shared config procedure with dbOperation "GPN" and the given config id, which
        /// defaults to 0 when omitted. Returns the ProviderName values in row order. Blank values
        /// are dropped; duplicates are kept.
        /// </summary>
        public async Task<List<string>> RetrieveProviderNames(long Ref_Assistant_Key_Config_Id = 0)
        {
            try
            {
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);

                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection();
                parameters.Add(new DataHelper.DBParameter("dbOperation", "GPN", DbType.String, ParameterDirection.Input));
                parameters.Add(new DataHelper.DBParameter("@Ref_Assistant_Key_Config_Id", Ref_Assistant_Key_Config_Id, DbType.Int64, ParameterDirection.Input));

                DataTable dataTable = await Task.Run(() => dbHelper.ExecuteDataTable("[chatbot].[ManageChatAssistatntKeyConfig]", parameters, System.Data.CommandType.StoredProcedure));

                // A null or empty table gives an empty list, never null, so callers can enumerate
                // the result without a check.
                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    return new List<string>();
                }

                // DBNull.ToString() returns an empty string, so null cells are dropped by the
                // whitespace test. For rows "A", DBNull, " ", "A", the result is ["A", "A"].
                return dataTable.AsEnumerable()
                                .Where(row => !string.IsNullOrWhiteSpace(row["ProviderName"].ToString()))
                                .Select(row => row["ProviderName"].ToString())
                                .ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Error retrieving provider names: " + ex.Message, ex);
            }
        }
        /// <summary>
        /// Same pattern as RetrieveProviderNames, but with dbOperation "S", no config id and the
        /// MediaAccess column. Null and blank values are dropped, duplicates are kept, and no rows
        /// give an empty list.
        /// </summary>
        public async Task<List<string>> RetrieveMediaAccess()
        {
            try
            {
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);

                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection();
                parameters.Add(new DataHelper.DBParameter("dbOperation", "S", DbType.String, ParameterDirection.Input));

                DataTable dataTable = await Task.Run(() => dbHelper.ExecuteDataTable("[chatbot].[ManageChatAssistatntKeyConfig]", parameters, System.Data.CommandType.StoredProcedure));

                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    return new List<string>();
                }

                return dataTable.AsEnumerable()
                                .Where(row => !string.IsNullOrWhiteSpace(row["MediaAccess"].ToString()))
                                .Select(row => row["MediaAccess"].ToString())
                                .ToList();
            }
            catch (Exception ex)
            {
                // Wraps the failure as RetrieveProviderNames does: a plain Exception with the
                // original as InnerException.
                throw new Exception("Error retrieving media access: " + ex.Message, ex);
            }
        }
        /// <summary>
        /// Sends user, domain and assistant config ids to [API].[GetChatHistory] and returns the
        /// table unchanged; any exception is rethrown as is.
        /// </summary>
        public async Task<DataTable> GetChatHistoryFromDB(ChatHistoryRequest request)
        {
            try
            {
                
                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection
                {
                    new DataHelper.DBParameter("@userid", request.RefUserId, DbType.Int64, ParameterDirection.Input),
                    new DataHelper.DBParameter("@domain_id", request.RefDomainId, DbType.Int64, ParameterDirection.Input),
                    new DataHelper.DBParameter("@Ref_Assistant_Key_Config_Id", request.RefAssistantKeyConfigId, DbType.Int64, ParameterDirection.Input)
                };
                
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => dbHelper.ExecuteDataTable("[API].[GetChatHistory]", parameters, System.Data.CommandType.StoredProcedure));
            }
            catch (Exception ex)
            {
                throw; 
            }
        }
        /// <summary>
        /// Reads the session value stored under the fixed key "fileId" from
        /// [API].[GetChatHistorySessionDataByKey]. InsertOrUpdateChatHistorySessionData writes
        /// values through its own procedure using the same key and session id.
        /// </summary>
        public async Task<string> GetPreviousFileId(string sessionId)
        {
            try
            {
                
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);

                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection();
                parameters.Add(new DataHelper.DBParameter("@KeyName", "fileId", DbType.String, ParameterDirection.Input));
                parameters.Add(new DataHelper.DBParameter("@Sessionid", sessionId, DbType.String, ParameterDirection.Input));

                DataTable dataTable = await Task.Run(() => dbHelper.ExecuteDataTable("[API].[GetChatHistorySessionDataByKey]", parameters, System.Data.CommandType.StoredProcedure));
                // Only the first row's Value is used. No rows give null, but a DBNull Value gives
                // an empty string, so callers that need both cases should treat null and "" alike.
                return dataTable.Rows.Count > 0 ? dataTable.Rows[0]["Value"].ToString() : null;
            }
            catch (Exception ex)
            {
                throw; 
            }
        }

        /// <summary>
        /// Writes one key and value pair for a session through
        /// [API].[InsertOrUpdateChatHistorySessionData]. The affected-row count from
        /// ExecuteNonQuery is discarded, so the caller gets no signal of whether anything was
        /// inserted or updated.
        /// </summary>
        public async Task InsertOrUpdateChatHistorySessionData(string key, string value, string sessionId)
        {
            try
            {
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);

                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection();
                parameters.Add(new DataHelper.DBParameter("@KeyName", key, DbType.String, ParameterDirection.Input));
                parameters.Add(new DataHelper.DBParameter("@Value", value, DbType.String, ParameterDirection.Input));
                parameters.Add(new DataHelper.DBParameter("@Sessionid", sessionId, DbType.String, ParameterDirection.Input));
                await Task.Run(() => dbHelper.ExecuteNonQuery("[API].[InsertOrUpdateChatHistorySessionData]", parameters, System.Data.CommandType.StoredProcedure));

                
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Reuses [API].[InsertChatHistory] with only Flag, chat history id and a checked state.
        /// The bool is sent as the integer 1 or 0, and the id as Int32 rather than the Int64 used
        /// by the insert. Returns whatever table the procedure produces.
        /// </summary>
        public async Task<DataTable> MarkFavouriteResponseInDB(FavouriteResponseRequest request)
        {
            try
            {
                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection
                {
                    new DataHelper.DBParameter("@Flag", request.Flag, DbType.String, ParameterDirection.Input),
                    new DataHelper.DBParameter("@Ref_ChatHistoryId", request.Ref_ChatHistoryId, DbType.Int32, ParameterDirection.Input),
                    new DataHelper.DBParameter("@IsChecked", request.IsChecked ? 1 : 0, DbType.Int32, ParameterDirection.Input)
                };
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => dbHelper.ExecuteDataTable("[API].[InsertChatHistory]", parameters, System.Data.CommandType.StoredProcedure));
            
            }
            catch (Exception ex)
            {
                throw; 
            }
        }

        /// <summary>
        /// Same procedure and shape as MarkFavouriteResponseInDB, but sends the caller's Value
        /// string in place of the checked state. The result table is returned unchanged.
        /// </summary>
        public async Task<DataTable> LikedDislikedResponseInDB(LikedDislikedResponseRequest request)
        {
            try
            {
                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection
                {
                    new DataHelper.DBParameter("@Flag", request.Flag, DbType.String, ParameterDirection.Input),
                    new DataHelper.DBParameter("@Ref_ChatHistoryId", request.Ref_ChatHistoryId, DbType.Int32, ParameterDirection.Input),
                    new DataHelper.DBParameter("@Value", request.Value, DbType.String, ParameterDirection.Input)
                };
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => dbHelper.ExecuteDataTable("[API].[InsertChatHistory]", parameters, System.Data.CommandType.StoredProcedure));
            
                
            }
            catch (Exception ex)
            {
                throw; 
            }
        }
        /// <summary>
        /// Sends session, user, domain, history id, config id and delete flag to
        /// [API].[DeleteChatHistory]. Returns true only when the scalar converts to 0. A scalar of
        /// 0, or a null scalar (Convert.ToInt32(null) is 0), gives true; a scalar of 3 gives false.
        /// </summary>
        public async Task<bool> DeleteChatHistory(DeleteChatHistoryRequest request)
        {
            int rowsAffected = -1; 
            try
            {
                DataHelper.DBParameterCollection parameters = new DataHelper.DBParameterCollection
                {
                    new DataHelper.DBParameter { Name = "@SessionId", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = request.sessionID ?? (object)DBNull.Value },
                    new DataHelper.DBParameter { Name = "@UserId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = request.userid },
                    new DataHelper.DBParameter { Name = "@DomainID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = request.domain_id },
                    new DataHelper.DBParameter { Name = "@ChatHistory_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = request.ChatHistory_ID ?? (object)DBNull.Value },
                    new DataHelper.DBParameter { Name = "@RefAssistantKeyConfigId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = request.Ref_Assistant_Key_Config_Id },
                    new DataHelper.DBParameter { Name = "@DeleteFlag", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = request.deleteFlag ?? (object)DBNull.Value }
                };
                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);
                rowsAffected = await Task.Run(() => Convert.ToInt32(dbHelper.ExecuteScalar("[API].[DeleteChatHistory]", parameters, System.Data.CommandType.StoredProcedure)));

            }
            catch
            {
                throw;
            }
            // rowsAffected is only replaced by the converted scalar. The initial -1 is never
            // compared, because any exception leaves the method before this line.
            return rowsAffected == 0; 
        }
        public async Task<long> InsertAssistantOutput(object extracted, ParsedMessageData meta)
        {
            long chatHistoryId = 0;

            try
            {
                DataHelper.DBParameterCollection param = new DataHelper.DBParameterCollection();

                param.Add(new DataHelper.DBParameter("@userMessage", meta.Message));
                // The null-conditional call sends null rather than throwing when extracted is
                // null. Otherwise the object's ToString() text is stored as the assistant message.
                param.Add(new DataHelper.DBParameter("@assistantMessage", extracted?.ToString()));
                // Uses the server's local clock formatted as 24-hour text, so a reply at 2:05 PM
                // is stored with the time part "14:05:00".
                param.Add(new DataHelper.DBParameter("@UserMessageDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                param.Add(new DataHelper.DBParameter("@UsedInputToken", 0));
                param.Add(new DataHelper.DBParameter("@UsedOutputToken", 0));
                param.Add(new DataHelper.DBParameter("@TotalTokenUsed", 0));
                param.Add(new DataHelper.DBParameter("@Sessionid", meta.SessionID));
                param.Add(new DataHelper.DBParameter("@imageUrl", ""));
                param.Add(new DataHelper.DBParameter("@audioFileUrl", ""));
                param.Add(new DataHelper.DBParameter("@Flag", ""));
                // Flag, Ref_ChatHistoryId, IsChecked and, further down, Value are sent here but
                // not by InsertChatHistory. This call therefore passes the union of both parameter
                // sets.
                param.Add(new DataHelper.DBParameter("@Ref_ChatHistoryId", ""));
                param.Add(new DataHelper.DBParameter("@IsChecked", false));
                param.Add(new DataHelper.DBParameter("@RemainingToken", 0));
                param.Add(new DataHelper.DBParameter("@UsedInputCredit", "0"));
                param.Add(new DataHelper.DBParameter("@UsedOutputCredit", "0"));
                param.Add(new DataHelper.DBParameter("@TotalCreditUsed", "0"));
                param.Add(new DataHelper.DBParameter("@RemainingCreditBalance", "0"));
                param.Add(new DataHelper.DBParameter("@AssistantKeyConfigId", meta.AssistantKeyConfigId));
                param.Add(new DataHelper.DBParameter("@IsHistoryShow", true));
                param.Add(new DataHelper.DBParameter("@Value", ""));
                param.Add(new DataHelper.DBParameter("@UserId", meta.UserId));
                param.Add(new DataHelper.DBParameter("@DomainId", meta.DomainId));
                param.Add(new DataHelper.DBParameter("@ModuleURL", "message"));
                param.Add(new DataHelper.DBParameter("@GPTModel", ""));
                param.Add(new DataHelper.DBParameter("@hasAudioOutputs", meta.hasAudioOutputs));

                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);
                // Convert.ToInt64 runs after the await. A null scalar gives 0, while DBNull or
                // non-numeric text throws.
                chatHistoryId = Convert.ToInt64(await Task.Run(() => dbHelper.ExecuteScalar("[API].[InsertChatHistory]", param, System.Data.CommandType.StoredProcedure)));
                return chatHistoryId;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Buffers the whole upload in memory, then chooses an extractor from the lowercased
        /// extension, so ".PDF" and ".pdf" are treated alike. Text files are decoded as UTF-8. Any
        /// other extension, or a file name with none, throws "Unsupported file type.".
        /// </summary>
        public async Task<string> ExtractTextAsync(IFormFile file)
        {
           
                using MemoryStream stream = new MemoryStream();
                await file.CopyToAsync(stream);
                // Path.GetExtension keeps the leading dot and returns an empty string when there
                // is no extension; the switch relies on both.
                var ext = Path.GetExtension(file.FileName).ToLower();
                var bytes = stream.ToArray();
                return ext switch
                {
                    ".txt" => Encoding.UTF8.GetString(bytes),
                    ".pdf" => ExtractTextFromPdf(bytes),
                    ".docx" => ExtractTextFromDocx(bytes),
                    ".xlsx" => ExtractTextFromXlsx(bytes),
                    ".pptx" => ExtractTextFromPptx(bytes),
                    _ => throw new Exception("Unsupported file type.")
                };
         
        }
        /// <summary>
        /// iTextSharp numbers pages from 1, so the loop runs from 1 through NumberOfPages
        /// inclusive. Page texts are appended with no separator, so the last word of one page can
        /// run into the first word of the next.
        /// </summary>
        private string ExtractTextFromPdf(byte[] bytes)
        {
            var sb = new StringBuilder();
            using (var reader = new iTextSharp.text.pdf.PdfReader(new MemoryStream(bytes)))
            {
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    sb.Append(iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(reader, i));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the document read-only and returns the body's InnerText, which joins all text
        /// nodes with no break between paragraphs. Headers, footers and other parts outside the
        /// body are not read.
        /// </summary>
        private string ExtractTextFromDocx(byte[] bytes)
        {
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(new MemoryStream(bytes), false))
            {
                return doc.MainDocumentPart.Document.Body.InnerText;
            }
        }

        /// <summary>
        /// Reads only the first worksheet (ClosedXML counts from 1) and joins the text of every
        /// used cell with single spaces. Other sheets are ignored.
        /// </summary>
        private string ExtractTextFromXlsx(byte[] bytes)
        {
            using (var workbook = new ClosedXML.Excel.XLWorkbook(new MemoryStream(bytes)))
            {
                var worksheet = workbook.Worksheet(1);
                var cells = worksheet.CellsUsed();
                return string.Join(" ", cells.Select(c => c.GetValue<string>()));
            }
        }

        /// <summary>
        /// Collects every DrawingML text run from every slide part and joins them with single
        /// spaces, so a run split inside a word gains a space. Text stored outside slide parts,
        /// such as notes, is not read.
        /// </summary>
        private string ExtractTextFromPptx(byte[] bytes)
        {
            using (var presentationDoc = DocumentFormat.OpenXml.Packaging.PresentationDocument.Open(new MemoryStream(bytes), false))
            {
                var slideTexts = presentationDoc.PresentationPart.SlideParts
                    .SelectMany(s => s.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Text>())
                    .Select(t => t.Text);
                return string.Join(" ", slideTexts);
            }
        }
        /// <summary>
        /// Posts an empty body to the configured base URL plus "/threads", authorized with a Bearer
        /// key read from configuration. A built-in default base URL is used when none is
        /// configured. A new HttpClient is created and disposed on each call.
        /// </summary>
        public async Task<string> CreateThreadAsync()
        {
           
            string openaiApiKey = configuration["OpenAIApiKey"];
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", openaiApiKey);

            var response = await client.PostAsync((configuration["OpenAIBaseUrl"] ?? "https://api.openai.com/v1") + "/threads", null);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                // A failure status throws with the raw response body in the message.
                throw new Exception($"Failed to create thread: {responseContent}");
            }

            var parsed = JsonConvert.DeserializeObject<dynamic>(responseContent);
            // The dynamic parse gives a JSON value that converts to string on return. A body with
            // no id gives null.
            return parsed.id;
        }

        /// <summary>
        /// Gets the assistant id from AssistantRequests.GetParsedMessageData, passing the
        /// configured encryption key. It then posts assistantId, the thread id as sessionId, and
        /// the message as JSON to the configured assistant service's SendMessage path, with the
        /// same Bearer key as CreateThreadAsync.
        /// </summary>
        public async Task<string> SendMessageToOpenAI(string threadId, string content)
        {
            AssistantRequests objAssistantRequests = new AssistantRequests();
            var chatRequest = objAssistantRequests.GetParsedMessageData(configuration["txtNodeEncryptionKey"]);
            var assistantid = chatRequest.AssistantId;

            string apiKey = configuration["OpenAIApiKey"];
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", apiKey);

            var requestBody = JsonConvert.SerializeObject(new
            {
                assistantId = assistantid,
                sessionId = threadId,
                message = content
            });

            var response = await client.PostAsync((configuration["AssistantServiceUrl"] ?? "https://assistant-service.example") + "/api/Message/SendMessage", new StringContent(requestBody, Encoding.UTF8, "application/json"));
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                // A failure does not throw. It returns text shaped like "❌ Failed: BadRequest -
                // {body}", with the HttpStatusCode name, so callers must look at the content to
                // tell an error from a reply.
                return $"❌ Failed: {response.StatusCode} - {responseContent}";
            }

            return responseContent;
        }

        /// <summary>
        /// Sends user, domain, session, a fixed model string and both assistant ids to
        /// API.GetChatSessionId and parses the scalar as a long. A scalar of "42" gives 42. A null
        /// scalar, a DBNull (whose ToString() is empty) or non-numeric text leaves the result at 0,
        /// so 0 means that no id was obtained.
        /// </summary>
        public async Task<long> GetChatSessionIdAsync(ParsedMessageData meta)
        {
            long refSessionId = 0;
           
            try
            {
                DataHelper.DBParameterCollection param = new DataHelper.DBParameterCollection();

                param.Add(new DataHelper.DBParameter("@UserId", meta.UserId));
                param.Add(new DataHelper.DBParameter("@DomainId", meta.DomainId));
                param.Add(new DataHelper.DBParameter("@ModuleURL", ""));
                param.Add(new DataHelper.DBParameter("@Sessionid", meta.SessionID));
                param.Add(new DataHelper.DBParameter("@GPTModel", "gpt-4-turbo"));         // OpenAI model
                // The parameter name is spelled @AssistanntId, and it must match the procedure's
                // parameter name exactly.
                param.Add(new DataHelper.DBParameter("@AssistanntId", meta.AssistantId));
                param.Add(new DataHelper.DBParameter("@AssistantKeyConfigId", meta.AssistantKeyConfigId));

                MSSqlDBHelper dbHelper = new MSSqlDBHelper(configuration);

                var result = await Task.Run(() => dbHelper.ExecuteScalar("API.GetChatSessionId", param, System.Data.CommandType.StoredProcedure));

                if (result != null && long.TryParse(result.ToString(), out long sessionId))
                {
                    refSessionId = sessionId;
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return refSessionId;
        }
    }

}
