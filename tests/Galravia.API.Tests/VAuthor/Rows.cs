using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.VAuthor
{
    /// <summary>
    /// Result sets for the authoring-tool procedures, which read many columns: a column written
    /// without a type is nvarchar, and a value not given is one of the column's type (a text
    /// column holds its own name). A write answered with no result set reports -1 rows affected, as
    /// SQL Server does for a procedure with NOCOUNT on; the DAL hands that count back unchanged.
    /// </summary>
    internal static class Rows
    {
        public static readonly DateTime Day = new DateTime(2024, 5, 6);

        public static Guid G(int n) => new Guid(n, 0, 0, new byte[8]);

        public static string Cols(string columns) =>
            string.Join(", ", columns.Split(',', StringSplitOptions.TrimEntries).Select(c => c.Contains(':') ? c : c + ":nvarchar"));

        public static object[] Fill(string columns, params (string Name, object Value)[] given) =>
            Cols(columns).Split(", ").Select(c => c.Split(':')).Select(c => given.Any(g => g.Name == c[0]) ? given.First(g => g.Name == c[0]).Value : c[1] switch
            {
                "bigint" => 1L, "int" => 1, "bit" => true, "float" => 1.5, "decimal" => 2.5m,
                "datetime" => Day, "uniqueidentifier" => G(1), _ => (object)c[0],
            }).ToArray();

        public static StubResultSet One(string columns, params (string Name, object Value)[] given) => Table(Cols(columns), Fill(columns, given));

        public static StubResultSet Many(string columns, params object[][] rows) => Table(Cols(columns), rows);

        /// <summary>Waits for a call of a method that is not awaitable (async void).</summary>
        public static async Task Until(string procedure)
        {
            for (int i = 0; i < 100 && !Db.Calls.Any(c => c.Procedure == procedure); i++)
                await Task.Delay(50);
        }
    }
}
