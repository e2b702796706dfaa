using System.Data;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataHelper.DataHelper
{
    /// <summary>
    /// Runs one command (stored procedure or text) on the connection named in the configuration's
    /// ConnectionStrings and returns its result.
    /// </summary>
    public class MSSqlDBHelper
    {
        /// <summary>
        /// The configuration used when a helper is built without one (by connection name only, or
        /// with a null configuration); the host sets it at start.
        /// </summary>
        public static IConfiguration DefaultConfiguration { get; set; }

        private readonly string connectionString;

        public MSSqlDBHelper(IConfiguration configuration) : this(configuration, "DefaultConnection")
        {
        }

        public MSSqlDBHelper(IConfiguration configuration, string connectionName)
        {
            connectionString = (configuration ?? DefaultConfiguration)?.GetConnectionString(connectionName)
                ?? throw new InvalidOperationException("No connection string named '" + connectionName + "'.");
        }

        public MSSqlDBHelper(string connectionName) : this(null, connectionName)
        {
        }

        public DataTable ExecuteDataTable(string commandText, DBParameterCollection parameters, CommandType commandType)
        {
            DataSet ds = ExecuteDataSet(commandText, parameters, commandType);
            if (ds.Tables.Count == 0)
                return new DataTable();
            // A table of its own (not held by the DataSet), so a caller may add it to another DataSet.
            DataTable table = ds.Tables[0];
            ds.Tables.Remove(table);
            return table;
        }

        public DataTable ExecuteDataTable(string commandText) => ExecuteDataTable(commandText, CommandType.StoredProcedure);

        public DataTable ExecuteDataTable(string commandText, CommandType commandType) => ExecuteDataTable(commandText, new DBParameterCollection(), commandType);

        public DataTable ExecuteDataTable(string commandText, DBParameter parameter, CommandType commandType) => ExecuteDataTable(commandText, new DBParameterCollection { parameter }, commandType);

        public DataSet ExecuteDataSet(string commandText, DBParameterCollection parameters, CommandType commandType)
        {
            return Run(commandText, parameters, commandType, command =>
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                return ds;
            });
        }

        public DataSet ExecuteDataSet(string commandText, CommandType commandType) => ExecuteDataSet(commandText, new DBParameterCollection(), commandType);

        public DataSet ExecuteDataSet(string commandText, DBParameter parameter, CommandType commandType) => ExecuteDataSet(commandText, new DBParameterCollection { parameter }, commandType);

        public object ExecuteScalar(string commandText, DBParameterCollection parameters, CommandType commandType) => Run(commandText, parameters, commandType, command => command.ExecuteScalar());

        public object ExecuteScalar(string commandText, CommandType commandType) => ExecuteScalar(commandText, new DBParameterCollection(), commandType);

        public object ExecuteScalar(string commandText, DBParameter parameter, CommandType commandType) => ExecuteScalar(commandText, new DBParameterCollection { parameter }, commandType);

        public int ExecuteNonQuery(string commandText, DBParameterCollection parameters, CommandType commandType) => Run(commandText, parameters, commandType, command => command.ExecuteNonQuery());

        public int ExecuteNonQuery(string commandText, CommandType commandType) => ExecuteNonQuery(commandText, new DBParameterCollection(), commandType);

        public int ExecuteNonQuery(string commandText, DBParameter parameter, CommandType commandType) => ExecuteNonQuery(commandText, new DBParameterCollection { parameter }, commandType);

        /// <summary>
        /// Opens a connection, runs the command with the parameters and copies output values back
        /// into the parameters.
        /// </summary>
        private T Run<T>(string commandText, DBParameterCollection parameters, CommandType commandType, Func<SqlCommand, T> execute)
        {
            using SqlConnection connection = new SqlConnection(connectionString);
            using SqlCommand command = new SqlCommand(commandText, connection) { CommandType = commandType };
            var sent = new List<(DBParameter, SqlParameter)>();
            foreach (DBParameter parameter in parameters ?? new DBParameterCollection())
            {
                // A Guid given as text (the entities carry some codes as strings) is sent as the Guid it spells.
                object value = parameter.Type == DbType.Guid && parameter.Value is string text ? Guid.Parse(text) : parameter.Value;
                SqlParameter sqlParameter = new SqlParameter(parameter.Name, value ?? DBNull.Value) { DbType = parameter.Type, Direction = parameter.ParamDirection };
                if (parameter.ParamDirection != ParameterDirection.Input && parameter.Type == DbType.String)
                    sqlParameter.Size = -1;
                command.Parameters.Add(sqlParameter);
                sent.Add((parameter, sqlParameter));
            }
            connection.Open();
            T result = execute(command);
            foreach (var (parameter, sqlParameter) in sent.Where(p => p.Item1.ParamDirection != ParameterDirection.Input))
                parameter.Value = sqlParameter.Value;
            return result;
        }
    }
}
