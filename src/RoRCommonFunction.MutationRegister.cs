/*
 * Runs the database work for mutation register entries through DataBaseHandler. Inserts, updates
 * and deletes call stored procedures, which live in the schema written before the first dot of the
 * table name or in a schema given by the caller. A few reads, and one delete, run SQL text with
 * ccode and mut_no bound as parameters. Most methods open their own handler on a named connection
 * string, run one command and clear its parameters; funInsertMutEntry, funDeleteRegEntry and
 * funmutDealDelete instead fill a command the caller passes by reference, so several calls can
 * share one command. Row conditions sent to the delete procedures are SQL text, with string values
 * quoted by SqlLiteral.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Npgsql;
using System.Data;
using System.Data.Common;


namespace ClassLibrary1
{
    public partial class RoRCommonFunction
    {
        //Updation in any data base ------
        public int funUpdateValueSevarthID(string databaseName, string TableName, string SetCol, string Condition, string loginid)
        {

            DataBaseHandler db;
            // The handler is opened on the "Tahsil Connection String" entry for databaseName,
            // while the insert methods below use the "LRSRO Connection StringMutation" entry.
            db = new DataBaseHandler(databaseName, "Tahsil Connection String");
            System.Data.Common.DbCommand dbCommand;
            int id;
            // The procedure is looked up in the table's own schema: "rcis_uni.mutregister" calls
            // "rcis_uni.sp_update_em". A name with no dot keeps its whole text as the schema, so
            // "mutregister" calls "mutregister.sp_update_em".
            dbCommand = db.SetCommandText(TableName.Split('.')[0] + ".sp_update_em", CommandType.StoredProcedure);
            // SetCol and Condition go to the procedure as SQL fragments, not as values, so the
            // caller must quote any string literals inside them, for example with SqlLiteral.
            db.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            db.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            db.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);
            db.SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
            // Each _em procedure call in this class receives the caller's login id and the fixed
            // app name "eMutation".
            db.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            db.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

            // The method returns whatever db.ExecuteNonQuery returns; the @para_id out parameter
            // is declared but is not read back here.
            id = db.ExecuteNonQuery(dbCommand);
            // Clearing the parameters leaves the command empty if the handler hands it out again.
            dbCommand.Parameters.Clear();
            return id;
        }

        //insert entry into any data base
        public int funInsertValue(string databaseName, string TableName, string ColName, string ColValue)
        {
            DataBaseHandler db;
            db = new DataBaseHandler(databaseName, "LRSRO Connection StringMutation");
            System.Data.Common.DbCommand dbCommand;
            int id;
            // The target schema comes from the table name, as in funUpdateValueSevarthID, and the
            // procedure is sp_insert, which takes no login id or app name.
            dbCommand = db.SetCommandText(TableName.Split('.')[0] + ".sp_insert", CommandType.StoredProcedure);
            db.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            // Both branches send ColName's value, because the else branch only runs when ColName
            // is already "".
            if (ColName != "")
                db.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            else
                db.SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
            // ColValue is passed whole as one string, so its values must be written in the column
            // order given in ColName.
            db.SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            db.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            id = db.ExecuteNonQuery(dbCommand);
            dbCommand.Parameters.Clear();
            return id;
        }

        public DataSet getDataSet_6A(string DataBasename, string schemaname, string ccode, int alterationDetails, string year)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBasename, "Tahsil Connection String");
            DbCommand dbCommand = dbHandler.SetCommandText("rcis_uni.sp_getdataset_6a", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbCommand, "@para_schema_name", DbType.String, schemaname);
            dbHandler.SetInParameter(dbCommand, "@para_ccode", DbType.String, ccode);
            // This parameter name must match the procedure's own parameter name exactly, doubled
            // "para_" included, or the call will not bind.
            dbHandler.SetInParameter(dbCommand, "@para_para_alteration_details", DbType.Int32, alterationDetails);
            dbHandler.SetInParameter(dbCommand, "@para_year", DbType.String, year);
            // All result sets from the procedure come back in one DataSet.
            DataSet dSet = dbHandler.FillDataset(dbCommand);
            return dSet;
        }
        //insert entry into any data base with sevarth id
        public int funInsertValueSevarthID(string databaseName, string TableName, string ColName, string ColValue, string loginid)
        {
            DataBaseHandler db;
            db = new DataBaseHandler(databaseName, "LRSRO Connection StringMutation");
            System.Data.Common.DbCommand dbCommand;
            int id;
            // Same as funInsertValue but calls sp_insert_em, which also receives the login id and
            // the "eMutation" app name.
            dbCommand = db.SetCommandText(TableName.Split('.')[0] + ".sp_insert_em", CommandType.StoredProcedure);
            db.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            if (ColName != "")
                db.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            else
                db.SetInParameter(dbCommand, "@para_column_name", DbType.String, "");
            db.SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            db.SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
            db.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            db.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            id = db.ExecuteNonQuery(dbCommand);
            dbCommand.Parameters.Clear();
            return id;
        }

        //insert entry into any data base From linkage server 
        public int funInsertValueLinkage(string TableName, string ColName, string ColValue)
        {
            // The Linkage methods take no database name: the handler is built only from the
            // "Linkage Connection String1" entry, and the procedures are always in rcis_uni,
            // whatever schema TableName names.
            DataBaseHandler db = new DataBaseHandler("Linkage Connection String1");
            System.Data.Common.DbCommand dbCommand = db.SetCommandText("rcis_uni.sp_insert", CommandType.StoredProcedure);
            db.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            db.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColName);
            db.SetInParameter(dbCommand, "@para_column_value", DbType.String, ColValue);
            db.SetOutParameter(dbCommand, "@para_id", System.Data.DbType.Int32, 0);
            int id = db.ExecuteNonQuery(dbCommand);
            dbCommand.Parameters.Clear();
            return id;
        }

        //Updation in any data base From linkageserver
        public int funUpdateValueLinkage(string TableName, string SetCol, string Condition)
        {

            DataBaseHandler db;
            db = new DataBaseHandler("Linkage Connection String1");
            System.Data.Common.DbCommand dbCommand;
            int id;
            // The linkage update procedure is sp_update and its condition parameter is
            // @para_condition, not the @para_condition_column used by sp_update_em.
            dbCommand = db.SetCommandText("rcis_uni.sp_update", CommandType.StoredProcedure);
            db.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            db.SetInParameter(dbCommand, "@para_set_column", DbType.String, SetCol);
            db.SetInParameter(dbCommand, "@para_condition", DbType.String, Condition);
            db.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

            id = db.ExecuteNonQuery(dbCommand);
            dbCommand.Parameters.Clear();
            return id;
        }

        //Collect checked GRID rows-----
        public void fillgridCheckedPins(ref GridView gridName, string colNames, string controlNames, ref DataTable dt)
        {
            // colNames needs at least nine comma-separated names and controlNames at least ten,
            // with no spaces around the commas. Control 0 is the row's check box, and controls 1
            // to 9 are labels copied into columns 0 to 8. Shorter lists throw
            // IndexOutOfRangeException on the first checked row.
            string[] colname = colNames.Split(',');
            string[] controlname = controlNames.Split(',');
            // dt must already contain the nine columns named in colNames. Calling this twice on
            // the same table throws DuplicateNameException, because "Index" is already there.
            dt.Columns.Add("Index");
            foreach (GridViewRow gr in gridName.Rows)
            {
                int index = gr.RowIndex;
                // A row with no control of that id makes FindControl return null, and reading
                // Checked then throws NullReferenceException.
                CheckBox ch = (CheckBox)gr.FindControl(controlname[0]);
                if (ch.Checked)
                {
                    DataRow dr = dt.NewRow();
                    // Each value is the label's display text, so dt holds strings as shown in the
                    // grid rather than typed values.
                    dr[colname[0]] = ((Label)gr.FindControl(controlname[1])).Text;
                    dr[colname[1]] = ((Label)gr.FindControl(controlname[2])).Text;
                    dr[colname[2]] = ((Label)gr.FindControl(controlname[3])).Text;
                    dr[colname[3]] = ((Label)gr.FindControl(controlname[4])).Text;
                    dr[colname[4]] = ((Label)gr.FindControl(controlname[5])).Text;
                    dr[colname[5]] = ((Label)gr.FindControl(controlname[6])).Text;
                    dr[colname[6]] = ((Label)gr.FindControl(controlname[7])).Text;
                    dr[colname[7]] = ((Label)gr.FindControl(controlname[8])).Text;
                    dr[colname[8]] = ((Label)gr.FindControl(controlname[9])).Text;
                    // The "Index" column was added without a type, so the row number is stored as
                    // text, for example "3" for the fourth grid row. Callers can use it to find
                    // the source row again.
                    dr["Index"] = index;
                    dt.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// dset is replaced by a new DataSet from FillDataset; anything the caller passed in is not
        /// kept.
        /// </summary>
        public void funcFillOrderMutDetails(string DataBaseName, string SchemaName, string ccode, ref DataSet dset, int mut_no)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            // ref_date1 comes back as text in DD/MM/YYYY form under the name transdate1.
            string sQry = "select gen_type,gen_subtype,to_char(ref_date1 ,'DD/MM/YYYY') as transdate1,sdo_id,sdo_remark ";
             sQry +=" from " + SchemaName + ".mutregister where ccode=@para_ccode and mut_no=@para_mut_no";
            DbCommand dbCommand = dbHandler.SetCommandText(sQry, System.Data.CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@para_ccode", System.Data.DbType.String, ccode);
            dbHandler.SetInParameter(dbCommand, "@para_mut_no", System.Data.DbType.Int32, mut_no);
            // At most the rows of mutregister with this ccode and mutation number are returned,
            // with their type, subtype, date and sdo fields.
            dset = dbHandler.FillDataset(dbCommand);
        }


        /// <summary>
        /// Returns each distinct pin to pin8 combination for the village code that appears in the
        /// audit, seller, buyer, form1c and form7 tables together.
        /// </summary>
        public DataSet funcFill1cSurvey(string DataBaseName, string SchemaName, string ccode)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            // Seller and buyer rows must also share the audit row's mut_no, while form1c and form7
            // are matched on ccode and the pin fields only. The filter keeps seller tenure 2,
            // buyer tenure 1 and form7 tenure 1, and an or_code4 and app_name pair of 1 with
            // DataUpdation or 2 with eMutation.
            string sQry = "SELECT  distinct  mk.pin, mk.pin1, mk.pin2, mk.pin3, mk.pin4, mk.pin5, mk.pin6, mk.pin7, mk.pin8 FROM " + SchemaName + ".mut_kharedi_audit as mk "
             + "join " + SchemaName + ".mut_kharedi_seller as mks on mk.ccode=mks.ccode and mk.pin=mks.pin and mk.pin1=mks.pin1 and mk.pin2=mks.pin2 and mk.pin3=mks.pin3 and mk.pin4=mks.pin4 and "
             + "mk.pin5=mks.pin5 and mk.pin6=mks.pin6 and mk.pin7=mks.pin7 and mk.pin8=mks.pin8 and mk.mut_no=mks.mut_no "
             + "join " + SchemaName + ".mut_kharedi_buyer as mkb on   mk.ccode=mkb.ccode and  mk.pin=mkb.pin and mk.pin1=mkb.pin1 and mk.pin2=mkb.pin2 and "
             + "mk.pin3=mkb.pin3 and mk.pin4=mkb.pin4 and mk.pin5=mkb.pin5 and mk.pin6=mkb.pin6 and mk.pin7=mkb.pin7 and mk.pin8=mkb.pin8  and mk.mut_no=mkb.mut_no "
             + "join " + SchemaName + ".form1c as c on mk.ccode=c.ccode and  mk.pin=c.pin and mk.pin1=c.pin1 and mk.pin2=c.pin2 and mk.pin3=c.pin3 and "
             + "mk.pin4=c.pin4 and mk.pin5=c.pin5 and mk.pin6=c.pin6 and mk.pin7=c.pin7 and mk.pin8=c.pin8 join " + SchemaName + ".form7 as f7 on mk.ccode=f7.ccode and  mk.pin=f7.pin and mk.pin1=f7.pin1 and mk.pin2=f7.pin2 and "
             + "mk.pin3=f7.pin3 and mk.pin4=f7.pin4 and mk.pin5=f7.pin5 and mk.pin6=f7.pin6 and mk.pin7=f7.pin7 and mk.pin8=f7.pin8  where mk.ccode=@para_ccode and ((or_code4=1 and app_name='DataUpdation') "
             + "or (or_code4=2 and app_name='eMutation')) and mks.tenure_code=2 and mkb.tenure_code=1 and f7.tenure_code=1";



            DbCommand dbCommand = dbHandler.SetCommandText(sQry, System.Data.CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@para_ccode", DbType.String, ccode);
            return dbHandler.FillDataset(dbCommand);
        } 

        //RollBack regiter entry-----------
        public void funcRollBackEntry(string DataBaseName, string SchemaName, string ccode, int mut_no)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            // The login id sent to sp_delete_em is not a parameter here: it is the username from
            // the schema's m_officermast row for this ccode whose user_type is '1'.
            string loginid = func.funReturnSingleValue(DataBaseName, SchemaName + ".m_officermast", "username", "ccode=" + SqlLiteral(ccode) + " and user_type='1'", "");
            // Unlike funDeleteRegEntry, the rollback also removes the mutregister header row and
            // mut_other_rights, but not the khata tables.
            string[] tableName = { "mutregister", "mut_kharedi", "mut_kharedi_seller", "mut_kharedi_buyer", "mut_other_rights" };
            for (int i = 0; i < tableName.Length; i++)
            {
                // A new command is built for each table and its parameters are cleared after the
                // run, so each call to sp_delete_em gets exactly one set of parameters.
                DbCommand dbCommand = dbHandler.SetCommandText(SchemaName + ".sp_delete_em", CommandType.StoredProcedure);
                dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                // The condition is SQL text. With ccode "123" and mut_no 45 it reads ccode='123'
                // and mut_no=45; mut_no is an int, so it needs no quotes.
                dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + "");
                dbHandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
                dbHandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
                dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
                dbHandler.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }
        //inser mutation entry (Temp)
        public int funInsertMutEntry(string databaseName, string TableName, string ColName, string ColValue, string loginid, ref System.Data.Common.DbCommand dbCommand)
        {
            // The command comes from the caller, so the connection it runs on is set outside this
            // method. The procedure name comes from TableName's schema as in
            // funInsertValueSevarthID.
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
            // The static ExecuteNonQueryOnConnection runs the caller's command; its return value
            // becomes this method's result.
            int id = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            // Clearing the parameters is what lets the caller reuse the same command for the next
            // insert or delete without adding a second @para_table_name.
            dbCommand.Parameters.Clear();
            return id;

        }

        /// <summary>
        /// Clears the verify_ copies of one mutation from six tables. It calls the schema's
        /// sp_delete, which receives only the table and condition: no login id, app name or out
        /// parameter.
        /// </summary>
        public void funDeleteVerifyEntry(string DataBaseName, string SchemaName, string ccode, int mut_no)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            string[] tableName = { "verify_mutregister", "verify_mut_kharedi", "verify_mut_kharedi_seller", "verify_mut_kharedi_buyer", "verify_mut_kharedi_seller_khata", "verify_mut_kharedi_buyer_khata" };
            for (int i = 0; i < tableName.Length; i++)
            {
                DbCommand dbCommand = dbHandler.SetCommandText(SchemaName + ".sp_delete", CommandType.StoredProcedure);
                dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);

                // The condition has the same form as in funcRollBackEntry, ccode='…' and mut_no=n.
                dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + "");


                dbHandler.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }

        public void funDeleteRegEntry(string DataBaseName, string SchemaName, string ccode, int mut_no, string loginid, ref DbCommand dbCommand)
        {
            
            // Five detail tables are cleared here, but not mutregister itself, so the register
            // header for this mutation stays in place.
            string[] tableName = { "mut_kharedi", "mut_kharedi_seller", "mut_kharedi_buyer", "mut_kharedi_seller_khata", "mut_kharedi_buyer_khata" };
            for (int i = 0; i < tableName.Length; i++)
            {
                // Command text and type are set again on each pass because the same caller-owned
                // command is reused for all five tables.
                dbCommand.CommandText = SchemaName + ".sp_delete_em";
                dbCommand.CommandType = CommandType.StoredProcedure;
                SetInParameter(dbCommand, "@para_table_name", System.Data.DbType.String, SchemaName + "." + tableName[i]);
                SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + "");
                SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
                SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
                SetOutParameter(dbCommand, "@para_id", System.Data.DbType.Int32, 0);
                DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
                // Without clearing inside the loop, the second table would get a second copy of
                // each parameter on the same command.
                dbCommand.Parameters.Clear();
            }
        }

        /// <summary>
        /// Removes only the detail rows for one survey: the condition adds pin to pin8 to ccode and
        /// mut_no. Every pin value is quoted with SqlLiteral, so a null pin becomes '' and matches
        /// only empty text.
        /// </summary>
        public void funDeleteRegEntry_survey_wise(string DataBaseName, string SchemaName, string ccode, int mut_no, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string loginid)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            string[] tableName = { "mut_kharedi", "mut_kharedi_seller", "mut_kharedi_buyer", "mut_kharedi_seller_khata", "mut_kharedi_buyer_khata" };
            for (int i = 0; i < tableName.Length; i++)
            {
                DbCommand dbCommand = dbHandler.SetCommandText(SchemaName + ".sp_delete_em", CommandType.StoredProcedure);
                dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + " and "
                + " pin=" + SqlLiteral(pin) + " and " +
                 " pin1=" + SqlLiteral(pin1) + " and " +
                 " pin2=" + SqlLiteral(pin2) + " and " +
                 " pin3=" + SqlLiteral(pin3) + "  and " +
                 " pin4=" + SqlLiteral(pin4) + " and " +
                 " pin5=" + SqlLiteral(pin5) + " and " +
                 " pin6=" + SqlLiteral(pin6) + " and " +
                 " pin7=" + SqlLiteral(pin7) + " and " +
                 " pin8=" + SqlLiteral(pin8) + " ");
                // No @para_id out parameter is added here, unlike funDeleteRegEntry, so the
                // procedure is called with four parameters.
                dbHandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
                dbHandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
                dbHandler.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }

        /// <summary>
        /// Deletes the mut_deal rows of one mutation through sp_delete_em. The loop runs once, for
        /// the only table in the array.
        /// </summary>
        public void funDeletedealEntry(string DataBaseName, string SchemaName, string ccode, int mut_no, string loginid)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            string[] tableName = { "mut_deal" };
            for (int i = 0; i < tableName.Length; i++)
            {
                DbCommand dbCommand = dbHandler.SetCommandText(SchemaName + ".sp_delete_em", CommandType.StoredProcedure);
                dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + "");
                dbHandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
                dbHandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
                dbHandler.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }

        /// <summary>
        /// Same as funDeletedealEntry, but the condition also requires the pin to pin8 values, so
        /// only the deal rows of one survey are removed.
        /// </summary>
        public void funDeletedealEntry_survey_wise(string DataBaseName, string SchemaName, string ccode, int mut_no, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string loginid)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            string[] tableName = { "mut_deal" };
            for (int i = 0; i < tableName.Length; i++)
            {
                DbCommand dbCommand = dbHandler.SetCommandText(SchemaName + ".sp_delete_em", CommandType.StoredProcedure);
                dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + " and "
                + " pin=" + SqlLiteral(pin) + " and " +
                 " pin1=" + SqlLiteral(pin1) + " and " +
                 " pin2=" + SqlLiteral(pin2) + " and " +
                 " pin3=" + SqlLiteral(pin3) + "  and " +
                 " pin4=" + SqlLiteral(pin4) + " and " +
                 " pin5=" + SqlLiteral(pin5) + " and " +
                 " pin6=" + SqlLiteral(pin6) + " and " +
                 " pin7=" + SqlLiteral(pin7) + " and " +
                 " pin8=" + SqlLiteral(pin8) + " ");
                dbHandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, loginid);
                dbHandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
                dbHandler.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }       
    //Delete mutation temp 
        public void funDeleteMutEntry(string DataBaseName, string SchemaName, string ccode, int mut_no, string username)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");

            // Only the two khata tables are cleared, with the seller and buyer rows above them
            // kept; the username goes to the procedure as the login id.
            string[] tableName = { "mut_kharedi_seller_khata", "mut_kharedi_buyer_khata" };
            for (int i = 0; i < tableName.Length; i++)
            {
                DbCommand dbCommand = dbHandler.SetCommandText(SchemaName + ".sp_delete_em", CommandType.StoredProcedure);
                dbHandler.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                dbHandler.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no + "");
                dbHandler.SetInParameter(dbCommand, "@para_login_id", DbType.String, username);
                dbHandler.SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
                dbHandler.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
                dbHandler.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }

        //Delete mur details
        public void funDeleteMutDetial(string DataBaseName, string SchemaName, string ccode, string mutno, ref Label lblMessage)
        {
            string sQry = "";
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            DbCommand dbCommand;
            // Convert.ToInt32 turns a null mutno into 0 and throws FormatException for text that
            // is not a number, before any delete runs.
            int mutNumber = Convert.ToInt32(mutno);
             // Unlike the procedure-based deletes above, this runs DELETE statements directly,
             // with ccode and mut_no bound as parameters and only the schema name joined into the
             // text.
             sQry = "DELETE  FROM " + SchemaName + ".mutregister where ccode=@para_ccode and mut_no=@para_mut_no";
            dbCommand = dbHandler.SetCommandText(sQry, System.Data.CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@para_ccode", System.Data.DbType.String, ccode);
            dbHandler.SetInParameter(dbCommand, "@para_mut_no", System.Data.DbType.Int32, mutNumber);
            // The child tables are cleared, and the message set, only when the mutregister delete
            // returns nonzero. If no register row matched, the kharedi, seller and buyer rows are
            // left unchanged and the label keeps its old text.
            if ((dbHandler.ExecuteNonQuery(dbCommand) != 0))
            {
                sQry = "Delete from " + SchemaName + ".mut_kharedi where ccode=@para_ccode and mut_no=@para_mut_no";
                // Each statement gets a new command from SetCommandText and its own ccode and
                // mut_no parameters.
                dbCommand = dbHandler.SetCommandText(sQry, System.Data.CommandType.Text);
                dbHandler.SetInParameter(dbCommand, "@para_ccode", System.Data.DbType.String, ccode);
                dbHandler.SetInParameter(dbCommand, "@para_mut_no", System.Data.DbType.Int32, mutNumber);
                dbHandler.ExecuteNonQuery(dbCommand);

                sQry = "Delete from " + SchemaName + ".mut_kharedi_seller where ccode=@para_ccode and mut_no=@para_mut_no";
                dbCommand = dbHandler.SetCommandText(sQry, System.Data.CommandType.Text);
                dbHandler.SetInParameter(dbCommand, "@para_ccode", System.Data.DbType.String, ccode);
                dbHandler.SetInParameter(dbCommand, "@para_mut_no", System.Data.DbType.Int32, mutNumber);
                dbHandler.ExecuteNonQuery(dbCommand);

                sQry = "Delete from " + SchemaName + ".mut_kharedi_buyer where ccode=@para_ccode and mut_no=@para_mut_no";
                dbCommand = dbHandler.SetCommandText(sQry, System.Data.CommandType.Text);
                dbHandler.SetInParameter(dbCommand, "@para_ccode", System.Data.DbType.String, ccode);
                dbHandler.SetInParameter(dbCommand, "@para_mut_no", System.Data.DbType.Int32, mutNumber);
                dbHandler.ExecuteNonQuery(dbCommand);
                // The fixed Marathi message is shown through the caller's label only after all
                // four deletes have run.
                lblMessage.Text = "फ़ेरफ़ार नंबर यशस्विपने नष्ट झाला आहे";
            }
        }

        public int funmutDealDelete(string dbname, string TableName, string ccode, string mutno, string login_id, ref System.Data.Common.DbCommand dbCommand)
        {
            int id = 0;

            // mutno is turned into a number before it goes into the condition, so "0045" becomes
            // mut_no=45, and non-numeric text throws FormatException.
            string ColValue = "ccode=" + SqlLiteral(ccode) + " and mut_no=" + Convert.ToInt32(mutno) + "";

            // As in funInsertMutEntry, the caller's command is filled and run through
            // ExecuteNonQueryOnConnection, and its parameters are cleared afterwards so it can be
            // reused.
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_delete_em";
            dbCommand.CommandType = CommandType.StoredProcedure;
            SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);            
                SetInParameter(dbCommand, "@para_condition_column", DbType.String, ColValue);
            
            SetInParameter(dbCommand, "@para_login_id", DbType.String, login_id);
            SetInParameter(dbCommand, "@para_app_name", DbType.String, "eMutation");
            SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);
            id = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();
            return id;

        }
        public DataTable funReturnDataTableSP(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
        {
           
            DataBaseHandler db;
            // The read methods below use the "database Connection String" entry, except the last
            // funReturnDataSet overload, which uses the LRSRO mutation entry.
            db = new DataBaseHandler(databaseName, "database Connection String");
            System.Data.Common.DbCommand dbCommand;
            // Column list, condition and order go to the schema's sp_select as SQL fragments; the
            // procedure builds the query from them.
            dbCommand = db.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            db.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);
            db.SetInParameter(dbCommand, "@para_column_name", DbType.String, ColValue);
            db.SetInParameter(dbCommand, "@para_condition_value", DbType.String, Condition);
            db.SetInParameter(dbCommand, "@para_order", DbType.String, Orderby);
            return db.FillDataTable(dbCommand);
        }
        public DataSet funReturnDataSet(string DBName, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DBName, "database Connection String");
            // The query is built as text from the arguments. For example, ColValue "a,b",
            // TableName "s.t", Condition "" and Orderby "a" give "select  a,b from s.t Order by
            // a".
            string sQry = "select  " + ColValue + " from " + TableName;
            // An empty Condition or Orderby leaves out the WHERE or ORDER BY clause.
            if (Condition != "")
            {
                sQry += " WHERE " + Condition;
            }
            if (Orderby != "")
            {
                sQry = sQry + " Order by " + Orderby;
            }
            System.Data.Common.DbCommand dbCommand = dbHandler.SetCommandText(sQry, CommandType.Text);
            return dbHandler.FillDataset(dbCommand);
        }

        public DataSet funReturnDataSet(string DBName, string TableName, string ColValue, string ccode, int mut_no, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DBName, "database Connection String");
            // Only ccode and mut_no are bound as parameters; the column list, table and order text
            // are joined into the SQL as given.
            string sQry = "select  " + ColValue + " from " + TableName + " Where ccode=@ccode and mut_no=@mut_no";
            if (Orderby != "")
            {
                sQry = sQry + " Order by " + Orderby;
            }
            DbCommand dbCommand = dbHandler.SetCommandText(sQry, CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@mut_no", System.Data.DbType.Int32, mut_no);
            dbHandler.SetInParameter(dbCommand, "@ccode", System.Data.DbType.String, ccode);
            return dbHandler.FillDataset(dbCommand);
        }

        public DataSet funReturnDataSet(string DBName,string schema, string ccode, int mut_no)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
            // Sellers are tagged 'S' and buyers 'B'. Each person is matched to holder_detail by
            // ccode and the three name parts, and the left join leaves aadhar_no null when no
            // holder matches.
            string sQry = "select  distinct a.fname,a.mname,a.lname,'S' as type,b.aadhar_no from " + schema + ".mut_kharedi_seller as a left join mhrorako_tel.holder_detail as b on a.ccode=b.ccode and a.fname=b.fname and a.mname=b.mname and a.lname=b.lname Where a.ccode=@ccode and a.mut_no=@mut_no union ";
            // UNION drops rows that appear in both halves, but a seller and a buyer with the same
            // name stay separate because their type values differ.
            sQry = sQry + "select distinct a.fname,a.mname,a.lname,'B' as type,b.aadhar_no from " + schema + ".mut_kharedi_buyer as a left join mhrorako_tel.holder_detail as b on a.ccode=b.ccode and a.fname=b.fname and a.mname=b.mname and a.lname=b.lname Where a.ccode=@ccode and a.mut_no=@mut_no";
            DbCommand dbCommand = dbHandler.SetCommandText(sQry, CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@mut_no", System.Data.DbType.Int32, mut_no);
            dbHandler.SetInParameter(dbCommand, "@ccode", System.Data.DbType.String, ccode);
            return dbHandler.FillDataset(dbCommand);
        }

        private static string SqlLiteral(string value)
        {
            // Null becomes '' and each single quote is doubled, so ab'c becomes 'ab''c', which SQL
            // reads back as the original text.
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
    }
}
