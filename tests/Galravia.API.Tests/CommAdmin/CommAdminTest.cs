using Galravia.API.DataAccessLayer.Admin.Communication;
using Galravia.API.DataAccessLayer.Common;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommAdmin
{
    /// <summary>
    /// What the Admin communication tests share: the class as the start builds it, the domain they
    /// use, and answers the class reads in many places.
    /// </summary>
    public abstract class CommAdminTest
    {
        protected const long D = 61;
        protected static readonly DateTime At = new DateTime(2024, 5, 6, 7, 8, 9);
        protected readonly CommunicationDataAccessLayer dal = Create<CommunicationDataAccessLayer>();

        /// <summary>The Scope_Identity/Msg row the save and delete procedures answer with.</summary>
        protected static StubResultSet Saved(string id, string msg) => Table("Scope_Identity:nvarchar, Msg:nvarchar", new object[] { id, msg });

        protected static StubResultSet Msg(string msg) => Table("Msg:nvarchar", new object[] { msg });

        /// <summary>The domain's encryption key as the DAL gets it (USP_GetEncryptionKey, cached per domain).</summary>
        protected static string Key(long domain)
        {
            Answer("dbo.USP_GetEncryptionKey", Table("ENCRYPTION_KEY:nvarchar", new object[] { "comm-key-" + domain }));
            return new ClsCommon(Configuration).GetEncryptionKey(domain);
        }

        /// <summary>The parameters of a call made by a method that returns before its call (async void).</summary>
        protected static async Task<Dictionary<string, object>> SentLater(string procedure)
        {
            for (int i = 0; i < 200 && !Db.Calls.Any(c => c.Procedure == procedure); i++)
                await Task.Delay(25);
            return Sent(procedure);
        }
    }
}
