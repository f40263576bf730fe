/*
 * Wraps a set of generic stored procedures (sp_select, sp_insert, sp_update, sp_delete) that take
 * a table name, a column text, a condition text and an order text as string parameters, and adds a
 * few page-level helpers. The procedure schema is either fixed as rcis_uni on the "Linkage
 * Connection String1" connection or taken from the text before the first '.' of the table name on
 * a per-database connection. Most methods build a new DataBaseHandler per call. The overloads
 * taking a ref DbCommand instead fill the caller's command, run it through DataBaseHandler's
 * static OnConnection methods, then clear its parameters so the same command can be reused for the
 * next call. Other helpers bind query results to DropDownList and GridView controls, reorder
 * dates, classify a survey by tenure code and total areas in memory.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Npgsql;
using RoR_VercodeDuplicate;
using System.Web.UI.WebControls;

namespace ClassLibrary1
{
    public class RoRcommonfun
    {
        /// <summary>
        /// Connection string that this class's own ExecuteScalarstring and ExecuteNonQuery use to
        /// open a new NpgsqlConnection on every call; the DataBaseHandler-based methods do not read
        /// it.
        /// </summary>
        private string _connectionString;



        /// <summary>
        /// Swaps the first two parts of a day-first date, e.g. "25/12/2020" or "25-12-2020" gives
        /// "12/25/2020"; the result always uses '/'. The '-' split runs second, so it replaces the
        /// '/' split when both separators occur. Input with fewer than three parts throws
        /// IndexOutOfRangeException. Input with neither separator leaves all three parts null and
        /// returns "//". A null argument throws NullReferenceException.
        /// </summary>
        public string ConvertToMDY(string dateDMY)
        {
            // The three-slot array is only kept when no separator matches, so its null elements
            // become empty text in the concatenation.
            string[] arrdate = new string[3];
            string chngdate;
            if (dateDMY.Contains("/"))
            {
                arrdate = dateDMY.Split('/');
            }
            if (dateDMY.Contains("-"))
            {
                arrdate = dateDMY.Split('-');
            }
            chngdate = arrdate[1] + '/' + arrdate[0] + '/' + arrdate[2];
            return chngdate;
        }




        /// <summary>
        /// Only the "UTF" type is recognised; any other type, including a differently cased "utf",
        /// returns false whatever the input. A null input with type "UTF" throws
        /// NullReferenceException from Contains.
        /// </summary>
        public bool IsValidInput(string type, string input)
        {
            switch (type)
            {
                case "UTF":
                    // Rejects text containing any of the five characters < > ' & " and accepts
                    // everything else, including an empty string.
                    if (input.Contains("<") || input.Contains(">") || input.Contains("'") || input.Contains("&") || input.Contains("\""))
                        return false;
                    else return true;

                default:
                    return false;
            }
        }
        /// <summary>
        /// Runs rcis_uni.sp_select on the "Linkage Connection String1" connection and returns the
        /// handler's string result.
        /// </summary>
        public string funReturnSingleValueLink(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            string val = dbhandler.ExecuteScalarstring(dbCommand);
            return val;
        }
        /// <summary>
        /// Runs sp_select on the caller's command, so the caller decides the connection and any
        /// transaction through DataBaseHandler.ExecuteScalarOnConnection.
        /// </summary>
        public string funReturnSingleValue(string databaseName, string TableName, string ColValue, string Condition, string Orderby, ref DbCommand dbCommand)
        {
            dbCommand.CommandType = CommandType.StoredProcedure;
            // The schema is the text before the first '.', e.g. "abc.form7" gives "abc.sp_select";
            // a name with no '.' is used whole, so "form7" gives "form7.sp_select".
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_select";
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            // Convert.ToString turns a null or DBNull scalar into an empty string, so an empty
            // result and no matching row look the same to the caller.
            string values = Convert.ToString(DataBaseHandler.ExecuteScalarOnConnection(dbCommand));
            // Clearing lets the same command take a fresh parameter set on the next call. If the
            // execute throws, this line is skipped and the old parameters stay on the command.
            dbCommand.Parameters.Clear();
            return values;
        }


        /// <summary>
        /// Same query as the ref overload, but on a new handler built from the database name and
        /// "database Connection String", with the procedure schema taken from the table name.
        /// </summary>
        public string funReturnSingleValue(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            string val = dbhandler.ExecuteScalarstring(dbCommand);
            return val;
        }


        /// <summary>
        /// Runs one scalar command on its own connection and transaction, then commits. The cast to
        /// NpgsqlCommand happens before the try, so a command of another provider throws
        /// InvalidCastException unwrapped. A null or DBNull scalar is returned as an empty string.
        /// </summary>
        public string ExecuteScalarstring(DbCommand Command)
        {

            NpgsqlConnection connection = null;
            NpgsqlTransaction trans = null;
            NpgsqlCommand command = (NpgsqlCommand)Command;
            String returnValue = null;
            try
            {
                // A new connection per call means nothing is shared between calls; the command is
                // attached to it only here.
                connection = new NpgsqlConnection(_connectionString);
                command.Connection = connection;
                connection.Open();
                trans = connection.BeginTransaction();
                command.Transaction = trans;
                returnValue = Convert.ToString(command.ExecuteScalar());
                trans.Commit();
            }

            catch (Exception oException)
            {
                // Rolls back only when the transaction was begun. A failure in Open leaves trans
                // null, so nothing is rolled back.
                if (trans != null) trans.Rollback();

                // The DataException carries the original message and the original's inner
                // exception, not the original exception itself.
                throw new DataException(oException.Message, oException.InnerException);
            }
            finally
            {
                if (connection != null && connection.State == System.Data.ConnectionState.Open)
                    connection.Close();
                // The command passed in is disposed here, so a caller cannot run it again after
                // this method returns.
                if (command != null)
                    command.Dispose();
                if (trans != null)
                    trans.Dispose();
            }
            return returnValue;
        }


        /// <summary>
        /// Creates a provider command with text and type but no connection; the execute methods
        /// attach the connection later.
        /// </summary>
        public NpgsqlCommand SetCommandText(string cmdText, CommandType cmdType)
        {
            NpgsqlCommand command = new NpgsqlCommand();

            command.CommandText = cmdText;
            command.CommandType = cmdType;
            return command;
        }
        /// <summary>
        /// Integer form of the per-database sp_select lookup, used with "count(*)" by
        /// funCheckMutationOnSurvey.
        /// </summary>
        public int funReturnSingleValueInt(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            int val = dbhandler.ExecuteScalar(dbCommand);
            return val;
        }
        /// <summary>
        /// Integer lookup on the linkage connection, always through rcis_uni.sp_select whatever
        /// schema the table name has.
        /// </summary>
        public int funReturnSingleValueInt(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            int val = dbhandler.ExecuteScalar(dbCommand);
            return val;
        }
        /// <summary>
        /// String lookup on the linkage connection through rcis_uni.sp_select; the same query as
        /// funReturnSingleValueLink.
        /// </summary>
        public string funReturnSingleValue(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            string val = dbhandler.ExecuteScalarstring(dbCommand);
            return val;
        }
        /// <summary>
        /// Binds a per-database sp_select result to the list with no placeholder item, so index 0
        /// selects the first returned row. The first result column becomes the item value and the
        /// second the item text. Fewer than two columns, or no table in the DataSet, throws.
        /// </summary>
        public void funSetDropDownListNew(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dsDropDown = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dsDropDown.Tables[0].DefaultView;
            ddl.DataValueField = dsDropDown.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dsDropDown.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.SelectedIndex = 0;
        }
        /// <summary>
        /// Linkage-connection list binding that inserts the "--निवडा--" placeholder at index 0
        /// after DataBind and selects it.
        /// </summary>
        public void funSetDropDownList1(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dsDropDown = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dsDropDown.Tables[0].DefaultView;
            ddl.DataValueField = dsDropDown.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dsDropDown.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            // The insert must follow DataBind, because binding replaces the items and would drop a
            // placeholder added earlier.
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;

        }

        /// <summary>
        /// Like funSetDropDownList1, but without setting SelectedIndex, so the selection stays
        /// whatever the control already had after binding.
        /// </summary>
        public void funSetDropDownList_new(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dsDropDown = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dsDropDown.Tables[0].DefaultView;
            ddl.DataValueField = dsDropDown.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dsDropDown.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");

        }

        /// <summary>
        /// Per-database list binding with the placeholder selected; it also returns the fetched
        /// DataSet so the caller can read columns beyond value and text without a second query.
        /// </summary>
        public DataSet funSetDropDownList(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby, string str)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dsDropDown = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dsDropDown.Tables[0].DefaultView;
            ddl.DataValueField = dsDropDown.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dsDropDown.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;
            return dsDropDown;
        }



        /// <summary>
        /// Per-database list binding with the "--निवडा--" placeholder inserted and selected.
        /// </summary>
        public void funSetDropDownList(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dsDropDown = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dsDropDown.Tables[0].DefaultView;
            ddl.DataValueField = dsDropDown.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dsDropDown.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;

        }
        /// <summary>
        /// Per-database list binding with the placeholder added but no SelectedIndex set.
        /// </summary>
        public void funSetDropDownList_new_template(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dsDropDown = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dsDropDown.Tables[0].DefaultView;
            ddl.DataValueField = dsDropDown.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dsDropDown.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");


        }
        /// <summary>
        /// Returns the raw per-database sp_select DataSet; funReturnDataReader and
        /// funReturnDataReader1 wrap this overload.
        /// </summary>
        public DataSet funReturnDataSet(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);

            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbhandler.FillDataset(dbCommand);
            return ds;
        }
        /// <summary>
        /// Uses the linkage connection but takes the procedure schema from the table name, unlike
        /// funReturnds, which always calls rcis_uni.sp_select.
        /// </summary>
        public DataSet funReturnDataSet(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);

            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbhandler.FillDataset(dbCommand);
            return ds;
        }
        /// <summary>
        /// Linkage-connection DataSet query with the procedure fixed to rcis_uni.sp_select.
        /// </summary>
        public DataSet funReturnds(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);

            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbhandler.FillDataset(dbCommand);
            return ds;
        }
        /// <summary>
        /// Runs the given text as a plain SQL command with no parameters on the named database and
        /// returns its DataSet.
        /// </summary>
        public DataSet funReturnDataSet(string databaseName, string querystr)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
            return dbhandler.FillDataset(dbCommand);
        }
        /// <summary>
        /// Binds the grid only when the DataSet is non-null, has a table and that table has at
        /// least one row. Otherwise the grid keeps its earlier data. The DataSet is returned in
        /// every case, so callers can check the row count themselves.
        /// </summary>
        public DataSet funSetGridList(string databaseName, ref GridView gdv, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet DSGrid = dbhandler.FillDataset(dbCommand);
            if (DSGrid != null)
            {
                if (DSGrid.Tables.Count > 0)
                {
                    if (DSGrid.Tables[0].Rows.Count > 0)
                    {
                        gdv.DataSource = DSGrid.Tables[0].DefaultView;
                        gdv.DataBind();
                        
                    }
                }
            }
            return DSGrid;
        }
        public DataSet get712DS(string databaseName, string schemaName, string sessionid, string surveyno)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(schemaName + ".spget712ds1", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@sessionid", DbType.String, sessionid);
            dbhandler.SetInParameter(dbCommand, "@serveno", DbType.String, surveyno);
            DataSet ds = dbhandler.FillDataset(dbCommand);
            return ds;
        }
        /// <summary>
        /// Adds an input NpgsqlParameter to the command; the ref-command overloads use this helper
        /// instead of DataBaseHandler's.
        /// </summary>
        public void SetInParameter(DbCommand Cmd, string Name, DbType type, object value)
        {
            NpgsqlParameter param = new NpgsqlParameter();
            param.ParameterName = Name;
            param.Direction = ParameterDirection.Input;
            param.DbType = type;
            param.Value = value;
            Cmd.Parameters.Add(param);
        }
        /// <summary>
        /// Adds an output NpgsqlParameter of the given size. The callers here pass 0 and never read
        /// its value back; they use the row count returned by the execute.
        /// </summary>
        public void SetOutParameter(DbCommand Cmd, string Name, DbType type, int size)
        {

            NpgsqlParameter param = new NpgsqlParameter();
            param.ParameterName = Name;
            param.Direction = ParameterDirection.Output;
            param.DbType = type;
            param.Size = size;
            Cmd.Parameters.Add(param);

        }
        public int funInsertMaster(string databaseName, string schema, string tableName, string ColName, string ColValue)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(schema + ".sp_insert", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, schema + '.' + tableName);
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, ColName);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Builds a reader over the table already loaded into memory by funReturnDataSet, so no
        /// database connection stays open while the caller reads. A DataSet with no table throws on
        /// Tables[0].
        /// </summary>
        public DbDataReader funReturnDataReader(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataSet dsDownload = funReturnDataSet(databaseName, TableName, ColValue, Condition, Orderby);
            return dsDownload.Tables[0].CreateDataReader();
        }
        /// <summary>
        /// Same behaviour as funReturnDataReader: a reader over the first table of the per-database
        /// sp_select result.
        /// </summary>
        public DbDataReader funReturnDataReader1(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataSet dsDownload = funReturnDataSet(databaseName, TableName, ColValue, Condition, Orderby);
            return dsDownload.Tables[0].CreateDataReader();
        }

        /// <summary>
        /// Changes a password through sp_update, matching both the user name and the old password.
        /// Single quotes in each value are doubled, e.g. "a'b" becomes 'a''b'. A null value becomes
        /// an empty literal, since EscapeLiteral returns null and concatenation treats it as empty.
        /// The label shows success only when the returned count is above zero.
        /// </summary>
        public void funUpdatePassword(string databaseName, string tableName, string oldPass, string newPass, string userId, ref Label lblerror)
        {
            string pass = "password='" + EscapeLiteral(newPass) + "'";
            string condition = "username='" + EscapeLiteral(userId) + "' and password='" + EscapeLiteral(oldPass) + "'";
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(tableName.Split('.')[0] + ".sp_update", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, tableName);
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, pass);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, condition);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int val = dbhandler.ExecuteNonQuery(dbCommand);
            if (val > 0)
                lblerror.Text = "Paswword Updated";
            else
                lblerror.Text = "Password Not Changed";
        }
        /// <summary>
        /// Update on the linkage connection through rcis_uni.sp_update. The output parameter comes
        /// from this class's own SetOutParameter, not the handler's, and the returned count is
        /// discarded.
        /// </summary>
        public void funUpdateValue(string TableName, string SetCol, string Condition)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_update", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            dbhandler.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Per-database update through the table schema's sp_update; returns the handler's
        /// non-query count.
        /// </summary>
        public int funUpdateValue1(string databaseName, string TableName, string SetCol, string Condition)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_update", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Update on the caller's command and connection. Parameters are cleared after a successful
        /// run so the command can be reused; a failing run leaves them in place.
        /// </summary>
        public int funUpdateValue(string databaseName, string TableName, string SetCol, string Condition, ref DbCommand dbCommand)
        {

            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_update";
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int val = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return val;
        }
        public int funInserSingleRecord(string TableName, string ColName, string ColValue)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");

            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_insert", CommandType.StoredProcedure);

            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            dbhandler.SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Copies every dsc_tokenmaster row for the given sevarth id into dsc_tokenmaster_history
        /// and returns the handler's count. Because the insert has no column list and uses select
        /// *, both tables need the same columns in the same order.
        /// </summary>
        public int funInserSingleRecordInHistory_DSCTOCKENMASTER(string Sevarthid)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            // The id goes in as the @sevarth parameter rather than being written into the SQL
            // text.
            string query = "INSERT INTO rcis_uni.dsc_tokenmaster_history select * from rcis_uni.dsc_tokenmaster where sevarth_id=@sevarth";
            DbCommand dbCommand = dbhandler.SetCommandText(query, CommandType.Text);
            dbhandler.SetInParameter(dbCommand, "@sevarth", DbType.String, Sevarthid);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Copies every mac_master row for the given sevarth id into mac_master_history. Like the
        /// token copy, the history table must match the master's column order.
        /// </summary>
        public int funInserSingleRecordInHistory_MACMASTER(string Sevarthid)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            string query = "INSERT INTO rcis_uni.mac_master_history select * from rcis_uni.mac_master where sevarth_id=@sevarth";
            DbCommand dbCommand = dbhandler.SetCommandText(query, CommandType.Text);
            dbhandler.SetInParameter(dbCommand, "@sevarth", DbType.String, Sevarthid);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }


        public int funInserSingleValue(string databaseName, string TableName, string ColName, string ColValue, ref DbCommand dbCommand)
        {
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            // Both branches send an empty string for an empty ColName. A null ColName is not equal
            // to "", so it is sent as null.
            if (ColName != "")
                SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            else
                SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
            SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int val = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return val;
        }

        public int funInserSingleRecord(string databaseName, string TableName, string ColName, string ColValue, ref DbCommand dbCommand)
        {
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert";
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_set_column", DbType.String, ColName);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int val = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// Per-database insert with the same parameter names as the ref overload, run on a new
        /// handler.
        /// </summary>
        public int funInserSingleRecord(string databaseName, string TableName, string ColName, string ColValue)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_insert", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, ColName);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs one non-query on its own connection and transaction and returns the provider's
        /// affected-row count; -1 would only be returned if no exception escaped and the count was
        /// never set. Failures are rolled back and rethrown as DataException, and the command is
        /// disposed in the finally block.
        /// </summary>
        public int ExecuteNonQuery(DbCommand Command)
        {

            NpgsqlConnection connection = null;
            NpgsqlTransaction trans = null;
            NpgsqlCommand command = (NpgsqlCommand)Command;
            int returnValue = -1;
            try
            {
                connection = new NpgsqlConnection(_connectionString);
                command.Connection = connection;
                connection.Open();
                trans = connection.BeginTransaction();
                command.Transaction = trans;
                returnValue = command.ExecuteNonQuery();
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
        /// <summary>
        /// Logs an error row into rcis_uni.error_details through schema.sp_insert, with a fixed
        /// column list and each value single-quoted and escaped. For example, details "it's" are
        /// sent as 'it''s'. Returns the handler's non-query count.
        /// </summary>
        public int funInsertError(string databaseName, string schema, string login_id, string form_name, string timestamp, string error_code, string error_dtls)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            string Colname = "login_id,form_name,date_time,error_code,error_dtls";
            string Colvalue = "'" + EscapeLiteral(login_id) + "','" + EscapeLiteral(form_name) + "','" + EscapeLiteral(timestamp) + "','" + EscapeLiteral(error_code) + "','" + EscapeLiteral(error_dtls) + "'";
            DbCommand dbCommand = dbhandler.SetCommandText(schema + ".sp_insert", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, "rcis_uni.error_details");
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, Colname);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Colvalue);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Logs the error the same way as funInsertError, then looks up error_mar for the same
        /// error code. The lookup runs only after the insert completes; an insert failure throws
        /// before it.
        /// </summary>
        public string funInsertErrorstr(string databaseName, string schema, string login_id, string form_name, string timestamp, string error_code, string error_dtls)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            string Colname = "login_id,form_name,date_time,error_code,error_dtls";
            string Colvalue = "'" + EscapeLiteral(login_id) + "','" + EscapeLiteral(form_name) + "','" + EscapeLiteral(timestamp) + "','" + EscapeLiteral(error_code) + "','" + EscapeLiteral(error_dtls) + "'";
            DbCommand dbCommand = dbhandler.SetCommandText(schema + ".sp_insert", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, "rcis_uni.error_details");
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, Colname);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Colvalue);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            dbhandler.ExecuteNonQuery(dbCommand);
            // A fresh command is built on the same handler; the insert command's parameters are
            // not carried over.
            dbCommand = dbhandler.SetCommandText("select error_mar from rcis_uni.error_master where error_code=@error_code", CommandType.Text);
            dbhandler.SetInParameter(dbCommand, "@error_code", DbType.String, error_code);
            string ErrorStr = dbhandler.ExecuteScalarstring(dbCommand);
            return ErrorStr;
        }

        /// <summary>
        /// Delete on the caller's command through the table schema's sp_delete. Parameters are
        /// cleared after a successful run.
        /// </summary>
        public int funDeleteRecord(string databaseName, string TableName, string Condition, ref DbCommand dbCommand)
        {
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_delete";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int val = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return val;
        }
        /// <summary>
        /// Per-database delete on a new handler; the condition text is passed as written.
        /// </summary>
        public int funDeleteRecord(string databaseName, string TableName, string Condition)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_delete", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Delete on the linkage connection, with the procedure schema taken from the table name
        /// rather than fixed as rcis_uni.
        /// </summary>
        public int funDeleteRecord(string TableName, string Condition)
        {
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_delete", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbhandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// For each row of dt, finds the dt_f7k rows with the same pin through pin8 and khata_no,
        /// and sums those not marked "Y". The sums go into the sum_* columns of that dt row. A row
        /// with no match keeps its earlier sum values. DBNull in a summed column makes
        /// Convert.ToDecimal throw InvalidCastException.
        /// </summary>
        public DataTable funUpdateArea8aDS(string TableName, DataTable dt, DataTable dt_f7k, string ccode, ref DbCommand dbCommand)
        {
            #region Find Area

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The totals restart at zero for each dt row, so sums never carry over between
                    // rows.
                    decimal tot_area = 0;
                    decimal area = 0;
                    decimal assessment = 0;
                    decimal anne = 0;
                    decimal pai = 0;
                    DataRow[] rows = dt_f7k.Select("pin='" + Convert.ToString(dt.Rows[i]["pin"]) + "' and pin1='" + Convert.ToString(dt.Rows[i]["pin1"]) + "' and pin2='" + Convert.ToString(dt.Rows[i]["pin2"]) + "' and pin3='" + Convert.ToString(dt.Rows[i]["pin3"]) + "' and pin4='" + Convert.ToString(dt.Rows[i]["pin4"]) + "' and pin5='" + Convert.ToString(dt.Rows[i]["pin5"]) + "' and pin6='" + Convert.ToString(dt.Rows[i]["pin6"]) + "' and pin7='" + Convert.ToString(dt.Rows[i]["pin7"]) + "' and pin8='" + Convert.ToString(dt.Rows[i]["pin8"]) + "' and khata_no='" + Convert.ToString(dt.Rows[i]["khata_no"]) + "'");
                    for (int j = 0; j < rows.Length; j++)
                    {
                        DataRow row = rows[j];
                        if (Convert.ToString(row["marked"]) != "Y")
                        {
                            // sum_total_area includes potkharaba while sum_area does not. For
                            // example, unmarked rows with total_area_h 1.20 and potkharaba 0.05,
                            // plus 0.80 and 0.00, give 2.05 and 2.00.
                            tot_area = tot_area + Convert.ToDecimal(row["total_area_h"]) + Convert.ToDecimal(row["potkharaba"]);
                            area = area + Convert.ToDecimal(row["total_area_h"]);
                            assessment = assessment + Convert.ToDecimal(row["assessment"]);
                            anne = anne + Convert.ToDecimal(row["anne"]);
                            pai = pai + Convert.ToDecimal(row["pai"]);
                        }
                        // Written after every matched row, marked or not, so a dt row whose
                        // matches are all marked "Y" still gets zeros.
                        dt.Rows[i]["sum_total_area"] = tot_area;
                        dt.Rows[i]["sum_area"] = area;
                        dt.Rows[i]["sum_assessment"] = assessment;
                        dt.Rows[i]["sum_anne"] = anne;
                        dt.Rows[i]["sum_pai"] = pai;
                        // AcceptChanges marks the rows Unchanged, so these sums do not appear as
                        // pending modifications to anything reading row state later.
                        dt.AcceptChanges();
                    }
                }
            }
            #endregion
            return dt;
        }


        /// <summary>
        /// Classifies a survey by checking form7 tenure codes in a fixed order: 3 or 4 gives
        /// "GovernmentLand", then 2 gives "Bogvatdar2Land", then 1 gives "Bogvatdar1Land",
        /// otherwise "0". The first match wins, so a survey with both tenure 4 and tenure 1 rows is
        /// "GovernmentLand". It takes one to three count queries.
        /// </summary>
        public string funCheckMutationOnSurvey(string DBName, string schema, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string ccode)
        {
            // Every value is escaped once here before it goes into the three condition strings
            // below.
            ccode = EscapeLiteral(ccode);
            pin = EscapeLiteral(pin);
            pin1 = EscapeLiteral(pin1);
            pin2 = EscapeLiteral(pin2);
            pin3 = EscapeLiteral(pin3);
            pin4 = EscapeLiteral(pin4);
            pin5 = EscapeLiteral(pin5);
            pin6 = EscapeLiteral(pin6);
            pin7 = EscapeLiteral(pin7);
            pin8 = EscapeLiteral(pin8);
            int count = this.funReturnSingleValueInt(DBName, schema + ".form7", "count(*)", "ccode='" + ccode + "' and pin='" + pin + "' and pin1='" + pin1 + "'  and pin2='" + pin2 + "' and pin3='" + pin3 + "' and pin4='" + pin4 + "' and pin5='" + pin5 + "' and pin6='" + pin6 + "' and pin7='" + pin7 + "' and pin8='" + pin8 + "' and (tenure_code=4 or tenure_code=3)", "");

            if (count > 0)
            {
                return "GovernmentLand";
            }
            else
            {
                int count1 = this.funReturnSingleValueInt(DBName, schema + ".form7", "count(*)", "ccode='" + ccode + "' and pin='" + pin + "' and pin1='" + pin1 + "'  and pin2='" + pin2 + "' and pin3='" + pin3 + "' and pin4='" + pin4 + "' and pin5='" + pin5 + "' and pin6='" + pin6 + "' and pin7='" + pin7 + "' and pin8='" + pin8 + "' and tenure_code=2", "");

                if (count1 > 0)
                {
                    return "Bogvatdar2Land";
                }
                else
                {
                    int count2 = this.funReturnSingleValueInt(DBName, schema + ".form7", "count(*)", "ccode='" + ccode + "' and pin='" + pin + "' and pin1='" + pin1 + "'  and pin2='" + pin2 + "' and pin3='" + pin3 + "' and pin4='" + pin4 + "' and pin5='" + pin5 + "' and pin6='" + pin6 + "' and pin7='" + pin7 + "' and pin8='" + pin8 + "' and tenure_code=1", "");
                    if (count2 > 0)
                    {
                        return "Bogvatdar1Land";
                    }
                    else
                        return "0";
                }
            }
        }
        /// <summary>
        /// Reads the village's imaginary_mut_no_check value and converts it to bool. False gives
        /// 5000000 and true gives 100000. Convert.ToBoolean accepts "True" or "False" in any case;
        /// empty or other text throws FormatException.
        /// </summary>
        public int funreturnImgMutNo(string DataBaseName, string SchemaName, string vccode)
        {
            bool Is_Quest_Entry_Done = true;
            int ImgMutNo = 100000;
            Is_Quest_Entry_Done = Convert.ToBoolean(funReturnSingleValue(DataBaseName, SchemaName + ".m_village_census_check", "imaginary_mut_no_check", "ccode  ='" + EscapeLiteral(vccode) + "'", "imaginary_mut_no_check"));
            if (!Is_Quest_Entry_Done)
            {
                ImgMutNo = 5000000;
            }
            else
            {
                ImgMutNo = 100000;
            }

            return ImgMutNo;
        }
        /// <summary>
        /// Same mapping as the other overload, but the flag is read through
        /// RoRcommonfunedit.funReturnSingleValue on the caller's command.
        /// </summary>
        public int funreturnImgMutNo(string DataBaseName, string SchemaName, string vccode, ref DbCommand dbcommand)
        {
            RoRcommonfunedit objclscommonfunedit = new RoRcommonfunedit();
            bool Is_Quest_Entry_Done = true;
            int ImgMutNo = 100000;
            Is_Quest_Entry_Done = Convert.ToBoolean(objclscommonfunedit.funReturnSingleValue(SchemaName + ".m_village_census_check", "imaginary_mut_no_check", "ccode  ='" + EscapeLiteral(vccode) + "'", "imaginary_mut_no_check", ref dbcommand));
            if (!Is_Quest_Entry_Done)
            {
                ImgMutNo = 5000000;
            }
            else
            {
                ImgMutNo = 100000;
            }

            return ImgMutNo;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. "O'Neil"
        /// becomes "O''Neil"; null is returned unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
