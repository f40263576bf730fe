/*
 * Fills ASP.NET drop-down lists and grids from database queries, returns single values and tables,
 * and runs inserts, updates and deletes through schema-level stored procedures. Most methods
 * create a DataBaseHandler for a named connection-string key. They then either build query text by
 * joining a column list, a table, a WHERE fragment and an ORDER BY fragment, or call a stored
 * procedure that receives the table, columns, condition and order as string parameters. Most
 * methods that take a DbCommand by ref reuse the caller's command, so the work runs on whatever
 * connection and transaction it carries. They overwrite its text and type, add Npgsql parameters
 * through this class's SetInParameter and SetOutParameter, execute, and clear the parameters so
 * the next call can add its own. The drop-down fillers add a placeholder item at index 0 after
 * binding.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;
using Npgsql;

namespace ClassLibrary1
{
    public partial class RoRCommonFunction
    {
 
        /// <summary>
        /// Builds "select &lt;ColValue&gt; from &lt;TableName&gt;" with an optional WHERE and ORDER
        /// BY, runs it on the "Linkage Connection String1" key, and binds the first result column
        /// as both value and text. Example: ColValue "name", Condition "" and Orderby "name" give
        /// "select  name from t Order by name".
        /// </summary>
        public void funSetDropDownList11(string DBName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {

           DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            string querystr = "select  " + ColValue +" from " + TableName + "";
            // An empty Condition or Orderby leaves that clause out. A null one is not equal to "",
            // so the keyword is appended with nothing after it.
            if (Condition != "")
            {
              querystr += " WHERE " + Condition ;
              
            }
              if (Orderby != "")
              {
                  querystr += " Order by " + Orderby;
              }

           DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
           

      
              DataSet dataset = dbhandler.FillDataset(dbCommand);
              
            // Tables[0] must exist. Value and text both come from Columns[0], so any further
            // columns in ColValue play no part in binding.
            ddl.DataSource = dataset.Tables[0].DefaultView;
            ddl.DataValueField = dataset.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dataset.Tables[0].Columns[0].ColumnName;
            ddl.DataBind();

              // Inserted after DataBind because binding replaces the list's items; doing it here
              // keeps the placeholder at the top of the bound rows.
              ddl.Items.Insert(0, "--निवडा--");
              
        }

        /// <summary>
        /// Same query shape as funSetDropDownList11, but the handler is opened with DBName and the
        /// "LRSRO Connection StringMutation" key.
        /// </summary>
        public void funSetDropDownListSameTextValue(string DBName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");

            string querystr = "select  " + ColValue + " from " + TableName + "";
            if (Condition != "")
            {
                querystr += " WHERE " + Condition;
            }
            if (Orderby != "")
            {
                querystr += " Order by " + Orderby;
            }

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);


     

            DataSet dataset = dbhandler.FillDataset(dbCommand);


            ddl.DataSource = dataset.Tables[0].DefaultView;
            ddl.DataValueField = dataset.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dataset.Tables[0].Columns[0].ColumnName;
            ddl.DataBind();

            ddl.Items.Insert(0, "--निवडा--");

        }																			  


        /// <summary>
        /// Wraps the query in parentheses. Example: ColValue "id,name", TableName "s.t", Condition
        /// "x=1" and Orderby "name" give "(select id,name from s.t WHERE x=1 Order by name )".
        /// Column 0 becomes the item value and column 1 the text, so ColValue must select at least
        /// two columns.
        /// </summary>
        public void funSetDropDownList(string DBName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {

            DataBaseHandler dbhandler = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
            string querystr = "(select " + ColValue + " from " + TableName + "";
            if (Condition != "")
            {
                querystr += " WHERE " + Condition;

            }
            if (Orderby != "")
            {
                // The closing parenthesis is added in both branches, so the statement stays
                // balanced with or without ORDER BY.
                querystr += " Order by " + Orderby + " )";
            }
            else
            {
                querystr += ")";
            }

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
            DataSet dataset = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dataset.Tables[0].DefaultView;
            ddl.DataValueField = dataset.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dataset.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");

        }

        /// <summary>
        /// Passes the table, column list, condition and order as string parameters to
        /// rcis_uni.sp_select on the Linkage key and returns the scalar as a string. The schema is
        /// fixed here rather than taken from TableName.
        /// </summary>
        public string funReturnSingleValueLink(string databaseName,string TableName, string ColValue, string Condition, string Orderby)
        {


         DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");

            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
          dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
           
           return dbhandler.ExecuteScalarstring(dbCommand);
        }
        /// <summary>
        /// Same rcis_uni.sp_select call as funReturnSingleValueLink, but the returned rows are
        /// bound with column 0 as the value and column 1 as the text.
        /// </summary>
        public void funSetDropDownList1(string databaseName,ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {

            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
  
            DbCommand dbCommand = dbhandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
          dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
         DataSet ds = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = ds.Tables[0].DefaultView;
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
              // Index 0 is the placeholder just inserted, so it becomes the shown selection.
              ddl.SelectedIndex=0;
        }

        /// <summary>
        /// Overload in which the caller names the value and text columns. Both names must exist in
        /// the result, or DataBind throws.
        /// </summary>
        public void funSetDropDownList(string DBName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby,string TextField, string ValueField)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");

            string querystr = "select  " + ColValue + " from " + TableName + "";
            if (Condition != "")
            {
                querystr += " WHERE " + Condition;
            }
            if (Orderby != "")
            {
                querystr += " Order by " + Orderby;
            }

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
            DataSet dataset = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dataset.Tables[0].DefaultView;
            ddl.DataValueField = ValueField;
            ddl.DataTextField = TextField;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");

        }															
		
        /// <summary>
        /// Builds the same select, WHERE and ORDER BY text and binds the whole first table to the
        /// grid. The grid's own column settings decide what is shown.
        /// </summary>
        public void funSetGridList(string DBName, ref GridView gdv, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");

            string querystr = "select  " + ColValue + " from " + TableName + "";
            if (Condition != "")
            {
                querystr += " WHERE " + Condition;
            }
            if (Orderby != "")
            {
                querystr += " Order by " + Orderby;
            }

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);


           

            DataSet dataset = dbhandler.FillDataset(dbCommand);


            gdv.DataSource = dataset.Tables[0].DefaultView;
            gdv.DataBind();

        }
        /// <summary>
        /// ccode is joined to Condition with " And " only when Condition is non-empty; with an
        /// empty Condition ccode is not used at all. Example: Condition "a=1" and ccode "ccode='5'"
        /// give " WHERE a=1 And ccode='5'".
        /// </summary>
        public void funSetGridList1(string DBName, ref GridView gdv, string TableName, string ColValue, string Condition, string Orderby,string ccode)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");

            string querystr = "select " + ColValue + " from " + TableName + "";
            if (Condition != "")
            {
                querystr += " WHERE " + Condition +" And "+ccode;
            }
            if (Orderby != "")
            {
                querystr += " Order by " + Orderby;
            }

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
            DataSet dataset = dbhandler.FillDataset(dbCommand);


            gdv.DataSource = dataset.Tables[0].DefaultView;
            gdv.DataBind();

        }														
        /// <summary>
        /// Sets mut_no on the m_village_census rows for ccode through the schema's sp_update_em,
        /// which also receives a login id and the app name "eMutation". Both clauses go in as text:
        /// mut_no 12 and ccode "27" give "mut_no=12" and "ccode='27'".
        /// </summary>
        public void updateMutationNO(string DataBaseName, string SchemaName, string ccode, int mut_no)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");

            // Fetched first because sp_update_em takes a login id. It is the username of the
            // m_officermast row for this ccode with user_type '1'.
            string createdby = objclscommonfunedit.funReturnSingleValue(DataBaseName, SchemaName + ".m_officermast", "username", "ccode='" + ccode + "' and user_type='1'", "");

            DbCommand dbCommand = dbhandler.SetCommandText(SchemaName + ".sp_update_em", CommandType.StoredProcedure);
          
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + ".m_village_census");
            
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, "mut_no=" + mut_no);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode='" + ccode + "'");
            dbhandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, createdby);
            dbhandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            // This class's SetOutParameter adds an Npgsql output parameter to a command built by
            // dbhandler; its value is not read afterwards.
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            dbhandler.ExecuteNonQuery(dbCommand);

        }
        /// <summary>
        /// Same as updateMutationNO, but also sets i_mut_no to 1 in the same statement. Example:
        /// mut_no 12 sends "mut_no=12,i_mut_no=1".
        /// </summary>
        public void updateMutationNoAndi_mut_no(string DataBaseName, string SchemaName, string ccode, int mut_no)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");

            string createdby = objclscommonfunedit.funReturnSingleValue(DataBaseName, SchemaName + ".m_officermast", "username", "ccode='" + ccode + "' and user_type='1'", "");

            DbCommand dbCommand = dbhandler.SetCommandText(SchemaName + ".sp_update_em", CommandType.StoredProcedure);

            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + ".m_village_census");

            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, "mut_no=" + mut_no+",i_mut_no=1");
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode='" + ccode + "'");
            dbhandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, createdby);
            dbhandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            dbhandler.ExecuteNonQuery(dbCommand);

        }
        /// <summary>
        /// Same update as updateMutationNO, but returns the count from dbhandler.ExecuteNonQuery to
        /// the caller.
        /// </summary>
        public int updateMutationNo(string DataBaseName, string SchemaName, string ccode, int mut_no)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");

            string createdby = objclscommonfunedit.funReturnSingleValue(DataBaseName, SchemaName + ".m_officermast", "username", "ccode='" + ccode + "' and user_type='1'", "");

            DbCommand dbCommand = dbhandler.SetCommandText(SchemaName + ".sp_update_em", CommandType.StoredProcedure);
          
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + ".m_village_census");
          
            dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, "mut_no=" + mut_no);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode='" + ccode + "'");
            dbhandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, createdby);
            dbhandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
           return dbhandler.ExecuteNonQuery(dbCommand);

        }															  
        public string funReturnstring(string TableName, string ColValue, string loginid, string loginpassword, string Orderby)
        {
       
            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            // Login id and password go in as the @loginid and @loginpassword parameters, while the
            // column list, table and ORDER BY are joined into the text.
            string  querystr = "select  " + ColValue + " from " + TableName + " Where loginid=@loginid and loginpassword=@loginpassword";
            if (Orderby != "")
            {
                querystr =querystr+" Order by " + Orderby;
            }

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
            dbhandler.SetInParameter(dbCommand, "@loginid", DbType.String, loginid);
            dbhandler.SetInParameter(dbCommand, "@loginpassword", DbType.String, loginpassword);

            return dbhandler.ExecuteScalarstring(dbCommand);
        }
        public string funReturnstring(string TableName, string ColValue, string condition)
        {

            DataBaseHandler dbhandler = new DataBaseHandler("Linkage Connection String1");
            // The condition always follows " Where ", so callers must pass a non-empty condition.
            string querystr = "select  " + ColValue + " from " + TableName + " Where "+condition;
          

            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);
       

            return dbhandler.ExecuteScalarstring(dbCommand);
        }

        public DataTable funReturnDataTable(string databaseName,string TableName, string ColValue, string Condition, string Orderby)
        {
       
            DataBaseHandler  dbhandler = new DataBaseHandler(databaseName, "LRSRO Connection StringMutation");
           

            // Query building is left to dbhandler.SelectCommandText, and the filled table is
            // returned.
            DbCommand dbCommand = dbhandler.SelectCommandText(TableName,ColValue,Condition,Orderby);
           
            return dbhandler.FillDataTable(dbCommand);
        }
        public DataTable funExecuteQuery(string databaseName, string query)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "LRSRO Connection StringMutation");               

            // Runs the caller's complete SQL text unchanged.
            DbCommand dbCommand = dbhandler.SetCommandText(query, CommandType.Text);
           
            return dbhandler.FillDataTable(dbCommand);
        }

      /// <summary>
      /// Works on the caller's command, so the update joins that command's connection and any
      /// transaction it carries. Example: TableName "abc.t1" calls "abc.sp_update".
      /// </summary>
      public int funUpdateValue(string databaseName,string TableName, string SetCol, string Condition, ref DbCommand dbCommand)
        {

            int Result = 0;

            // Split keeps the part before the first dot. With no dot the whole name is used, so
            // "t1" calls "t1.sp_update".
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_update";
           dbCommand.CommandType = CommandType.StoredProcedure;

            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);

            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

            Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);

            // Clearing lets the same command take the next call's parameters. If execution throws,
            // this line is skipped and the parameters stay on the command.
            dbCommand.Parameters.Clear();

            return Result;
        }

      /// <summary>
      /// Stand-alone variant: builds its own command on the "Tahsil Connection String" key and
      /// returns the affected count from dbhandler.ExecuteNonQuery.
      /// </summary>
      public int funUpdateValue(string databaseName, string TableName, string SetCol, string Condition)
      {
          DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "Tahsil Connection String");

          DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_update", CommandType.StoredProcedure);


          dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
          dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
          dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);

          dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

          int Result = dbhandler.ExecuteNonQuery(dbCommand);

          dbCommand.Parameters.Clear();

          return Result;
      }

		/// <summary>
		/// Same steps as the non-ref funUpdateValue overload above.
		/// </summary>
		public int funUpdate(string databaseName, string TableName, string SetCol, string Condition)
      {
          DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "Tahsil Connection String");

          DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_update", CommandType.StoredProcedure);

     

          dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
          dbhandler.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
          dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);

          dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

          int Result = dbhandler.ExecuteNonQuery(dbCommand);

          dbCommand.Parameters.Clear();

          return Result;
      }

        /// <summary>
        /// Variant of the ref funUpdateValue that calls sp_update_em and adds the acting login id
        /// and the fixed app name "eMutation".
        /// </summary>
        public int funUpdateMutTables(string databaseName, string TableName, string SetCol, string Condition, ref DbCommand dbCommand,string loginid)
      {
          int Result = 0;
          dbCommand.CommandText = TableName.Split('.')[0] + ".sp_update_em";
          dbCommand.CommandType = CommandType.StoredProcedure;

          SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
          SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
          SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
            SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
          Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
          dbCommand.Parameters.Clear();
          return Result;
      }

        /// <summary>
        /// Builds an Npgsql output parameter with the given name, type and size; every call in this
        /// class passes size 0.
        /// </summary>
        public void SetOutParameter(DbCommand Cmd, String Name, DbType type, Int32 size)
        {
            NpgsqlParameter parameterVal = new NpgsqlParameter();
            parameterVal.ParameterName = Name;
            parameterVal.Direction = ParameterDirection.Output;
            parameterVal.DbType = type;
            parameterVal.Size = size;
            Cmd.Parameters.Add(parameterVal);

        }
        /// <summary>
        /// Input counterpart of SetOutParameter: the value is stored as given and Size is left
        /// unset.
        /// </summary>
        public void SetInParameter(DbCommand Cmd, String Name, DbType type, object value)
        {
            NpgsqlParameter parameterVal = new NpgsqlParameter();
            parameterVal.ParameterName = Name;
            parameterVal.Direction = ParameterDirection.Input;
            parameterVal.DbType = type;
            parameterVal.Value = value;
            Cmd.Parameters.Add(parameterVal);

        }
        /// <summary>
        /// Swaps the first two parts of a day-month-year string and joins the three parts with '/'.
        /// Example: "DD-MM-YYYY" becomes "MM/DD/YYYY". Fewer than three parts throws
        /// IndexOutOfRangeException, and parts after the third are dropped.
        /// </summary>
        public string ConvertToMDY(string dateDMY)
        {
            string[] arrdate = new string[3];
            if (dateDMY.Contains("/"))
            {
                arrdate = dateDMY.Split('/');
            }
            // This check runs after the "/" one, so a string that has both separators is split on
            // '-'. With neither separator the array stays all null and the result is "//".
            if (dateDMY.Contains("-"))
            {
                arrdate = dateDMY.Split('-');
            }
           string DateMDY = (arrdate[1]+'/'+arrdate[0]+'/'+arrdate[2]);
            return  DateMDY;
        }
        /// <summary>
        /// Calls the sp_select of TableName's schema on the "712 Connection String" key and returns
        /// dbhandler.ExecuteScalar's int result.
        /// </summary>
        public int funReturnSingleValueInt(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {

            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "712 Connection String");

            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
           

            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);

            return dbhandler.ExecuteScalar(dbCommand);
        }
        /// <summary>
        /// Calls the schema's sp_insert on the caller's command with the table, column-name and
        /// column-value strings, then clears the parameters as the ref funUpdateValue does.
        /// </summary>
        public int funInserSingleValue(string databaseName, string TableName, string ColName, string ColValue, ref DbCommand dbCommand)
        {
            int Result = 0;
           
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert";
            dbCommand.CommandType = CommandType.StoredProcedure;

            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            // An empty ColName is still sent, as an empty string, so the procedure always receives
            // @para_column_name.
            if (ColName != "")
                SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            else
                SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
            SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return Result;

        }
        /// <summary>
        /// Calls sp_insert_em and adds the login id and the app name "eMutation", in the same way
        /// funUpdateMutTables extends funUpdateValue.
        /// </summary>
        public int funInserSingleValueSevarthID(string databaseName, string TableName, string ColName, string ColValue,string loginid, ref DbCommand dbCommand)
      {
          int Result = 0;

          dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert_em";
          dbCommand.CommandType = CommandType.StoredProcedure;

          SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
          if (ColName != "")
              SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
          else
              SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
          SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
            SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
          Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
          dbCommand.Parameters.Clear();
          return Result;

      }


		/// <summary>
		/// Calls the schema's plain sp_insert and sends the same parameter set as
		/// funInserSingleValue.
		/// </summary>
		public int funInserSingleValueSevarthID_verify(string databaseName, string TableName, string ColName, string ColValue, string loginid, ref DbCommand dbCommand)
      {
          int Result = 0;

          dbCommand.CommandText = TableName.Split('.')[0] + ".sp_insert";
          dbCommand.CommandType = CommandType.StoredProcedure;

          SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
          if (ColName != "")
              SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
          else
              SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
          SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
          SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
          Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
          dbCommand.Parameters.Clear();
          return Result;
      }

        /// <summary>
        /// Deletes the rows matching the condition text through the schema's sp_delete on the
        /// caller's command and returns the executor's count.
        /// </summary>
        public int funDeleteRecord(string databaseName, string TableName, string Condition, ref DbCommand dbCommand)
        {

            int Result = 0;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_delete";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return Result;
        }

        /// <summary>
        /// Stand-alone delete on its own "LRSRO Connection StringMutation" command. The executor's
        /// count is not returned.
        /// </summary>
        public void funDeleteRecord(string databaseName, string TableName, string Condition)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "LRSRO Connection StringMutation");
            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_delete", CommandType.StoredProcedure);
           
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            dbhandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
           dbhandler.ExecuteNonQuery(dbCommand);
            dbCommand.Parameters.Clear();
        }

        /// <summary>
        /// Delete through sp_delete_em, adding the login id and the app name "eMutation" to the
        /// table and condition.
        /// </summary>
        public int funDeleteRecordSevarthID(string databaseName, string TableName, string Condition,string loginid, ref DbCommand dbCommand)
        {
            int Result = 0;
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_delete_em";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
            SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            Result = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return Result;
        }

        /// <summary>
        /// Fills the list from the schema's sp_select on the "database Connection String" key, with
        /// column 0 as the value and column 1 as the text. The DataSet is also returned, so the
        /// caller can read any further columns without running a second query.
        /// </summary>
        public DataSet funSetDropDownList(string databaseName, ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby,string str)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "database Connection String");
            

            DbCommand dbCommand = dbhandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbhandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            dbhandler.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            dbhandler.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            dbhandler.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            DataSet dataset = dbhandler.FillDataset(dbCommand);
            ddl.DataSource = dataset.Tables[0].DefaultView;
            ddl.DataValueField = dataset.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = dataset.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;
            return dataset;

        }


        /// <summary>
        /// Runs the caller's full SQL text on the "Database Connection String" key and returns the
        /// filled DataSet.
        /// </summary>
        public DataSet funReturnDataSet(string databaseName, string querystr)
        {
            DataBaseHandler dbhandler = new DataBaseHandler(databaseName, "Database Connection String");
            DbCommand dbCommand = dbhandler.SetCommandText(querystr, CommandType.Text);

            return dbhandler.FillDataset(dbCommand);
        }
        
		/// <summary>
		/// Runs one UPDATE per row of dt on the caller's command. Each update matches on ccode, pin
		/// through pin8 and khata_no and copies the sum_* values. dt must hold all of these
		/// columns, or the row indexer throws.
		/// </summary>
		public int funUpdateform8a(string database, string tablename, DataTable dt, ref DbCommand dbCommand)
        {
            int Result = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // marked is decided in SQL by casting sum_total_area to numeric. "0", "0.0" and
                // "0.0000" therefore all set 'Y', and any other number sets ''.
                dbCommand.CommandText = "update " + tablename + " set total_area_h='" + Convert.ToString(dr["sum_total_area"]) + "',area_8a='" + Convert.ToString(dr["sum_area"]) + "',assessment_8a='" + Convert.ToString(dr["sum_assessment"]) + "',anne='" + Convert.ToString(dr["sum_anne"]) + "',pai='" + Convert.ToString(dr["sum_pai"]) + "',marked=(Case when '" + Convert.ToString(dr["sum_total_area"]) + "'::numeric='0.0000' then 'Y' else '' end) where ccode='" + Convert.ToString(dr["ccode"]) + "' and pin='" + Convert.ToString(dr["pin"]) + "' and pin1='" + Convert.ToString(dr["pin1"]) + "' and pin2='" + Convert.ToString(dr["pin2"]) + "' and pin3='" + Convert.ToString(dr["pin3"]) + "' and pin4='" + Convert.ToString(dr["pin4"]) + "' and pin5='" + Convert.ToString(dr["pin5"]) + "' and pin6='" + Convert.ToString(dr["pin6"]) + "' and pin7='" + Convert.ToString(dr["pin7"]) + "' and pin8='" + Convert.ToString(dr["pin8"]) + "' and khata_no='"+Convert.ToString(dr["khata_no"])+"'";
                Result = dbCommand.ExecuteNonQuery();
            }


            // Holds only the last row's count; an empty dt returns 0.
            return Result;
        }
        /// <summary>
        /// Insert 8A entries
        /// </summary>
        public int funInsertform8a(string database, string tablename, DataTable dt, ref DbCommand dbCommand)
        {
            int Result = 0;
            string marked;
            // Builds one INSERT per row of dt on the caller's command, using the same key columns
            // and sum_* values as funUpdateform8a.
            foreach (DataRow dr in dt.Rows)
            {
                marked = "";
                // Here marked is decided in C# by an exact string match, so only "0.0000" gives
                // 'Y'. "0" or "0.00" stay '', unlike the numeric test in funUpdateform8a.
                if (Convert.ToString(dr["sum_total_area"]) == "0.0000")
                    marked = "Y";
                dbCommand.CommandText = "insert into " + tablename + "(ccode,khata_no,pin,pin1,pin2,pin3,pin4,pin5,pin6,pin7,pin8,total_area_h,area_8a,assessment_8a,anne,pai,marked) values ('" + Convert.ToString(dr["ccode"]) + "','" + Convert.ToString(dr["khata_no"]) + "','" + Convert.ToString(dr["pin"]) + "','" + Convert.ToString(dr["pin1"]) + "','" + Convert.ToString(dr["pin2"]) + "','" + Convert.ToString(dr["pin3"]) + "','" + Convert.ToString(dr["pin4"]) + "','" + Convert.ToString(dr["pin5"]) + "','" + Convert.ToString(dr["pin6"]) + "','" + Convert.ToString(dr["pin7"]) + "','" + Convert.ToString(dr["pin8"]) + "','" + Convert.ToString(dr["sum_total_area"]) + "','" + Convert.ToString(dr["sum_area"]) + "','" + Convert.ToString(dr["sum_assessment"]) + "','" + Convert.ToString(dr["sum_anne"]) + "','" + Convert.ToString(dr["sum_pai"]) + "','" + marked + "')";
                Result = dbCommand.ExecuteNonQuery();
            }


            // As in funUpdateform8a, this is the last insert's count, and 0 when dt has no rows.
            return Result;
        }
    }
}
