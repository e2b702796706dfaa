/*
 * Maps admin chat-bot settings between request objects and SQL Server stored procedures in the
 * chatbot schema: assistant key configurations with their per-domain attachments, chat-bot
 * providers, themes, per-model pricing rows, and a single sales transaction lookup. Each public
 * method builds a DBParameterCollection, creates a fresh MSSqlDBHelper from the stored
 * configuration, runs a procedure inside Task.Run, and maps the returned scalar, row count,
 * DataTable or DataSet onto entity objects. Several procedures serve more than one method; the
 * calls differ in the parameters sent, chiefly @dbOperation, which the read methods leave out. The
 * only state kept between calls is the IConfiguration given to the constructor, so the methods
 * need no particular call order.
 */
using Microsoft.Extensions.Configuration;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.AIChatBot;

namespace Galravia.API.DataAccessLayer.Admin.AIChatBot
{
    /// <summary>
    /// Each call is independent and nothing is cached, so reads always go back to the database and
    /// writes are visible to the next read only as far as the procedures make them so.
    /// </summary>
    public class AIChatBotDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Read by every method to build its own MSSqlDBHelper; it is the only instance state and
        /// is never reassigned after construction.
        /// </summary>
        private IConfiguration _configuration;
        /// <summary>
        /// Stores the configuration as given; nothing is read from it until a method runs.
        /// </summary>
        public AIChatBotDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }
        public async Task<long> SaveChatAssistatntKeyConfig(adminChatAssistatntKeyConfigRequest objRequestInfo, string Flag)
        {
            // Stays 0 unless the main procedure call returns; since exceptions are rethrown, a
            // caller sees 0 only when the scalar itself converts to 0, never from a failed call.
            long Ref_Assistant_Key_Config_Id = 0;
            try
            {
                // True only when the request carries at least one attachment; a null or empty list
                // leaves it false. For example, two attachments send true in
                // @IsDeleteOldAttachment before the loop below inserts the two new rows, while an
                // empty list sends false and inserts nothing.
                bool IsDeleteOldAttachment = false;
                if (objRequestInfo.AssistantKeyConfigAttachement != null && objRequestInfo.AssistantKeyConfigAttachement.Count > 0)
                {
                    IsDeleteOldAttachment = true;
                }
                // Request properties go in without validation or trimming; the parameter names
                // must match what the procedure declares.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@Ref_Assistant_Key_Config_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Assistant_Key_Config_Id });
                paramCol.Add(new DBParameter { Name = "@Ref_AssistantID", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.Ref_AssistantID });
                paramCol.Add(new DBParameter { Name = "@BotImageUrl", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.BotImageUrl });
                paramCol.Add(new DBParameter { Name = "@BotName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.BotName });
                paramCol.Add(new DBParameter { Name = "@BotFearures", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.BotFearures });
                paramCol.Add(new DBParameter { Name = "@BotProfilePhoto", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.BotProfilePhoto });
                paramCol.Add(new DBParameter { Name = "@BotLogo", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.BotLogo });
                paramCol.Add(new DBParameter { Name = "@BotAnimation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.BotAnimation });
                paramCol.Add(new DBParameter { Name = "@Suggestion", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.Suggestion });
                paramCol.Add(new DBParameter { Name = "@Menu", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.Menu });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@DomainIDs", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.DomainIDs });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                // Same procedure that ManageChatAssistatntKeyConfig calls with A or D and that
                // ChatAssistatntKeyConfig calls with no @dbOperation at all, so the value chosen
                // here decides which of those paths this call shares.
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                paramCol.Add(new DBParameter { Name = "@Ref_ChatBotProvider_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_ChatBotProvider_Id });
                paramCol.Add(new DBParameter { Name = "@Ref_ChatBotTheme_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_ChatBotTheme_Id });
                paramCol.Add(new DBParameter { Name = "@SystemInstruction", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.SystemInstruction });
                paramCol.Add(new DBParameter { Name = "@MediaAccess", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.MediaAccess });
                paramCol.Add(new DBParameter { Name = "@IsAssignmentBased", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.IsAssignmentBased });
                paramCol.Add(new DBParameter { Name = "@IsDeleteOldAttachment", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = IsDeleteOldAttachment });
                paramCol.Add(new DBParameter { Name = "@Version", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.Version });
                paramCol.Add(new DBParameter { Name = "@Is_AI_Fallback_Data", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.Is_AI_Fallback_Data });
                paramCol.Add(new DBParameter { Name = "@PromptStrategy", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.PromptStrategy });
                // The lower-case request properties accessTypes and reportNames go out as
                // @AccessTypes and @ReportNames, and ChatAssistatntKeyConfig reads them back from
                // columns of those capitalized names.
                paramCol.Add(new DBParameter { Name = "@AccessTypes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.accessTypes });
                paramCol.Add(new DBParameter { Name = "@ReportNames", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.reportNames });
                paramCol.Add(new DBParameter { Name = "@enableFor", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.enableFor });
                paramCol.Add(new DBParameter { Name = "@filterReportBy", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.filterReportBy });
                paramCol.Add(new DBParameter { Name = "@daemonFeatures", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.daemonFeatures });
                paramCol.Add(new DBParameter { Name = "@elevenLabsVoiceAgents", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.elevenLabsVoiceAgents });
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteScalar runs synchronously inside Task.Run; Convert.ToInt64 turns a null
                // result into 0, and throws InvalidCastException on DBNull or FormatException on a
                // non-numeric string.
                long result = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[chatbot].[ManageChatAssistatntKeyConfig]", paramCol, CommandType.StoredProcedure)));
                Ref_Assistant_Key_Config_Id = result;
                // Runs for any non-null list, so an empty list makes no calls; each item becomes
                // one insert with @dbOperation I, made one after another without awaiting.
                if (objRequestInfo.AssistantKeyConfigAttachement != null)
                {
                    // List.ForEach runs the lambda for each item in list order; an exception in
                    // any call stops the loop, leaves earlier attachments written, and propagates
                    // out through the catch below.
                    objRequestInfo.AssistantKeyConfigAttachement.ForEach(item =>
                    {
                        DBParameterCollection paramCol2 = new DBParameterCollection();
                        DBParameter param2 = new DBParameter("@UserCode", objRequestInfo.UserCode, DbType.String);
                        paramCol2.Add(param2);
                        // Uses the id returned by the main call, not the request's
                        // Ref_Assistant_Key_Config_Id: if the request carried 0 and the procedure
                        // reported 42, every attachment is written against 42.
                        param2 = new DBParameter("@Ref_Assistant_Key_Config_Id", Ref_Assistant_Key_Config_Id, DbType.Int64);
                        paramCol2.Add(param2);
                        // Each attachment carries its own domain id, separate from the
                        // configuration's @Ref_Domain_ID.
                        param2 = new DBParameter("@Ref_Domain_ID", item.Ref_Domain_ID, DbType.Int64);
                        paramCol2.Add(param2);
                        param2 = new DBParameter("@Attachment", item.Attachment, DbType.String);
                        paramCol2.Add(param2);
                        param2 = new DBParameter("@dbOperation", "I", DbType.String);
                        paramCol2.Add(param2);
                        // The scalar result is discarded; only the insert itself matters here.
                        objDBHelper.ExecuteScalar("[chatbot].[ManageAssistantKeyConfigAttachement]", paramCol2, CommandType.StoredProcedure);
                    });
                }
            }
            catch
            {
                // A bare throw rethrows the same exception with its stack trace intact, so this
                // handler, like the matching ones below, behaves as if there were none.
                throw;
            }
            // Returned only after every attachment insert has finished.
            return Ref_Assistant_Key_Config_Id;
        }
        public async Task<int> ManageChatAssistatntKeyConfig(adminManageChatAssistatntKeyConfig objRequestInfo)
        {
            int result = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                paramCol.Add(new DBParameter { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.Ref_Domain_ID });
                if (objRequestInfo.actionKey != "DELETE")
                {
                    paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                {
                    paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });
                }
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[chatbot].[ManageChatAssistatntKeyConfig]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return result;
        }
        public async Task<List<adminChatAssistatntKeyConfigRequest>> ChatAssistatntKeyConfig(long DomainID, string UserCode)
        {
            List<adminChatAssistatntKeyConfigRequest> objCourseTypeList = new List<adminChatAssistatntKeyConfigRequest>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = DomainID });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = UserCode });
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is used rather than ExecuteDataTable because two result sets are
                // read.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[chatbot].[ManageChatAssistatntKeyConfig]", paramCol, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Field<T> with a non-nullable T such as long, bool, DateTime or decimal
                    // throws InvalidCastException on a DBNull cell, so a NULL in any of those
                    // columns fails the whole read, while string columns map NULL to null. The
                    // second table is scanned once per configuration row: configurations 7 and 9
                    // with attachment rows for 7, 7 and 9 give 7 two attachments and 9 one, and a
                    // configuration with no match gets an empty list, not null.
                    objCourseTypeList = ds.Tables[0].AsEnumerable().Select(row => new adminChatAssistatntKeyConfigRequest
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
                        BotProfilePhoto = row.Field<string>("BotProfilePhoto"),
                        BotLogo = row.Field<string>("BotLogo"),
                        BotAnimation = row.Field<string>("BotAnimation"),
                        Suggestion = row.Field<string>("Suggestion"),
                        Menu = row.Field<string>("Menu"),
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
                        AssistantKeyConfigAttachement = ds.Tables[1].AsEnumerable().Where(item => item.Field<long>("Ref_Assistant_Key_Config_Id") == row.Field<long>("Ref_Assistant_Key_Config_Id")).Select(field => new adminclsAssistantKeyConfigAttachement
                        {
                            Attachment = field.Field<string>("Attachment"),
                            DomainName = field.Field<string>("DomainName"),
                            Ref_Assistant_Key_Config_Id = field.Field<long>("Ref_Assistant_Key_Config_Id"),
                            Ref_Domain_ID = field.Field<long>("Ref_Domain_ID"),
                        }).ToList(),
                        Version = row.Field<string>("Version"),
                        PromptStrategy = row.Field<string>("PromptStrategy"),
                        Is_AI_Fallback_Data = row.Field<bool>("Is_AI_Fallback_Data"),
                        accessTypes = row.Field<string>("AccessTypes"),
                        reportNames = row.Field<string>("ReportNames"),
                        enableFor = row.Field<string>("enableFor"),
                        filterReportBy = row.Field<string>("filterReportBy"),
                        daemonFeatures = row.Field<string>("daemonFeatures"),
                        elevenLabsVoiceAgents = row.Field<string>("elevenLabsVoiceAgents"),
                    })
                    .ToList();
                }
            }
            catch
            {
                throw;
            }
            return objCourseTypeList;
        }
        /// <summary>
        /// Looks up one sales transaction by id and copies the first row's columns into string
        /// properties; any further rows are ignored. With a null table or no rows the method
        /// returns a new object with properties left at their defaults rather than null, so callers
        /// must inspect the fields to tell a miss from a hit. There is no try/catch here, which
        /// changes nothing since the handlers elsewhere only rethrow.
        /// </summary>
        public async Task<adminClsSalesTransactionsDtls> SalesTransactionsDtls(string TransactionID)
        {
            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DBParameterCollection paramCol = new DBParameterCollection();
            DBParameter param = new DBParameter("@TransactionID", TransactionID, DbType.String);
            paramCol.Add(param);
            DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[chatbot].[GetSalesTransactionsDtls]", paramCol, CommandType.StoredProcedure));
            adminClsSalesTransactionsDtls resp = new adminClsSalesTransactionsDtls();
            if (dt != null && dt.Rows.Count > 0)
            {
                // Convert.ToString turns a DBNull cell into an empty string, so a NULL in any of
                // these columns comes back as "" rather than null.
                resp.TransactionID = Convert.ToString(dt.Rows[0]["TransactionID"]);
                resp.SalesID = Convert.ToString(dt.Rows[0]["SalesID"]);
                resp.UserID = Convert.ToString(dt.Rows[0]["UserID"]);
                resp.ItemID = Convert.ToString(dt.Rows[0]["ItemID"]);
                resp.Status = Convert.ToString(dt.Rows[0]["Status"]);
                resp.Stage = Convert.ToString(dt.Rows[0]["Stage"]);
                // If the date columns arrive as DateTime values, Convert.ToString formats them
                // with the current culture, so their text form depends on the server's culture
                // settings.
                resp.OrderDate = Convert.ToString(dt.Rows[0]["OrderDate"]);
                resp.ProcessedDate = Convert.ToString(dt.Rows[0]["ProcessedDate"]);
                resp.ShippedDate = Convert.ToString(dt.Rows[0]["ShippedDate"]);
                resp.OutForDeliveryDate = Convert.ToString(dt.Rows[0]["OutForDeliveryDate"]);
                resp.DeliveredDate = Convert.ToString(dt.Rows[0]["DeliveredDate"]);
            }
            return resp;
        }

        public async Task<List<adminChatBotProvider>> GetChatBotProvider(long DomainID, string UserCode)
        {
            List<adminChatBotProvider> objCourseTypeList = new List<adminChatBotProvider>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = DomainID });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = UserCode });
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[chatbot].[ManageChatBotProvider]", paramCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    objCourseTypeList = dt.AsEnumerable().Select(row => new adminChatBotProvider
                    {
                        Ref_ChatBotProvider_Id = row.Field<long>("Ref_ChatBotProvider_Id"),
                        ProviderName = row.Field<string>("ProviderName"),
                        AIKey = row.Field<string>("AIKey"),
                        IsActive = row.Field<bool>("IsActive"),
                        TotalCreditBalance = row.Field<decimal>("TotalCreditBalance"),
                        TotalToken = row.Field<decimal>("TotalToken"),
                    })
                    .ToList();
                }
            }
            catch
            {
                throw;
            }
            return objCourseTypeList;
        }
        public async Task<int> SaveChatBotProvider(adminChatBotProvider objRequestInfo, string Flag, string userCode)
        {
            int result = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = userCode });
                paramCol.Add(new DBParameter { Name = "@Ref_ChatBotProvider_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_ChatBotProvider_Id });
                paramCol.Add(new DBParameter { Name = "@ProviderName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.ProviderName });
                paramCol.Add(new DBParameter { Name = "@AIKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.AIKey });
                paramCol.Add(new DBParameter { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.IsActive });
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // Balance and token totals are sent as DbType.Decimal, matching how
                // GetChatBotProvider reads them back with Field<decimal>.
                paramCol.Add(new DBParameter { Name = "@TotalCreditBalance", ParamDirection = ParameterDirection.Input, Type = DbType.Decimal, Value = objRequestInfo.TotalCreditBalance });
                paramCol.Add(new DBParameter { Name = "@TotalToken", ParamDirection = ParameterDirection.Input, Type = DbType.Decimal, Value = objRequestInfo.TotalToken });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[chatbot].[ManageChatBotProvider]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return result;
        }
        public async Task<int> ManageChatBotProvider(adminManageChatBotProvider objRequestInfo, string userCode)
        {
            int result = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = userCode });
                paramCol.Add(new DBParameter { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                paramCol.Add(new DBParameter { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.ActionKey });
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[chatbot].[ManageChatBotProvider]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return result;
        }
        public async Task<int> SaveChatTheme(adminChatBotTheme objRequestInfo, string Flag, string userCode)
        {
            int result = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = userCode });
                paramCol.Add(new DBParameter { Name = "@Ref_ChatBotTheme_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_ChatBotTheme_Id });
                paramCol.Add(new DBParameter { Name = "@themeName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.themeName });
                paramCol.Add(new DBParameter { Name = "@thumbnailImage", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.thumbnailImage });
                paramCol.Add(new DBParameter { Name = "@themeImages", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.themeImages });
                paramCol.Add(new DBParameter { Name = "@isActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.isActive });
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                paramCol.Add(new DBParameter { Name = "@ThemeClassName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.ThemeClassName });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[chatbot].[ManageChatBotTheme]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return result;
        }
        public async Task<List<adminChatBotTheme>> GetChatTheme(long DomainID, string UserCode)
        {
            List<adminChatBotTheme> objchatthemeList = new List<adminChatBotTheme>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = UserCode });
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[chatbot].[ManageChatBotTheme]", paramCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    objchatthemeList = dt.AsEnumerable().Select(row => new adminChatBotTheme
                    {
                        Ref_ChatBotTheme_Id = row.Field<long>("Ref_ChatBotTheme_Id"),
                        themeImages = row.Field<string>("themeImages"),
                        themeName = row.Field<string>("themeName"),
                        thumbnailImage = row.Field<string>("thumbnailImage"),
                        isActive = row.Field<bool>("isActive"),
                        ThemeClassName = row.Field<string>("ThemeClassName"),
                    })
                        .ToList();
                }
            }
            catch
            {
                throw;
            }
            return objchatthemeList;
        }
        public async Task<int> ManageChatBottheme(adminManageChatBotProvider objRequestInfo, string userCode)
        {
            int result = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = userCode });
                paramCol.Add(new DBParameter { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                paramCol.Add(new DBParameter { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.ActionKey });
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[chatbot].[ManageChatBotTheme]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return result;
        }
        public async Task<long> SaveChatbotModulePricingDetails(adminChatbotModulePricingDetailsRequest objRequestInfo, string UserCode)
        {
            long Id = 0;
            try
            {
                if (objRequestInfo.objChatbotModulePricingDetails != null)
                {
                    foreach (adminChatbotModulePricingDetails item in objRequestInfo.objChatbotModulePricingDetails)
                    {
                        DBParameterCollection paramCol = new DBParameterCollection();
                        MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                        DBParameter param = new DBParameter("@Ref_ChatBotProvider_Id", objRequestInfo.Ref_ChatBotProvider_Id, DbType.Int64);
                        paramCol.Add(param);
                        param = new DBParameter("@Ref_AKMPD_ID", item.Ref_AKMPD_ID, DbType.Int64);
                        paramCol.Add(param);
                        param = new DBParameter("@Model", item.Model, DbType.String);
                        paramCol.Add(param);
                        // Costs are sent as strings and read back as strings by
                        // GetChatbotModulePricingDetails, so no numeric conversion or rounding
                        // happens in this class.
                        param = new DBParameter("@Inputcost", item.Inputcost, DbType.String);
                        paramCol.Add(param);
                        param = new DBParameter("@Outputcost", item.Outputcost, DbType.String);
                        paramCol.Add(param);
                        param = new DBParameter("@UserCode", UserCode, DbType.String);
                        paramCol.Add(param);
                        param = new DBParameter("@dbOperation", "I", DbType.String);
                        paramCol.Add(param);
                        long result = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[chatbot].[ManageChatbotModulePricingDetails]", paramCol, CommandType.StoredProcedure)));
                        Id = result;
                    }
                }
            }
            catch
            {
                throw;
            }
            return Id;
        }
        /// <summary>
        /// Reads all pricing rows and groups them by provider, using only the first result table.
        /// The distinct provider ids drive the outer loop, and for each id the whole table is
        /// filtered again to collect that provider's models. For example, rows with provider ids 3,
        /// 5 and 3 produce two entries: provider 3 with two models and provider 5 with one. A null
        /// DataSet or one without tables gives an empty list.
        /// </summary>
        public async Task<List<adminChatbotModulePricingDetailsRequest>> GetChatbotModulePricingDetails(string UserCode)
        {
            List<adminChatbotModulePricingDetailsRequest> objResponseList = new List<adminChatbotModulePricingDetailsRequest>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = UserCode });
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[chatbot].[ManageChatbotModulePricingDetails]", paramCol, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Distinct collapses repeated provider ids so each provider yields exactly one
                    // response entry.
                    List<long> objlong = ds.Tables[0].AsEnumerable().Select(x => x.Field<long>("Ref_ChatBotProvider_Id")).Distinct().ToList();
                    adminChatbotModulePricingDetailsRequest resp = new adminChatbotModulePricingDetailsRequest();
                    foreach (long Id in objlong)
                    {
                        // A new object per provider is required; adding one shared instance
                        // repeatedly would leave every list entry pointing at the same object, all
                        // showing the last provider's data.
                        resp = new adminChatbotModulePricingDetailsRequest();
                        resp.Ref_ChatBotProvider_Id = Id;
                        resp.objChatbotModulePricingDetails = ds.Tables[0].AsEnumerable().Where(item => item.Field<long>("Ref_ChatBotProvider_Id") == Id)
                            .Select(field => new adminChatbotModulePricingDetails
                            {
                                Ref_AKMPD_ID = field.Field<long>("Ref_AKMPD_ID"),
                                Model = field.Field<string>("Model"),
                                Inputcost = field.Field<string>("Inputcost"),
                                Outputcost = field.Field<string>("Outputcost"),
                            }).ToList();
                        objResponseList.Add(resp);
                    }
                }
            }
            catch
            {
                throw;
            }
            return objResponseList;
        }
        /// <summary>
        /// Releases nothing: the class holds only the configuration reference, and each method
        /// creates its own MSSqlDBHelper locally.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
