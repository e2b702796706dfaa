/*
 * Checks how BaseDataAccessLayer.ConvertDataTableToList turns DataTable rows into objects of a
 * given type. A column fills a property only when their names match exactly, and columns or
 * properties without a match are ignored. DBNull cells leave the property at its default, rows
 * keep their table order, and an empty table gives an empty list.
 */
using System.Data;
using Galravia.API.DataAccessLayer;

namespace Galravia.API.Tests
{
    public class BaseDataAccessLayerTests
    {
        public class Row
        {
            public long Id { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// No column matches this property, so its initial value shows whether unmatched
            /// properties are left untouched.
            /// </summary>
            public string Missing { get; set; } = "kept";
            /// <summary>
            /// This name differs from the column Name2 only in letter case, which pins down that
            /// matching is case-sensitive.
            /// </summary>
            public string name2 { get; set; }
        }

        private readonly BaseDataAccessLayer dal;

        public BaseDataAccessLayerTests()
        {
            TestConfig.Use();
            dal = new BaseDataAccessLayer();
        }

        [Fact]
        public void ConvertDataTableToListMapsSameNamedColumnsInRowOrder()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(long));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Extra", typeof(int));
            table.Columns.Add("Name2", typeof(string));
            // Ids are added as 2 then 1 so that the later assertion proves the rows are not
            // sorted.
            table.Rows.Add(2L, "b", 9, "x");
            table.Rows.Add(1L, "a", 8, "y");

            List<Row> rows = dal.ConvertDataTableToList<Row>(table);

            Assert.Equal(new long[] { 2, 1 }, rows.Select(r => r.Id));
            Assert.Equal(new[] { "b", "a" }, rows.Select(r => r.Name));
            Assert.All(rows, r => Assert.Equal("kept", r.Missing));
            // Case must match exactly: column Name2 does not fill property name2.
            Assert.All(rows, r => Assert.Null(r.name2));
        }

        [Fact]
        public void ConvertDataTableToListLeavesANullCellsPropertyEmpty()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(long));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(DBNull.Value, DBNull.Value);
            Row row = Assert.Single(dal.ConvertDataTableToList<Row>(table));
            // DBNull in both cells leaves Id at 0 and Name null, the defaults of long and string.
            Assert.Equal((0L, null), (row.Id, row.Name));
        }

        [Fact]
        public void ConvertDataTableToListOfAnEmptyTableIsEmpty()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(long));
            Assert.Empty(dal.ConvertDataTableToList<Row>(table));
        }
    }
}
