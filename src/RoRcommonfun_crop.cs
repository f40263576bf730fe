/*
 * Wraps a set of generic PostgreSQL procedures named sp_select, sp_insert, sp_update and
 * sp_delete. Table names, column lists, WHERE text and ORDER BY text go to them as string
 * parameters, and results come back as scalars, DataSets, readers, or bound WebForms lists and
 * grids. Most operations come in up to three forms: one builds a DataBaseHandler for a named
 * database with the instance's phase-2 flag; one uses the fixed linkage connection; one fills a
 * command the caller passes by ref, runs it through DataBaseHandler's static OnConnection methods
 * and clears its parameters for reuse. The four-argument constructor sets that phase-2 flag and
 * the connection string that this class's own ExecuteScalarstring and ExecuteNonQuery open.
 * Smaller helpers reshape date text, screen input, total area figures across DataTables and
 * classify survey rows by tenure code.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using Npgsql;

namespace ClassLibrary1
{
    public class RoRcommonfun_crop
    {
        /// <summary>
        /// Connection string read only by ExecuteScalarstring and ExecuteNonQuery of this class.
        /// The four-argument constructor sets it and the parameterless one leaves it null, so those
        /// two methods need an instance built with a database name.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Phase-2 flag passed to every DataBaseHandler built from a database name; it stays false
        /// on instances made by the parameterless constructor.
        /// </summary>
        private bool isPhase2Done = false;

        private string Linkage = "";

        /// <summary>
        /// Name handed to the one-argument DataBaseHandler constructor by every method that works
        /// on the linkage connection rather than on a named database.
        /// </summary>
        private string Linkage_Connection_String = "Linkage Connection String1";


        /// <summary>
        /// Looks up whether the given district and taluka have finished the second phase, reports
        /// it through the out parameter, and keeps it for all later database-name calls.
        /// </summary>
        public RoRcommonfun_crop(String DataBaseName, String district_code, String taluka_code, out bool _isphase2done)
        {
            // The status query runs through funReturnSingleValue while isPhase2Done still holds
            // its default false, so this check is always made through a non-phase-2 handler. The
            // query counts status rows for this district and taluka whose seven delete flags are
            // all true, and the CASE turns that count into boolean text for Convert.ToBoolean.
            // Both codes are quote-escaped before they are spliced into the condition.
            isPhase2Done = Convert.ToBoolean(funReturnSingleValue(DataBaseName, "rcis_uni.tbldrama_secondphase_status", "case when count(*)>0 then true else false end", "district_code  ='" + EscapeSqlValue(district_code) + @"' and taluka_code ='" + EscapeSqlValue(taluka_code) + "'"
                + " and    mutaudit_delete_status=true and   mut_delete_status=true and  crop_audit_delete_status=true and   crop_delete_status=true and   signing_delete_status=true and  history_delete_status=true and   auditsch_delete_status=true ",""));

            _isphase2done = isPhase2Done;
            // The connection string is resolved only after the flag is known, because the flag is
            // one of the DataBaseHandler inputs; moving this above the check would always pass
            // false here.
            _connectionString = new DataBaseHandler(DataBaseName, "database Connection String", isPhase2Done).ConnectionString;
        }

        /// <summary>
        /// Leaves _connectionString null and isPhase2Done false. This suits the linkage and ref
        /// DbCommand methods, which never read _connectionString, but not this class's
        /// ExecuteScalarstring or ExecuteNonQuery.
        /// </summary>
        public RoRcommonfun_crop()
        {
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: O'Neil becomes
        /// O''Neil. Null is returned as null, which string concatenation renders as nothing, giving
        /// the empty literal ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region methods for returns

        /// <summary>
        /// Runs rcis_uni.sp_select on the linkage connection with table, column expression, WHERE
        /// text and ORDER BY text as four string parameters, and returns the scalar as text.
        /// Condition and Orderby are SQL fragments, so literals inside them must already be
        /// escaped, as EscapeSqlValue does for the callers in this class.
        /// </summary>
        public string funReturnSingleValuelink(string TableName, string ColValue, string Condition, string Orderby)
        {
            string values = "";
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = dbHandler.ExecuteScalarstring(dbCommand);
            return values;
        }

        // to convert the string in DMY format to MDY forat for the stored dd/mm/yyyy,dd-mm-yyyys,
        // return mm/dd/yyyy
        public string ConvertToMDY(string dateDMY)
        {
            String[] dateTemp = new string[3];
            string dateMDY;// mm/dd/yyyy
            // A null dateDMY throws NullReferenceException here. When the text holds both
            // separators, the '-' split below overwrites the '/' split; with neither, dateTemp
            // stays three nulls and the result is "//".
            if (dateDMY.Contains("/"))
            {
                dateTemp = dateDMY.Split('/');
            }
            if (dateDMY.Contains("-"))
            {
                dateTemp = dateDMY.Split('-');
            }
            // Swaps day and month, so "25/12/2020" or "25-12-2020" gives "12/25/2020". Fewer than
            // three parts throws IndexOutOfRangeException, and any parts past the third are
            // dropped.
            dateMDY = dateTemp[1] + '/' + dateTemp[0] + '/' + dateTemp[2];

            return dateMDY;

        }

        public bool IsValidInput(String type, String input)
        {

            // Only the type "UTF" is recognised; any other type returns false. Under "UTF" the
            // input passes only if it contains none of < > ' & or the double quote. An empty
            // string passes, and a null input throws NullReferenceException.
            switch (type)
            {
                case "UTF":
                    if (!input.Contains("<") && !input.Contains(">") && !input.Contains("'") && !input.Contains("&") && !input.Contains("\"")) return true;                  
                    break;

            }
            return false;
        }

        public string ConvertDateToddMMyyyyFormat(String strDate)
        {
            try
            {
                string[] arrDate;
                // Splitting on both characters at once accepts mixed separators: "12-25/2020"
                // gives "25/12/2020". Only the first two parts are swapped, so the output order is
                // the reverse of the input's, whichever order that was.
                arrDate = strDate.Split(new char[] { '/', '-' });
                string strNewDate = arrDate[1] + "/" + arrDate[0] + "/" + arrDate[2];
                return strNewDate;
            }
            catch
            {
                // Any failure, such as fewer than three parts or a null input, returns the input
                // unchanged instead of throwing.
                return strDate;
            }
        }

        /// <summary>
        /// Behaves exactly like funReturnSingleValuelink; databaseName is not read and the linkage
        /// connection is used.
        /// </summary>
        public string funReturnSingleValueLink(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            string values = "";

            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = dbHandler.ExecuteScalarstring(dbCommand);
            return values;
        }
        

        /// <summary>
        /// Reuses the caller's command, run by DataBaseHandler.ExecuteScalarOnConnection, so
        /// whatever connection and transaction the caller attached apply. The procedure schema is
        /// the text before the first dot of TableName: "rcis_uni.form7" calls "rcis_uni.sp_select",
        /// while a name without a dot is used whole. databaseName is not read.
        /// </summary>
        public string funReturnSingleValue(string databaseName, string TableName, string ColValue, string Condition, string Orderby, ref DbCommand dbCommand)
        {
            string values = "";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_select";
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = Convert.ToString(DataBaseHandler.ExecuteScalarOnConnection(dbCommand));
            // Parameters are cleared so the same command can go to the next helper. Without this,
            // the next call would add a second set of parameters with the same names on top of
            // these.
            dbCommand.Parameters.Clear();
            return values;
        }

        /// <summary>
        /// Builds a DataBaseHandler for the named database with the instance's phase-2 flag, runs
        /// the schema's sp_select and returns the scalar as text; the constructor uses this
        /// overload for its status check.
        /// </summary>
        public string funReturnSingleValue(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            string values = "";
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = dbHandler.ExecuteScalarstring(dbCommand);
            return values;
        }
               
        /// <summary>
        /// Runs a command on a fresh connection built from _connectionString inside its own
        /// transaction and commits on success. The cast to NpgsqlCommand happens before the try
        /// block, so a command from another provider throws InvalidCastException without being
        /// wrapped.
        /// </summary>
        public string ExecuteScalarstring(DbCommand Command)
        {
            NpgsqlConnection Connection = null;

            NpgsqlTransaction tran = null;

            NpgsqlCommand cmd = (NpgsqlCommand)Command;

            string objValue = null;

            try
            {

                Connection = new NpgsqlConnection(_connectionString);

                cmd.Connection = Connection;

                Connection.Open();

                tran = Connection.BeginTransaction();

                cmd.Transaction = tran;

                // Convert.ToString turns a null or DBNull scalar into an empty string, so callers
                // cannot tell a missing row from an empty value.
                objValue = Convert.ToString(DataBaseHandler.ExecuteScalarOnConnection(cmd));

                tran.Commit();

            }

            catch (Exception e)
            {

                // tran is still null if opening the connection or beginning the transaction
                // failed, so rollback is attempted only once a transaction exists.
                if (tran != null)

                    tran.Rollback();

                // The new DataException carries the original message and the original's
                // InnerException, but not the caught exception object itself.
                throw new DataException(e.Message, e.InnerException);

            }

            finally
            {

                // Cleanup also disposes the caller's command, so a command passed here cannot be
                // reused afterwards.
                if (Connection != null && Connection.State == ConnectionState.Open)

                    Connection.Close();

                if (cmd != null)

                    cmd.Dispose();

                if (tran != null)

                    tran.Dispose();

            }

            return objValue;
        }
        /// <summary>
        /// Returns a new NpgsqlCommand with no connection; ExecuteScalarstring or ExecuteNonQuery
        /// attach the connection and transaction when they run it.
        /// </summary>
        public NpgsqlCommand SetCommandText(string cmdText, CommandType cmdType)
        {

            NpgsqlCommand dbCommand = new NpgsqlCommand();

            dbCommand.CommandText = cmdText;

            dbCommand.CommandType = cmdType;

            return dbCommand;

        }

        /// <summary>
        /// Same select as the string overload, but the scalar comes back as an int from
        /// DataBaseHandler.ExecuteScalar. Callers in this class pass "count(*)" as the column.
        /// </summary>
        public int funReturnSingleValueInt(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            int values = 0;
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = dbHandler.ExecuteScalar(dbCommand);
            return values;
        }
        

        /// <summary>
        /// Linkage counterpart of the int select: it always runs rcis_uni.sp_select, whatever
        /// schema TableName names.
        /// </summary>
        public int funReturnSingleValueInt(string TableName, string ColValue, string Condition, string Orderby)
        {
            int values = 0;
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = dbHandler.ExecuteScalar(dbCommand);
            return values;
        }

        /// <summary>
        /// Linkage version of funReturnSingleValue. The procedure is fixed to rcis_uni.sp_select,
        /// and TableName's own schema prefix only travels inside the table parameter.
        /// </summary>
        public string funReturnSingleValue(string TableName, string ColValue, string Condition, string Orderby)
        {
            string values = "";
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = dbHandler.ExecuteScalarstring(dbCommand);
            return values;
        }
        #endregion

        #region method to Front end Lists

        
        /// <summary>
        /// Binds the first result column as item values and the second as item text, so the column
        /// expression must yield at least two columns. Tables[0] is read without checking. No
        /// placeholder is added, and index 0 selects the first data row.
        /// </summary>
        public void funSetDropDownListNew(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);

            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.SelectedIndex = 0;
        }
        /// <summary>
        /// Fills the list from the linkage connection; databaseName is not read. A fixed
        /// placeholder is inserted at index 0, and selecting index 0 makes it the initial choice.
        /// </summary>
        public void funSetDropDownList1(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);

            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            // The insert must come after DataBind, which rebuilds the item list unless
            // AppendDataBoundItems is set and would otherwise drop the placeholder.
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;
        }
        /// <summary>
        /// Same as funSetDropDownList1, but SelectedIndex is not set after the placeholder goes in.
        /// </summary>
        public void funSetDropDownList_new(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);

            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
        }

        /// <summary>
        /// Database-name variant with the placeholder selected. It also returns the DataSet, so the
        /// caller can read the other columns of the rows bound to the list. The str argument is not
        /// read.
        /// </summary>
        public DataSet funSetDropDownList(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby, string str)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);

            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;
            return ds;
        }
        /// <summary>
        /// Same as the DataSet-returning overload, without the extra string argument and without
        /// returning the rows.
        /// </summary>
        public void funSetDropDownList(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;
        }


        /// <summary>
        /// Same as funSetDropDownList, but SelectedIndex is not set after the placeholder is
        /// inserted.
        /// </summary>
        public void funSetDropDownList_new_template(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
        }
        

        /// <summary>
        /// Runs the schema's sp_select on the named database and returns the whole DataSet;
        /// funReturnDataReader builds on this call.
        /// </summary>
        public DataSet funReturnDataSet(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            return dbHandler.FillDataset(dbCommand);
        }
        /// <summary>
        /// Uses the linkage connection, but unlike funReturnds it takes the procedure schema from
        /// TableName's prefix.
        /// </summary>
        public DataSet funReturnDataSet(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            return dbHandler.FillDataset(dbCommand);
        }

        /// <summary>
        /// Linkage query that always calls rcis_uni.sp_select, whatever schema TableName carries.
        /// </summary>
        public DataSet funReturnds(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            return dbHandler.FillDataset(dbCommand);
        }
        
        /// <summary>
        /// Runs querystr as plain SQL text with no parameters, so every value in it is taken
        /// exactly as the caller wrote it.
        /// </summary>
        public DataSet funReturnDataSet(string databaseName, string querystr)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(querystr, CommandType.Text);
            return dbHandler.FillDataset(dbCommand);
        }

        /// <summary>
        /// Binds the grid only when the first table has rows. With no rows, the grid keeps whatever
        /// it showed before, and the DataSet, empty or not, is still returned for the caller to
        /// check.
        /// </summary>
        public DataSet funSetGridList(string databaseName, ref GridView gdv, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                gdv.DataSource = ds.Tables[0].DefaultView;
                gdv.DataBind();
            }
            return ds;

        }

        public DataSet get712DS(string databaseName, string schemaName,string sessionid, string surveyno)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(schemaName + ".spget712ds1", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@sessionid", DbType.String, sessionid);
            dbHandler.SetInParameter(dbCommand, "@serveno", DbType.String, surveyno);
            DataSet ds = dbHandler.FillDataset(dbCommand);
            return ds;
        }
        #endregion

        #region method for DatBase manupulation

        /// <summary>
        /// Always creates an NpgsqlParameter, whatever the command's runtime type; the ref
        /// DbCommand helpers use this instead of a DataBaseHandler.
        /// </summary>
        public void SetInParameter(DbCommand Cmd, string Name, DbType type, object value)
        {


            NpgsqlParameter parameter = new NpgsqlParameter();

            parameter.ParameterName = Name;

            parameter.Direction = ParameterDirection.Input;

            parameter.DbType = type;

            parameter.Value = value;

            Cmd.Parameters.Add(parameter);

        }

        public void SetOutParameter(DbCommand Cmd, string Name, DbType type, int size)
        {


            NpgsqlParameter parameter = new NpgsqlParameter();

            parameter.ParameterName = Name;

            parameter.Direction = ParameterDirection.Output;

            parameter.DbType = type;

            parameter.Size = size;

            Cmd.Parameters.Add(parameter);

        }
        public int funInsertMaster(string databaseName, string schema, string tableName, string ColName, string ColValue)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(schema + ".sp_insert", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, schema + "." + tableName);
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, ColName);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbHandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The whole result is first held in a DataSet, so the reader walks an in-memory table and
        /// keeps no connection open. An empty result still yields a reader, one with no rows.
        /// </summary>
        public DbDataReader funReturnDataReader(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataSet ds = funReturnDataSet(databaseName, TableName, ColValue, Condition, Orderby);
            return ds.Tables[0].CreateDataReader();
        }
        /// <summary>
        /// Identical to funReturnDataReader.
        /// </summary>
        public DbDataReader funReturnDataReader1(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataSet ds = funReturnDataSet(databaseName, TableName, ColValue, Condition, Orderby);
            return ds.Tables[0].CreateDataReader();
        }
        /// <summary>
        /// Updates the password column only where both the user name and the old password match, so
        /// a wrong old password matches no row and the label reports no change. All three values
        /// are quote-escaped before going into the SET and WHERE text.
        /// </summary>
        public void funUpdatePassword(string databaseName, string tableName, string oldPass, string newPass, string userId, ref Label lblerror)
        {
            string setColumn = "password='" + EscapeSqlValue(newPass) + "'";
            string cond = "username='" + EscapeSqlValue(userId) + "' and password='" + EscapeSqlValue(oldPass) + "'";
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(tableName.Split('.')[0] + ".sp_update", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, tableName);
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, setColumn);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, cond);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int cnt = dbHandler.ExecuteNonQuery(dbCommand);
            // Any positive count from DataBaseHandler.ExecuteNonQuery counts as success; zero or a
            // negative value shows the not-changed text.
            if (cnt > 0)
                lblerror.Text = "Paswword Updated";
            else
                lblerror.Text = "Password Not Changed";

        }

        /// <summary>
        /// Update on the linkage connection through rcis_uni.sp_update. The affected count is
        /// discarded, so callers learn of failure only through an exception.
        /// </summary>
        public void funUpdateValue(string TableName, string SetCol, string Condition)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_update", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            dbHandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Database-name update that returns the affected count, with the procedure schema taken
        /// from TableName's prefix.
        /// </summary>
        public int funUpdateValue1(string databaseName, string TableName, string SetCol, string Condition)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_update", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbHandler.ExecuteNonQuery(dbCommand);
        }


        /// <summary>
        /// Update on the caller's command, run by DataBaseHandler.ExecuteNonQueryOnConnection.
        /// SetCol is the SET clause text and Condition the WHERE text, and parameters are cleared
        /// afterwards so the command can be reused.
        /// </summary>
        public int funUpdateValue(string databaseName, string TableName, string SetCol, string Condition, ref DbCommand dbCommand)
        {
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_update";
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int cnt = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return cnt;
        }


        public int funInserSingleRecord(string TableName, string ColName, string ColValue)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_insert", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            dbHandler.SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int cnt = dbHandler.ExecuteNonQuery(dbCommand);
            return cnt;
        }

        /// <summary>
        /// Copies every row for the given id from dsc_tokenmaster into its history table with
        /// INSERT ... SELECT *, so both tables need the same column order and compatible types. The
        /// id is bound as a parameter, and the return is what DataBaseHandler.ExecuteNonQuery
        /// reports.
        /// </summary>
        public int funInserSingleRecordInHistory_DSCTOCKENMASTER(String Sevarthid)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            string query = "INSERT INTO rcis_uni.dsc_tokenmaster_history select * from rcis_uni.dsc_tokenmaster where sevarth_id=@sevarth";
            DbCommand dbCommand = dbHandler.SetCommandText(query, CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@sevarth", DbType.String, Sevarthid);
            int cnt = dbHandler.ExecuteNonQuery(dbCommand);
            return cnt;
        }

        /// <summary>
        /// Same copy-to-history pattern as the token master, applied to mac_master.
        /// </summary>
        public int funInserSingleRecordInHistory_MACMASTER(String Sevarthid)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);
            string query = "INSERT INTO rcis_uni.mac_master_history select * from rcis_uni.mac_master where sevarth_id=@sevarth";
            DbCommand dbCommand = dbHandler.SetCommandText(query, CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@sevarth", DbType.String, Sevarthid);
            int cnt = dbHandler.ExecuteNonQuery(dbCommand);
            return cnt;
        }

        public int funInserSingleValue(string databaseName, string TableName, string ColName, string ColValue, ref DbCommand dbCommand)
        {

            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert";
            dbCommand.CommandType = CommandType.StoredProcedure;

            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            if (ColName != "") SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            else SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
            SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int cnt = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            // Cleared so the command can be reused, as in the other ref DbCommand helpers.
            dbCommand.Parameters.Clear();
            return cnt;
        }

        public int funInserSingleRecord(string databaseName, string TableName, string ColName, string ColValue, ref DbCommand dbCommand)
        {
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert";
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_set_column", DbType.String, ColName);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int cnt = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return cnt;
        }

        /// <summary>
        /// Database-name insert through its own DataBaseHandler, returning the handler's non-query
        /// count.
        /// </summary>
        public int funInserSingleRecord(string databaseName, string TableName, string ColName, string ColValue)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);

            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_insert", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, ColName);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbHandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs a non-query on a fresh connection from _connectionString in its own transaction. It
        /// follows the same rollback, wrapping and disposal rules as ExecuteScalarstring, including
        /// disposing the caller's command.
        /// </summary>
        public int ExecuteNonQuery(DbCommand Command)
        {

            NpgsqlConnection Connection = null;

            NpgsqlTransaction tran = null;

            NpgsqlCommand cmd = (NpgsqlCommand)Command;

            int retValue = -1;

            try
            {

                Connection = new NpgsqlConnection(_connectionString);

                cmd.Connection = Connection;

                Connection.Open();

                tran = Connection.BeginTransaction();

                cmd.Transaction = tran;

                retValue = DataBaseHandler.ExecuteNonQueryOnConnection(cmd);

                tran.Commit();

            }

            catch (Exception e)
            {

                if (tran != null)

                    tran.Rollback();

                throw new DataException(e.Message, e.InnerException);

            }

            finally
            {

                if (Connection != null && Connection.State == ConnectionState.Open)

                    Connection.Close();

                if (cmd != null)

                    cmd.Dispose();

                if (tran != null)

                    tran.Dispose();

            }

            return retValue;
        }
        /// <summary>
        /// Logs an error row into rcis_uni.error_details through the given schema's sp_insert; the
        /// table is fixed and only the procedure's schema varies. The five values are escaped and
        /// quoted into one comma-separated list in column order, so a login_id of ab'c becomes
        /// 'ab''c'.
        /// </summary>
        public int funInsertError(string databaseName, string schema, string login_id, string form_name, string timestamp, string error_code, string error_dtls)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            string setCol = "login_id,form_name,date_time,error_code,error_dtls";
            string condcol = "'" + EscapeSqlValue(login_id) + "','" + EscapeSqlValue(form_name) + "','" + EscapeSqlValue(timestamp) + "','" + EscapeSqlValue(error_code) + "','" + EscapeSqlValue(error_dtls) + "'";
            DbCommand dbCommand = dbHandler.SetCommandText(schema + ".sp_insert", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, "rcis_uni.error_details");
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, setCol);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, condcol);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbHandler.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Logs the error as funInsertError does, then looks up error_mar for the same code in
        /// rcis_uni.error_master through the same handler and returns it as text. An exception from
        /// the insert stops the lookup.
        /// </summary>
        public string funInsertErrorstr(string databaseName, string schema, string login_id, string form_name, string timestamp, string error_code, string error_dtls)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);
            string setCol = "login_id,form_name,date_time,error_code,error_dtls";
            string condcol = "'" + EscapeSqlValue(login_id) + "','" + EscapeSqlValue(form_name) + "','" + EscapeSqlValue(timestamp) + "','" + EscapeSqlValue(error_code) + "','" + EscapeSqlValue(error_dtls) + "'";
            DbCommand dbCommand = dbHandler.SetCommandText(schema + ".sp_insert", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, "rcis_uni.error_details");
            dbHandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, setCol);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, condcol);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            dbHandler.ExecuteNonQuery(dbCommand);
            // A new command replaces the insert command, and here the error code is bound as a
            // parameter instead of being escaped into the text.
            dbCommand = dbHandler.SetCommandText("select error_mar from rcis_uni.error_master where error_code=@error_code", CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@error_code", DbType.String, error_code);
            return dbHandler.ExecuteScalarstring(dbCommand);
        }
        /// <summary>
        /// Delete on the caller's command. Condition is the whole WHERE text and goes to sp_delete
        /// exactly as given, empty or not.
        /// </summary>
        public int funDeleteRecord(string databaseName, string TableName, string Condition, ref DbCommand dbCommand)
        {
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_delete";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            int cnt = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return cnt;
        }

        /// <summary>
        /// Database-name delete returning the handler's count.
        /// </summary>
        public int funDeleteRecord(string databaseName, string TableName, string Condition)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String", isPhase2Done);

            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_delete", CommandType.StoredProcedure);

            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbHandler.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Linkage delete; unlike most linkage helpers, it takes the procedure schema from
        /// TableName's prefix.
        /// </summary>
        public int funDeleteRecord(string TableName, string Condition)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(Linkage_Connection_String);

            DbCommand dbCommand = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_delete", CommandType.StoredProcedure);

            dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            return dbHandler.ExecuteNonQuery(dbCommand);
        }
        #endregion

        /// <summary>
        /// Count-style select on the caller's command. Convert.ToInt32 maps a null scalar to 0 but
        /// throws on DBNull or on text that is not an integer.
        /// </summary>
        public int funReturnSingleValueInt(string TableName, string ColValue, string Condition, string Orderby, ref DbCommand dbCommand)
        {
            int values = 0;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_select";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = Convert.ToInt32(DataBaseHandler.ExecuteScalarOnConnection(dbCommand));
            dbCommand.Parameters.Clear();
            return values;
        }

        /// <summary>
        /// Scalar select on the caller's command, returning the value as text through
        /// Convert.ToString.
        /// </summary>
        public string funReturnSingleValue(string TableName, string ColValue, string Condition, string Orderby, ref DbCommand dbCommand)
        {
            string values = "";
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_select";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            values = Convert.ToString(DataBaseHandler.ExecuteScalarOnConnection(dbCommand));
            dbCommand.Parameters.Clear();
            return values;
        }


        /// <summary>
        /// DataSet select on the caller's command, filled by
        /// DataBaseHandler.FillDatasetOnConnection. Parameters are cleared before returning so the
        /// command can be reused.
        /// </summary>
        public DataSet funReturnDataSet(string TableName, string ColValue, string Condition, string Orderby, ref DbCommand dbCommand)
        {
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_select";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet ds = DataBaseHandler.FillDatasetOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return ds;
        }

        /// <summary>
        /// Reader over the first table of the in-memory result from the ref DbCommand
        /// funReturnDataSet; the caller's command is already free for reuse when the reader comes
        /// back.
        /// </summary>
        public DbDataReader funReturnDataReader(string TableName, string ColValue, string Condition, string Orderby, ref DbCommand dbCommand)
        {
            DataSet ds = this.funReturnDataSet(TableName, ColValue, Condition, Orderby, ref dbCommand);
            return ds.Tables[0].CreateDataReader();
        }

        /// <summary>
        /// For each row of dt, finds the rows of dt_f7k sharing its pin through pin8 and khata_no,
        /// and sums their area, potkharaba, assessment, anne and pai into dt's sum_ columns.
        /// TableName, ccode and dbCommand are not read, and dt is changed in place and also
        /// returned.
        /// </summary>
        public DataTable funUpdateArea8aDS(String TableName, DataTable dt, DataTable dt_f7k, string ccode, ref DbCommand dbCommand)
        {
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Decimal f8a_total_area = 0;
                    Decimal f8a_area = 0;
                    Decimal f8a_assessment = 0;
                    Decimal f8a_anne = 0;
                    Decimal f8a_pai = 0;
                    DataRow dr;
                    // Each key is compared as a quoted string in the filter expression, so
                    // dt_f7k's values must match the text form of dt's values exactly.
                    DataRow[] drtemp = dt_f7k.Select("pin='" + dt.Rows[i]["pin"]
                                                        + "' and pin1='" + dt.Rows[i]["pin1"]
                                                        + "' and pin2='" + dt.Rows[i]["pin2"]
                                                        + "' and pin3='" + dt.Rows[i]["pin3"]
                                                        + "' and pin4='" + dt.Rows[i]["pin4"]
                                                        + "' and pin5='" + dt.Rows[i]["pin5"]
                                                        + "' and pin6='" + dt.Rows[i]["pin6"]
                                                        + "' and pin7='" + dt.Rows[i]["pin7"]
                                                        + "' and pin8='" + dt.Rows[i]["pin8"] + "' and khata_no='" + dt.Rows[i]["khata_no"] + "'");
                    if (drtemp.Length > 0)
                    {
                        for (int j = 0; j < drtemp.Length; j++)
                        {
                            dr = drtemp[j];
                            // Rows marked "Y" add nothing, but the totals are still written below,
                            // so a group whose matches are all marked gets zeros.
                            if (Convert.ToString(dr["marked"]) != "Y")
                            {
                                // sum_total_area includes potkharaba while sum_area does not.
                                // Matches of 1.5 with potkharaba 0.2 and 0.5 with 0 give
                                // sum_total_area 2.2 and sum_area 2.0. A DBNull in any summed
                                // column throws InvalidCastException.
                                f8a_total_area = f8a_total_area + Convert.ToDecimal(dr["total_area_h"]) + Convert.ToDecimal(dr["potkharaba"]);
                                f8a_area = f8a_area + Convert.ToDecimal(dr["total_area_h"]);
                                f8a_assessment = f8a_assessment + Convert.ToDecimal(dr["assessment"]);
                                f8a_anne = f8a_anne + Convert.ToDecimal(dr["anne"]);
                                f8a_pai = f8a_pai + Convert.ToDecimal(dr["pai"]);
                            }
                            // The totals are rewritten after every match, so the last write holds
                            // the full sum. Rows of dt with no match keep their existing sum_
                            // values.
                            dt.Rows[i]["sum_total_area"] = f8a_total_area;
                            dt.Rows[i]["sum_area"] = f8a_area;
                            dt.Rows[i]["sum_assessment"] = f8a_assessment;
                            dt.Rows[i]["sum_anne"] = f8a_anne;
                            dt.Rows[i]["sum_pai"] = f8a_pai;

                            // AcceptChanges marks every row of dt unchanged, so the returned table
                            // carries no pending edits for a later adapter update to pick up.
                            dt.AcceptChanges();
                        }
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// Classifies a survey by counting form7 rows for the village code and pin through pin8 in
        /// a fixed order: tenure 3 or 4 first, then 2, then 1. It returns at the first count above
        /// zero, so a survey with rows of several tenures gets the earliest match, and "0" when
        /// none match. Each check is a separate count query on the named database, with every value
        /// quote-escaped.
        /// </summary>
        public string funCheckMutationOnSurvey(string DBName, string schema, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string ccode)
        {
            int chk1 = funReturnSingleValueInt(DBName, schema + ".form7", "count(*)",
                                                       "ccode='" + EscapeSqlValue(ccode) + "' and pin='" + EscapeSqlValue(pin) + "' and pin1='" + EscapeSqlValue(pin1) + "'"
                                                   + "  and pin2='" + EscapeSqlValue(pin2) + "' and pin3='" + EscapeSqlValue(pin3) + "' and pin4='" + EscapeSqlValue(pin4) + "' and pin5='" + EscapeSqlValue(pin5) + "' and pin6='" + EscapeSqlValue(pin6) + "' and pin7='" + EscapeSqlValue(pin7) + "'"
                                                   + " and pin8='" + EscapeSqlValue(pin8) + "' and (tenure_code=4 or tenure_code=3)",
                                                          "");
            if (chk1 > 0)
            {
                return "GovernmentLand";
            }
            else
            {
                int chk2 = funReturnSingleValueInt(DBName, schema + ".form7", "count(*)",
                                                           "ccode='" + EscapeSqlValue(ccode) + "' and pin='" + EscapeSqlValue(pin) + "' and pin1='" + EscapeSqlValue(pin1) + "'"
                                                       + "  and pin2='" + EscapeSqlValue(pin2) + "' and pin3='" + EscapeSqlValue(pin3) + "' and pin4='" + EscapeSqlValue(pin4) + "' and pin5='" + EscapeSqlValue(pin5) + "' and pin6='" + EscapeSqlValue(pin6) + "' and pin7='" + EscapeSqlValue(pin7) + "'"
                                                       + " and pin8='" + EscapeSqlValue(pin8) + "' and tenure_code=2",
                                                              "");
                if (chk2 > 0)
                {
                    return "Bogvatdar2Land";
                }
                else
                {
                    int chk3 = funReturnSingleValueInt(DBName, schema + ".form7", "count(*)",
                                                      "ccode='" + EscapeSqlValue(ccode) + "' and pin='" + EscapeSqlValue(pin) + "' and pin1='" + EscapeSqlValue(pin1) + "'"
                                                  + "  and pin2='" + EscapeSqlValue(pin2) + "' and pin3='" + EscapeSqlValue(pin3) + "' and pin4='" + EscapeSqlValue(pin4) + "' and pin5='" + EscapeSqlValue(pin5) + "' and pin6='" + EscapeSqlValue(pin6) + "' and pin7='" + EscapeSqlValue(pin7) + "'"
                                                  + " and pin8='" + EscapeSqlValue(pin8) + "' and tenure_code=1",
                                                         "");
                    if (chk3 > 0)
                    {
                        return "Bogvatdar1Land";
                    }
                    else
                        return "0";
                }
            }
        }
        /// <summary>
        /// Reads imaginary_mut_no_check for the village code and returns 5000000 when it is false
        /// and 100000 when it is true.
        /// </summary>
        public int funreturnImgMutNo(string DataBaseName, string SchemaName, string vccode)
        {
            bool Is_Quest_Entry_Done = true;
            int ImgMutNo = 100000;
            // The text result must parse as a Boolean, such as "True" or "false". An empty result
            // throws FormatException, while a null result converts to false and so yields 5000000.
            Is_Quest_Entry_Done = Convert.ToBoolean(funReturnSingleValue(DataBaseName, SchemaName + ".m_village_census_check", "imaginary_mut_no_check", "ccode  ='" + EscapeSqlValue(vccode) + "'", "imaginary_mut_no_check"));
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
    }
}
