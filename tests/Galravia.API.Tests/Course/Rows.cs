using System.Text;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    /// <summary>
    /// Wide result sets for the Course-area tests: one row whose values default by column type
    /// (bigint 1, int 2, bit true, float 1.5, decimal 2.5, a fixed Guid, text = the column name),
    /// with the given values put in by column name.
    /// </summary>
    internal static class Rows
    {
        public static readonly Guid Code = new Guid("11111111-2222-3333-4444-555555555555");

        public static StubResultSet One(string columns, params (string Column, object Value)[] values)
        {
            var set = Table(columns);
            set.Row(set.Columns.Select(c => values.Any(v => v.Column == c.Name) ? values.First(v => v.Column == c.Name).Value : c.Type switch
            {
                "bigint" => 1L,
                "int" => 2,
                "bit" => true,
                "float" => 1.5d,
                "decimal" => 2.5m,
                "uniqueidentifier" => Code,
                _ => (object)c.Name,
            }).ToArray());
            return set;
        }


        /// <summary>Answers each procedure with no result set; the call log is cleared.</summary>
        public static void Empty(params string[] procedures)
        {
            foreach (string procedure in procedures) Answer(procedure);
        }

        public static StringContent Json(string json) => new StringContent(json, Encoding.UTF8, "application/json");
    }
}
