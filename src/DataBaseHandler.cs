using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace ClassLibrary1
{
    /// <summary>
    /// Runs one command at a time on its own connection, inside a transaction, against the
    /// connection named in the host's config file. Errors come back as DataException.
    /// </summary>
    public class DataBaseHandler
    {
        private string _connectionString;

        /// <summary>
        /// The named entry's connection string as it is (the linkage database).
        /// </summary>
        public DataBaseHandler(string connectionName)
        {
            _connectionString = FindConnectionString(connectionName);
        }

        /// <summary>
        /// databaseName holds the caller's '#'-separated key=value parts naming the server and
        /// database (host=127.0.0.1#database=ror_demo); the named entry supplies the rest.
        /// </summary>
        public DataBaseHandler(string databaseName, string connectionName)
            : this(databaseName, connectionName, false)
        {
        }

        /// <summary>
        /// As above, but a taluka whose second phase is done is served by the entry named
        /// connectionName + " Phase2". The entry's parts win over the caller's.
        /// </summary>
        public DataBaseHandler(string databaseName, string connectionName, bool isPhase2Done)
        {
            _connectionString = databaseName.Replace('#', ';') + ";" + FindConnectionString(isPhase2Done ? connectionName + " Phase2" : connectionName);
        }

        /// <summary>
        /// The connection string each call opens.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
        }

        private static string FindConnectionString(string connectionName)
        {
            foreach (ConnectionStringSettings cs in ConfigurationManager.ConnectionStrings)
            {
                if (string.Equals(cs.Name, connectionName, StringComparison.OrdinalIgnoreCase))
                    return cs.ConnectionString;
            }
            throw new ConfigurationErrorsException("No connection string named '" + connectionName + "'.");
        }

        public NpgsqlCommand SetCommandText(string cmdText, CommandType cmdType)
        {
            NpgsqlCommand command = new NpgsqlCommand();
            command.CommandText = cmdText;
            command.CommandType = cmdType;
            return command;
        }

        public NpgsqlCommand SelectCommandText(string TableName, string ColValue, string Condition, string Orderby)
        {
            NpgsqlCommand command = SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            SetInParameter(command, "@para_table_name", DbType.String, TableName);
            SetInParameter(command, "@para_column_name", DbType.String, ColValue);
            SetInParameter(command, "@para_condition_value", DbType.String, Condition);
            SetInParameter(command, "@para_order", DbType.String, Orderby);
            return command;
        }

        public void SetInParameter(DbCommand Cmd, string Name, DbType type, object value)
        {
            NpgsqlParameter param = new NpgsqlParameter();
            param.ParameterName = Name;
            param.Direction = ParameterDirection.Input;
            param.DbType = type;
            param.Value = value;
            Cmd.Parameters.Add(param);
        }

        public void SetOutParameter(DbCommand Cmd, string Name, DbType type, int size)
        {
            NpgsqlParameter param = new NpgsqlParameter();
            param.ParameterName = Name;
            param.Direction = ParameterDirection.Output;
            param.DbType = type;
            param.Size = size;
            Cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Runs the command on the connection and transaction it already carries. Each result
        /// set becomes a table; a result of refcursors (as sp_select returns) becomes one table
        /// per cursor, holding the cursor's rows.
        /// </summary>
        public static DataSet FillDatasetOnConnection(DbCommand command)
        {
            DataSet ds = new DataSet();
            List<string> cursors = new List<string>();
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (!reader.IsClosed)
                {
                    if (reader.FieldCount > 0 && reader.GetDataTypeName(0) == "refcursor")
                    {
                        while (reader.Read())
                            cursors.Add(reader.GetString(0));
                        if (!reader.NextResult())
                            break;
                    }
                    else
                    {
                        // Load moves the reader on to its next result, and closes it after the last.
                        DataTable table = new DataTable();
                        table.Load(reader);
                        ds.Tables.Add(table);
                    }
                }
            }
            foreach (string cursor in cursors)
            {
                DbCommand fetch = command.Connection.CreateCommand();
                fetch.Transaction = command.Transaction;
                fetch.CommandText = "FETCH ALL IN \"" + cursor.Replace("\"", "\"\"") + "\"";
                using (DbDataReader reader = fetch.ExecuteReader())
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    ds.Tables.Add(table);
                }
            }
            return ds;
        }

        /// <summary>
        /// The first value of the first row that FillDatasetOnConnection reads, or null when
        /// there is none.
        /// </summary>
        public static object ExecuteScalarOnConnection(DbCommand command)
        {
            return FirstValue(FillDatasetOnConnection(command));
        }

        /// <summary>
        /// Runs the command on the connection and transaction it already carries. Returns the
        /// @para_id output value when the command has one (the stored functions put the number
        /// of rows they changed there), else the driver's count of changed rows.
        /// </summary>
        public static int ExecuteNonQueryOnConnection(DbCommand command)
        {
            int count = command.ExecuteNonQuery();
            return command.Parameters.Contains("@para_id") ? Convert.ToInt32(command.Parameters["@para_id"].Value) : count;
        }

        private static object FirstValue(DataSet ds)
        {
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0];
            return null;
        }

        public DataSet FillDataset(DbCommand Command)
        {
            return Run(Command, FillDatasetOnConnection);
        }

        public DataTable FillDataTable(DbCommand Command)
        {
            return FillDataset(Command).Tables[0];
        }

        public int ExecuteScalar(DbCommand Command)
        {
            return Convert.ToInt32(FirstValue(FillDataset(Command)));
        }

        public string ExecuteScalarstring(DbCommand Command)
        {
            return Convert.ToString(FirstValue(FillDataset(Command)));
        }

        public int ExecuteNonQuery(DbCommand Command)
        {
            return Run(Command, ExecuteNonQueryOnConnection);
        }

        /// <summary>
        /// Gives the command its own connection and a transaction around the work.
        /// </summary>
        private T Run<T>(DbCommand Command, Func<NpgsqlCommand, T> work)
        {
            NpgsqlConnection connection = null;
            NpgsqlTransaction trans = null;
            NpgsqlCommand command = (NpgsqlCommand)Command;
            T returnValue = default(T);
            try
            {
                connection = new NpgsqlConnection(_connectionString);
                command.Connection = connection;
                connection.Open();
                trans = connection.BeginTransaction();
                command.Transaction = trans;
                returnValue = work(command);
                trans.Commit();
            }

            catch (Exception oException)
            {
                if (trans != null) trans.Rollback();

                throw new DataException(oException.Message, oException.InnerException);
            }
            finally
            {
                if (connection != null && connection.State == System.Data.ConnectionState.Open)
                    connection.Close();
                if (command != null)
                    command.Dispose();
                if (trans != null)
                    trans.Dispose();
            }
            return returnValue;
        }
    }
}
