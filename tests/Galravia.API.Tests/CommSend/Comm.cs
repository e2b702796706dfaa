/*
 * Shared setup for the sending tests: one ProvidersStubServer kept in Providers, the column
 * layouts of the result sets CommunicationDataAccessLayer reads, and helpers that build a queue
 * item and read back what a send did. Provider runs first in each test. It sets the procedure
 * answers and fills the API row from ApiCode, ModeCode, Domain and RowKey. Then it calls
 * Db.ClearCalls and Providers.Clear. Item builds a QueueItem with those same codes and DomainKey.
 * Logs and FailFlags filter Db.Calls by procedure name, and Unsubscribed turns a sent unsubscribe
 * token back into a log code.
 */
using System.Web;
using Galravia.API.Security;
using Galravia.Communication.Models.Queue;
using ProvidersStub;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommSend
{
    /// <summary>
    /// What the sending tests share: the providers' stand-in (HTTP and SMTP, in this process), the
    /// columns the learner CommunicationDataAccessLayer reads and answers built from them.
    /// </summary>
    public static class Comm
    {
        /// <summary>
        /// Built once by StartProviders during the class's static initialization, so every test in
        /// the process shares this server, its HTTP URL and its SMTP port.
        /// </summary>
        public static ProvidersStubServer Providers { get; } = StartProviders();

        /// <summary>
        /// Sent as Ref_Domain_ID both in Provider's API row and in every item from Item, so the two
        /// agree.
        /// </summary>
        public const long Domain = 7107;
        /// <summary>
        /// Answered by dbo.USP_GetEncryptionKey and also set as each item's EncryptionKey;
        /// Unsubscribed decrypts with it.
        /// </summary>
        public const string DomainKey = "CommSendDomainKey";
        /// <summary>
        /// Encrypts the API key and secret in Provider's row, and the SMTP login in one test's
        /// extras; the same text goes in the row's DecryptionKey column.
        /// </summary>
        public const string RowKey = "ApiRowDecryptionKey";
        public static readonly Guid ApiCode = Guid.Parse("0a000000-0000-0000-0000-000000000001");
        public static readonly Guid ModeCode = Guid.Parse("0b000000-0000-0000-0000-000000000002");
        public static readonly Guid ProcessCode = Guid.Parse("0c000000-0000-0000-0000-000000000003");

        /// <summary>
        /// Each layout is a list of comma-separated name:type pairs. Provider's API row gives the
        /// fifteen ApiColumns in this order and leaves division and subDivisionId null.
        /// </summary>
        public const string ApiColumns = "APIDetails_Code:uniqueidentifier, Communication_Mode_Code:uniqueidentifier, ModeName:nvarchar, TenantID:nvarchar, ServiceProvider:nvarchar, API:nvarchar, API_KEY:nvarchar, Secret_Key:nvarchar, DecryptionKey:nvarchar, Extras:nvarchar, Sequence:int, IsExtraColumnUsed:bit, Ref_Domain_ID:bigint, division:nvarchar, subDivisionId:nvarchar";
        public const string EventColumns = "Event_Identifier:nvarchar, Template_Identifier:nvarchar, From:nvarchar, Password:nvarchar, To:nvarchar, CC:nvarchar, BCC:nvarchar, Subject:nvarchar, Body:nvarchar, ObjectCount:int, Attachment:nvarchar, Data:nvarchar, InlineImages:nvarchar, PN_DeepLink:nvarchar, ScheduledOn:nvarchar, TestMode:nvarchar, RecipientVariables:nvarchar, Extras:nvarchar, Ref_Domain_ID:bigint, Communication_Mode:uniqueidentifier, Ref_User_ID:bigint, ContentType:nvarchar, APIDetail_Code:uniqueidentifier, IsEmbedImage:bit, ProcessCode:uniqueidentifier, EntityID:nvarchar, Unicode:int, DLT_Template_ID:nvarchar";
        public const string KeyColumns = "Key:nvarchar, Value:nvarchar, EncryptValue:bit, IsKeyValueEncrypted:bit, css:nvarchar, IsEmbeddedImage:bit, IsStaticKey:bit";
        public const string GroupedColumns = "TableNo:int, RowNo:int, Key:nvarchar, Value:nvarchar, IsEmbeddedImage:bit, IsStaticKey:bit, css:nvarchar";
        public const string SignatureKeyColumns = "Key:nvarchar, Value:nvarchar, IsKeyValueEncrypted:bit, IsEmbeddedImage:bit, IsStaticKey:bit";
        public const string DirectColumns = "EventTriggers_Code:uniqueidentifier, Event_Identifier:nvarchar, Template_Code:uniqueidentifier, Communication_Mode_Code:uniqueidentifier, Event_Status:nvarchar, Batch_Code:uniqueidentifier, ObjectID:nvarchar, Ref_User_ID:bigint, Group_Code:uniqueidentifier, Ref_Domain_ID:bigint, IsDefault:bit, To:nvarchar, CC:nvarchar, BCC:nvarchar, ResponsibleDeveloper:nvarchar, SupportEmailID:nvarchar, SupportManager:nvarchar, DomainName:nvarchar, TemplateName:nvarchar, Tags:nvarchar, ThreadID:nvarchar";

        private static ProvidersStubServer StartProviders()
        {
            ProvidersStubServer server = new ProvidersStubServer { Log = null };
            server.Start();
            return server;
        }

        /// <summary>
        /// Answers the procedures a send ends in (logs, fail flags, in-app store, domain key) and the
        /// provider's API detail: its name, endpoint, key and secret (stored encrypted) and SMTP extras.
        /// Earlier calls and kept messages are forgotten.
        /// </summary>
        public static void Provider(string name, string api, string key = "key-1", string secret = "secret-1", string extras = null, string mode = "SMS")
        {
            Db.SetAnswer("Communication.USP_GetAPIDetails", new StubAnswer().Add(Table(ApiColumns, new object[]
            {
                ApiCode, ModeCode, mode, "tenant", name, api, key == "" ? "" : ClsEncryption.EncryptString(key, RowKey),
                secret == "" ? "" : ClsEncryption.EncryptString(secret, RowKey), RowKey, extras, 1, extras != null, Domain, null, null
            })));
            // The log and fail-flag procedures get empty answers; tests read only the parameters
            // those calls carried.
            Db.SetAnswer("Communication.USP_AddInLogs", new StubAnswer());
            Db.SetAnswer("Communication.USP_UpdateFailFlag", new StubAnswer());
            // Its single Result row, NOTIFIED, is what the in-app test expects as the log's
            // @Response.
            Db.SetAnswer("Communication.USP_AddInAppNotification", new StubAnswer().Add(Table("Result:nvarchar", new object[] { "NOTIFIED" })));
            Db.SetAnswer("dbo.USP_GetEncryptionKey", new StubAnswer().Add(Table("ENCRYPTION_KEY:nvarchar", new object[] { DomainKey })));
            Db.ClearCalls();
            Providers.Clear();
        }

        /// <summary>
        /// Each call gets a new Queue_Code. The default body's {{User_Unsubscribe_Link}} is what
        /// tests decode after "Hello ", and the three support addresses are where an invalid-body
        /// log goes.
        /// </summary>
        public static QueueItem Item(string to, string cc = "", string body = "Hello {{User_Unsubscribe_Link}}", string strategy = "Default Recipients") => new QueueItem
        {
            APIDetails_Code = ApiCode, Queue_Code = Guid.NewGuid(), EventIdentifier = "EV_WELCOME", TemplateIdentifier = "TP_WELCOME",
            Communication_Mode = ModeCode, From = "noreply@galravia.test", To = to, CC = cc, BCC = "", Subject = "Welcome", Body = body,
            Extras = ProcessCode.ToString(), Ref_Domain_ID = Domain, Ref_User_ID = 42, EmailStrategy = strategy, EncryptionKey = DomainKey,
            SupportEmailID = "support@galravia.test", SupportManager = "manager@galravia.test", ResponsibleDeveloper = "dev@galravia.test"
        };

        /// <summary>The rows USP_AddInLogs was sent, in order.</summary>
        public static List<Dictionary<string, object>> Logs() => Db.Calls.Where(c => c.Procedure == "Communication.USP_AddInLogs").Select(c => c.Parameters).ToList();

        public static List<Dictionary<string, object>> FailFlags() => Db.Calls.Where(c => c.Procedure == "Communication.USP_UpdateFailFlag").Select(c => c.Parameters).ToList();

        /// <summary>The log code an unsubscribe token (encrypted, URL-encoded three times) stands for.</summary>
        public static string Unsubscribed(string token) => ClsEncryption.DecryptString(HttpUtility.UrlDecode(HttpUtility.UrlDecode(HttpUtility.UrlDecode(token))), DomainKey);
    }
}
