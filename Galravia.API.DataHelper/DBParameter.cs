using System.Data;

namespace Galravia.API.DataHelper.DataHelper
{
    /// <summary>
    /// One command parameter: name, value, type and direction.
    /// </summary>
    public class DBParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public DbType Type { get; set; }
        public ParameterDirection ParamDirection { get; set; } = ParameterDirection.Input;

        public DBParameter()
        {
        }

        public DBParameter(string name, object value, DbType type) : this(name, value, type, ParameterDirection.Input)
        {
        }

        /// <summary>
        /// The type is the one SqlClient infers from the value (string: String, long: Int64, bool: Boolean, ...).
        /// </summary>
        public DBParameter(string name, object value) : this(name, value, new Microsoft.Data.SqlClient.SqlParameter(name, value ?? DBNull.Value).DbType)
        {
        }

        public DBParameter(string name, object value, DbType type, ParameterDirection direction)
        {
            Name = name;
            Value = value;
            Type = type;
            ParamDirection = direction;
        }
    }

    /// <summary>
    /// The parameters of one command, in the order they are added.
    /// </summary>
    public class DBParameterCollection : List<DBParameter>
    {
    }
}
