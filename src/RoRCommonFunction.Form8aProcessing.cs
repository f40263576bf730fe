/*
 * Provides database maintenance helpers for village land-record tables keyed by ccode, khata_no
 * and nine pin columns, plus a lookup of fixed Marathi report messages. Many methods take a
 * caller-owned DbCommand by ref, rewrite its CommandText and parameters, execute it and usually
 * clear the parameters again, so calls can run one after another on the same command and
 * connection. Others build their own DataBaseHandler from a named connection string and call
 * schema-qualified stored procedures such as sp_select and sp_delete. Table and schema names are
 * joined into the SQL text, while ccode, khata_no and pin values mostly travel as parameters
 * through SetInParameter and the private SetPinParameters helper.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using RoR_VercodeDuplicate;

namespace ClassLibrary1
{
    public partial class RoRCommonFunction
    {
        #region Public method

        /// <summary>
        /// Runs one parameterized delete per row in the first table of dsform8a, matching the ccode
        /// argument together with that row's khata_no and its nine pin columns; with three rows,
        /// three deletes run on the same command, and an empty table issues none. The row's own
        /// ccode column is not read.
        /// </summary>
        public void funDeleteForm8aRecords(string TableName, DataSet dsform8a, string ccode, ref DbCommand dbCommand)
        {
            // Delete Form 8 A

            foreach (DataRow dr in dsform8a.Tables[0].Rows)
            {
                // TableName is joined into the text as given, so it must name the table,
                // schema-qualified where needed.
                dbCommand.CommandText = "delete from " + TableName + " where ccode=@ccode and khata_no=@khata_no and pin=@pin and pin1=@pin1 and pin2=@pin2 and pin3=@pin3 and pin4=@pin4 and pin5=@pin5 and pin6=@pin6 and pin7=@pin7 and pin8=@pin8";
                dbCommand.CommandType = CommandType.Text;
                // Clearing before each row keeps the previous row's parameters from piling up on
                // the reused command under the same names.
                dbCommand.Parameters.Clear();
                this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
                this.SetInParameter(dbCommand, "@khata_no", DbType.String, Convert.ToString(dr["khata_no"]));
                // Adds @pin through @pin8 from the same row to match the nine placeholders above;
                // Convert.ToString turns a DBNull pin into an empty string, so such a row only
                // matches stored empty strings.
                SetPinParameters(dbCommand, dr);
                dbCommand.ExecuteNonQuery();
                // Leaves the command with no parameters so the next caller starts clean.
                dbCommand.Parameters.Clear();
            }
        }


        /// <summary>
        /// Removes every row of the village whose khata_no is the empty string; rows whose khata_no
        /// is NULL do not satisfy khata_no='' and stay.
        /// </summary>
        public void funDeleteBlankKhataform8a(string TableName, string ccode, ref DbCommand dbCommand)
        {
            // Delete Form 8 A
            dbCommand.CommandText = "delete from " + TableName + " where ccode=@ccode and khata_no=''";
            dbCommand.CommandType = CommandType.Text;
            dbCommand.Parameters.Clear();
            this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();

        }

        /// <summary>
        /// Sets village_select to 't' on all rows for ccode; no row count is returned, so a ccode
        /// with no rows passes silently.
        /// </summary>
        public void funUpdateVillageCensus(string TableName, ref DbCommand dbCommand, string ccode)
        {

            dbCommand.CommandText = "update " + TableName + " set village_select='t' where ccode=@ccode";
            dbCommand.CommandType = CommandType.Text;
            dbCommand.Parameters.Clear();
            this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();
        }

        /// <summary>
        /// For each row of dt, totals the dt_f7k rows that share its nine pin values and khata_no,
        /// skipping rows whose marked column is "Y", and writes the totals into dt's
        /// sum_total_area, sum_area, sum_assessment, sum_anne and sum_pai columns. dt is changed in
        /// place and the same instance is returned; no database call is made here.
        /// </summary>
        public DataTable funUpdateArea8aDS(string TableName, DataTable dt, DataTable dt_f7k, string ccode, ref DbCommand dbCommand)
        {


            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The five totals restart at zero for each dt row, so sums never carry over
                    // from one khata to the next.
                    decimal sum_total = 0;
                    decimal sum_area = 0;
                    decimal sum_ass = 0;
                    decimal sum_ane = 0;
                    decimal sum_pai = 0;

                    // Builds a DataTable.Select filter with each value in single quotes, so the
                    // match is on string equality of all ten columns.
                    DataRow[] result = dt_f7k.Select("pin='"+ Convert .ToString (dt.Rows [i]["pin"])+"' and pin1='"+ Convert.ToString(dt.Rows[i]["pin1"]) +"' and pin2='"+ Convert.ToString(dt.Rows[i]["pin2"]) +"' and pin3='"+ Convert.ToString(dt.Rows[i]["pin3"])+"' and pin4='"+ Convert.ToString(dt.Rows[i]["pin4"])+"' and pin5='"+ Convert.ToString(dt.Rows[i]["pin5"])+"' and pin6='"+ Convert.ToString(dt.Rows[i]["pin6"])+"' and pin7='"+ Convert.ToString(dt.Rows[i]["pin7"])+"' and pin8='"+ Convert.ToString(dt.Rows[i]["pin8"])+"' and khata_no='"+ Convert.ToString(dt.Rows[i]["khata_no"])+"'");
                    for (int j = 0; j < result.Length; j++)
                    {
                        {
                            DataRow row = result[j];

                            // Rows marked "Y" add nothing, but the totals are still written below.
                            // Example: an unmarked row with total_area_h 1.50 and potkharaba 0.20
                            // plus a marked row with 0.50 and 0.10 gives sum_total 1.70 and
                            // sum_area 1.50.
                            if (Convert.ToString(row["marked"]) != "Y")
                            {
                                // sum_total adds potkharaba to total_area_h while sum_area takes
                                // total_area_h alone; Convert.ToDecimal throws
                                // InvalidCastException if any of these columns holds DBNull on an
                                // unmarked row.
                                sum_total += Convert.ToDecimal(row["total_area_h"]) + Convert.ToDecimal(row["potkharaba"]);
                                sum_area += Convert.ToDecimal(row["total_area_h"]);
                                sum_ass += Convert.ToDecimal(row["assessment"]);
                                sum_ane += Convert.ToDecimal(row["anne"]);
                                sum_pai += Convert.ToDecimal(row["pai"]);
                            }

                            // Written after every matched row, so the last write holds the full
                            // totals; a dt row with no match in dt_f7k keeps whatever its sum
                            // columns held before.
                            dt.Rows[i]["sum_total_area"] = sum_total;
                            dt.Rows[i]["sum_area"] = sum_area;
                            dt.Rows[i]["sum_assessment"] = sum_ass;
                            dt.Rows[i]["sum_anne"] = sum_ane;
                            dt.Rows[i]["sum_pai"] = sum_pai;

                            // Commits the edits so dt's rows report Unchanged and a later adapter
                            // update would not send them.
                            dt.AcceptChanges();
                        }
                    }
                    
                }



            
            }


            return dt;
        }

        /// <summary>
        /// Deletes a village's rows from TableName, or every row when ccode is empty. For a table
        /// whose name after the schema dot is exactly form8a, rows with khata_no '500001' are kept.
        /// </summary>
        public void funDeleteccodedata(string TableName, string ccode, ref DbCommand dbCommand)
        {
            // Cleared up front so the unfiltered branch, which adds no parameter, does not send
            // leftovers from an earlier call.
            dbCommand.Parameters.Clear();
            if (ccode != "")
            {
                // When ccode is non-empty, TableName must be schema-qualified: with no dot, index
                // 1 does not exist and IndexOutOfRangeException is thrown before any SQL runs. The
                // comparison is case-sensitive, so "Form8a" takes the plain delete.
                if (TableName.Split('.')[1] == "form8a")
                {
                    dbCommand.CommandText = "delete from " + TableName + " where ccode=@ccode and khata_no<>'500001'";
                }
                else
                {
                    dbCommand.CommandText = "delete from " + TableName + " where ccode=@ccode";
                }
                // Only the filtered text names @ccode, so this is the only branch that adds a
                // parameter.
                this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
            }
            else
                dbCommand.CommandText = "delete from " + TableName;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();
        }


        /// <summary>
        /// Deletes one khata of one village; passing khata_no '500001' matches nothing because the
        /// extra condition excludes that value.
        /// </summary>
        public void funDeleteKhata_No_Data(string TableName, string ccode, string khata_no, ref DbCommand dbCommand)
        {
            dbCommand.CommandText = "delete from " + TableName + " where ccode=@ccode" +
                " and khata_no=@khata_no and khata_no<>'500001'";
            dbCommand.CommandType = CommandType.Text;
            dbCommand.Parameters.Clear();
            this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
            this.SetInParameter(dbCommand, "@khata_no", DbType.String, khata_no);
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();
        }

        /// <summary>
        /// Copies a village's rows from fromTableName into InTableName with insert ... select *, so
        /// both tables need the same columns in the same order; an empty ccode copies the whole
        /// source table.
        /// </summary>
        public void funInsertform7_khata_village_wise(string InTableName, string fromTableName, string ccode, ref DbCommand dbCommand)
        {
            if (ccode != "")
            {
                dbCommand.CommandText = "insert into " + InTableName + " select * from " + fromTableName +
              " where ccode=@ccode";
                // Parameters are cleared only in the filtered branch; on the empty-ccode path any
                // parameters already on the command stay attached while the unfiltered text runs.
                dbCommand.Parameters.Clear();
                this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
            }
            else
                dbCommand.CommandText = "insert into " + InTableName + " select * from " + fromTableName;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();
        }

        /// <summary>
        /// Same copy as above narrowed to one khata_no; when ccode is empty the khata_no argument
        /// is ignored and every source row is copied.
        /// </summary>
        public void funInsertform7_khata_villageAndKhata_wise(string InTableName, string fromTableName, string ccode, string khata_no, ref DbCommand dbCommand)
        {
            if (ccode != "")
            {
                dbCommand.CommandText = "insert into " + InTableName + " select * from " + fromTableName +
              " where ccode=@ccode and khata_no=@khata_no";
                dbCommand.Parameters.Clear();
                this.SetInParameter(dbCommand, "@ccode", DbType.String, ccode);
                this.SetInParameter(dbCommand, "@khata_no", DbType.String, khata_no);
            }
            else
                dbCommand.CommandText = "insert into " + InTableName + " select * from " + fromTableName;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();
        }

        /// <summary>
        /// Insert formtable village wise ,but tableName should be prefixed with schemename. In that case this function is useful i.e for Mutation
        /// </summary>
        /// <param name="InTableName"></param>
        /// <param name="fromTableName"></param>
        /// <param name="condition"></param>
        /// <param name="dbCommand"></param>


        public void funInsertformTable(string InTableName, string fromTableName, string condition, ref DbCommand dbCommand)
        {
            // condition is appended after where unchanged and run as SQL text; any parameters it
            // names must already be on dbCommand, since this method neither adds nor clears
            // parameters.
            dbCommand.CommandText = "insert into " + InTableName + " select * from " + fromTableName +
              " where " + condition;

            dbCommand.CommandType = CommandType.Text;
            dbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates total_area_h and potkharaba from each row of dt on the matching row in
        /// tablename, found by khata_no, anne, pai, ccode and the nine pins, skipping rows whose
        /// khata_type is '1'. n is overwritten per row, so the return is the last update's count,
        /// or 0 when dt is empty; three rows affecting 1, 0 and 2 rows return 2.
        /// </summary>
        public int funUpdate_form7khata_area(string database, string tablename, DataTable dt, ref DbCommand dbCommand)
        {
            int n = 0;

            foreach (DataRow dr in dt.Rows)
            {
                dbCommand.CommandText = "update " + tablename + " set total_area_h=@total_area_h,potkharaba=" + Convert.ToDouble(dr["potkharaba"]) + " where khata_no=@khata_no and anne=@anne and pai=@pai and ccode=@ccode and pin=@pin and pin1=@pin1 and pin2=@pin2 and pin3=@pin3 and pin4=@pin4 and pin5=@pin5" +
                    " and pin6=@pin6 and pin7=@pin7 and pin8=@pin8 and khata_type<>'1'";
                // Cleared per row so each update carries only its own fourteen parameters: five
                // named values plus nine pins.
                dbCommand.Parameters.Clear();
                this.SetInParameter(dbCommand, "@total_area_h", DbType.Decimal, Convert.ToDecimal(dr["total_area_h"]));
                this.SetInParameter(dbCommand, "@khata_no", DbType.String, Convert.ToString(dr["khata_no"]));
                this.SetInParameter(dbCommand, "@anne", DbType.Decimal, Convert.ToDecimal(dr["anne"]));
                this.SetInParameter(dbCommand, "@pai", DbType.Decimal, Convert.ToDecimal(dr["pai"]));
                this.SetInParameter(dbCommand, "@ccode", DbType.String, Convert.ToString(dr["ccode"]));
                SetPinParameters(dbCommand, dr);
                n = dbCommand.ExecuteNonQuery();
            }
            dbCommand.Parameters.Clear();
            return n;
        }

        /// <summary>
        /// Calls the schema's sp_delete_insert_em procedure with the full table name and a
        /// condition string, returning what DataBaseHandler.ExecuteNonQueryOnConnection reports.
        /// Parameters are added without clearing first, so dbCommand should arrive with none.
        /// </summary>
        public int funDeleteInsertRecordUsingSP(string databaseName, string TableName, string Condition, ref DbCommand dbCommand)
        {
            int n = 0;

            // The schema is the text before the first dot: "ab.form8a" runs
            // "ab.sp_delete_insert_em"; a name with no dot is used whole as the schema part.
            dbCommand.CommandText = TableName.Split('.')[0] + ".sp_delete_insert_em";


            dbCommand.CommandType = CommandType.StoredProcedure;


            this.SetInParameter(dbCommand, "@para_table_name", DbType.String, TableName);

 



            this.SetInParameter(dbCommand, "@para_condition_column", DbType.String, Condition);

            // @para_id is registered as an Int32 output; its value is not read back here and the
            // clear below discards it.
            this.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

            n = DataBaseHandler.ExecuteNonQueryOnConnection(dbCommand);
            dbCommand.Parameters.Clear();

            return n;
        }

        /// <summary>
        /// Fills the village_name column of each dt row from the schema's m_village_census table by
        /// matching ccode, and returns the same dt instance. The census is read once in full,
        /// ordered by village_name, through sp_select on the Tahsil connection, then matched in
        /// memory.
        /// </summary>
        public DataTable funUpdateDS(string DataBaseName, string SchemaName, DataTable dt)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "Tahsil Connection String");
            DbCommand dbDSCommand;
            dbDSCommand = dbHandler.SetCommandText(SchemaName + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbDSCommand, "@para_table_name", DbType.String, SchemaName + ".m_village_census");
            dbHandler.SetInParameter(dbDSCommand, "@para_column_name", DbType.String, "*");
            dbHandler.SetInParameter(dbDSCommand, "@para_condition_value", DbType.String, "");
            dbHandler.SetInParameter(dbDSCommand, "@para_order", DbType.String, "village_name");
            DataSet ds = dbHandler.FillDataset(dbDSCommand);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // If several census rows share a ccode, the last one wins; if none match,
                // village_name keeps its old value.
                DataRow[] rw = ds.Tables[0].Select("ccode='" + Convert.ToString(dt.Rows[i]["ccode"]) + "'");

                foreach (DataRow drnew in rw)
                {
                    dt.Rows[i]["village_name"] = Convert.ToString(drnew["village_name"]);
                    // AcceptChanges marks the row Unchanged after each assignment, so the returned
                    // table carries no pending edits.
                    dt.AcceptChanges();
                }
            }
            return dt;
        }


        /// <summary>
        /// Create Structure for Select Row Query at Server.
        /// </summary>
        /// <param name="ddl"></param>
        /// <param name="TableName"></param>
        /// <param name="ColValue"></param>
        /// <param name="Condition"></param>
        /// <param name="Orderby"></param>

        public void funSetDropDownListLinkageDB(ref DropDownList ddl, string TableName, string ColValue, string Condition, string Orderby)
        {
            // Always reads through rcis_uni.sp_select on the LRSRO connection, whatever schema
            // TableName carries.
            DataBaseHandler dbHandler = new DataBaseHandler("LRSRO Connection String");
            DbCommand dbcmd = dbHandler.SetCommandText("rcis_uni.sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbcmd, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbcmd, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbcmd, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbcmd, "@para_order", DbType.String, Orderby);
            DataSet ds = dbHandler.FillDataset(dbcmd);
            ddl.DataSource = ds.Tables[0].DefaultView;
            // The first column becomes item values and the second the display text; Columns[1]
            // throws IndexOutOfRangeException when only one column comes back.
            ddl.DataValueField = ds.Tables[0].Columns[0].ColumnName;
            ddl.DataTextField = ds.Tables[0].Columns[1].ColumnName;
            ddl.DataBind();
            // Inserted after DataBind so binding does not wipe it; the string overload gives the
            // placeholder the same text and value, and selecting index 0 makes it the default
            // choice.
            ddl.Items.Insert(0, "--निवडा--");
            ddl.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies only ccode and the nine pin columns from fromTableName into InTableName on its
        /// own connection built from databaseName, for one village or, with an empty ccode, for all
        /// rows; other columns of InTableName get their defaults or NULL.
        /// </summary>
        public void funInsertfbefore(string databaseName, string InTableName, string fromTableName, string ccode)
        {

            DataBaseHandler dbHandler = new DataBaseHandler(databaseName, "database Connection String");
            // Source columns are listed in the same order as target columns, so each value lands
            // in its namesake.
            string strcommand = "insert into " + InTableName + " (ccode,pin,pin1,pin2,pin3,pin4,pin5,pin6,pin7,pin8) select ccode,pin,pin1,pin2,pin3,pin4,pin5,pin6,pin7,pin8 from " + fromTableName;
            DbCommand obCommand;


            if (ccode != "")
            {
                strcommand += " where ccode=@ccode";

            }


            obCommand = dbHandler.SetCommandText(strcommand, CommandType.Text);
            // Tests the same condition as above so the @ccode parameter exists exactly when the
            // where clause names it.
            if (ccode != "")
            {
                dbHandler.SetInParameter(obCommand, "@ccode", DbType.String, ccode);
            }
            dbHandler.ExecuteNonQuery(obCommand);

        }

        #region Rollback Function

        /// <summary>
        /// Deletes the verification rows for one mutation, identified by ccode and mut_no, from
        /// seven tables in the listed order through the schema's sp_delete, each on a fresh command
        /// from the Mutation connection.
        /// </summary>
        public void funcRollBackEntry_verify(string DataBaseName, string SchemaName, string ccode, int mut_no)////for verify Children
        {
            DataBaseHandler dbHandlerMutation = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            string[] tableName = { "verify_mutregister", "verify_mut_kharedi", "verify_mut_kharedi_seller", "verify_mut_kharedi_buyer", "verify_mut_kharedi_buyer_khata", "verify_mut_kharedi_seller_khata", "preview_comments" };

            for (int i = 0; i < tableName.Length; i++)
            {
                // A new command per table keeps one delete's parameters from reaching the next;
                // the Parameters.Clear afterward only tidies that finished command.
                DbCommand dbCommand = dbHandlerMutation.SetCommandText(SchemaName + ".sp_delete", CommandType.StoredProcedure);
                dbHandlerMutation.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                // The condition travels as text: ccode goes through SqlLiteral and mut_no, an int,
                // is written as digits, so mut_no 42 ends the text with "and mut_no=42".
                dbHandlerMutation.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no);
                dbHandlerMutation.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

                dbHandlerMutation.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }


        /// <summary>
        /// Same rollback as funcRollBackEntry_verify except that preview_comments is not in the
        /// list, so six tables are cleared and the mutation's preview comments remain.
        /// </summary>
        public void funcRollBackEntry_verify_reentry(string DataBaseName, string SchemaName, string ccode, int mut_no)////for verify Children
        {
            DataBaseHandler dbHandlerMutation = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
            string[] tableName = { "verify_mutregister", "verify_mut_kharedi", "verify_mut_kharedi_seller", "verify_mut_kharedi_buyer", "verify_mut_kharedi_buyer_khata", "verify_mut_kharedi_seller_khata" };

            for (int i = 0; i < tableName.Length; i++)
            {
                DbCommand dbCommand = dbHandlerMutation.SetCommandText(SchemaName + ".sp_delete", CommandType.StoredProcedure);
                dbHandlerMutation.SetInParameter(dbCommand, "@para_table_name", DbType.String, SchemaName + "." + tableName[i]);
                dbHandlerMutation.SetInParameter(dbCommand, "@para_condition_column", DbType.String, "ccode=" + SqlLiteral(ccode) + " and mut_no=" + mut_no);
                dbHandlerMutation.SetOutParameter(dbCommand, "@para_id", DbType.Int32, 0);

                dbHandlerMutation.ExecuteNonQuery(dbCommand);
                dbCommand.Parameters.Clear();
            }
        }

        #endregion

        /// <summary>
        /// This function returns the exact message values to print in report
        /// </summary>
        /// <param name="msgValue">message key, as defined in the case statement</param>
        /// <returns>Returns the messages which needs to be displayed in various reports</returns>
        public string funReturnMessageValue(string msgValue)
        {
            // Starts empty, so an unknown key, including null, falls to default and returns "".
            string strMessage = "";
            switch (msgValue)
            {
                // The three DBA Tool keys wrap their text in leading and trailing newlines; among
                // the numbered report keys, reports 1, 3 and 10 add a trailing newline and the
                // rest add none, so spacing between concatenated messages depends on which keys
                // appear.
                case "AllDup":

                    strMessage += "\n" + "डेटा दुरुस्ती आज्ञावली एक्सटेंडेड (DBA Tool)  -\n सर्व कॉलम डुप्लीकेट असलेल्या नोंदी मध्ये त्रुटी असल्यामुळे या सर्व्हे क्रमांकवर इ-फ़ेरफ़ार घेण्याआधी योग्य ती दुरुस्ती करावी याची नोंद घ्यावी !!!" + "\n";
                    break;

                case "PKDup":

                    strMessage += "\n" + "डेटा दुरुस्ती आज्ञावली एक्सटेंडेड (DBA Tool)  -\n फ़क्त प्रायमरी कॉलम डुप्लीकेट असलेल्या नोंदीं मध्ये त्रुटी असल्यामुळे या सर्व्हे क्रमांकवर इ-फ़ेरफ़ार घेण्याआधी योग्य ती दुरुस्ती करावी याची नोंद घ्यावी !!!" + "\n";
                    break;

                case "DI":
                    strMessage += "\n" + "डेटा दुरुस्ती आज्ञावली एक्सटेंडेड (DBA Tool)  -\n डेटा टेबल्स इंटेग्रिटी मध्ये त्रुटी असल्यामुळे या सर्व्हे क्रमांकवर इ-फ़ेरफ़ार घेण्याआधी योग्य ती दुरुस्ती करावी याची नोंद घ्यावी !!!" + "\n";
                    break;

                // Keys from here on are Marathi labels and must match the caller's text exactly,
                // including the spaces around the hyphen and the Devanagari digits.
                case "अहवाल - १":
                    strMessage += "प्रतिबंधीत सर्व्हे / गट क्रमांक अहवाल - १ (७ वरील एकुण क्षेत्र व ७/१२ वरील खात्यांच्या एकुण क्षेत्रांचा फ़रक) मध्ये त्रुटी असल्यामुळे जमाबंदी आयुक्त कार्यालय यांचे परिपत्रक क्र./रा.भू.अ.आ.का.४/डे.दु.आ./प्र.क्र. १७/२०१४ दि. २३/०७/२०१४ अन्वये हा सर्व्हे क्रमांक इ-फ़ेरफ़ार घेण्यासाठी सध्य: प्रतिबंधीत आहे सबब हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर घेता येनार नाही याची नोद घ्यावी !!!" + "\n";
                    break;
                case "अहवाल - २":
                    strMessage += "सुचना:- अहवाल - २ (Village Processing) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - ३":
                    strMessage += "प्रतिबंधीत सर्व्हे / गट क्रमांक अहवाल - ३ (गाव नमुना १ व ७ मधील क्षेत्रांचा फ़रक) मध्ये त्रुटी असल्यामुळे जमाबंदी आयुक्त कार्यालय यांचे परिपत्रक क्र./रा.भू.अ.आ.का.४/डे.दु.आ./प्र.क्र. १७/२०१४ दि. २३/०७/२०१४ अन्वये हा सर्व्हे क्रमांक इ-फ़ेरफ़ार घेण्यासाठी सध्य: प्रतिबंधीत आहे सबब हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर घेता येनार नाही याची नोद घ्यावी !!!" + "\n";
                    break;
                case "अहवाल - ४":
                    strMessage += "सुचना:- अहवाल - ४ (७ वरील एकुण क्षेत्र व जिरायत,बागायत,इत्यादी क्षेत्रांचा फ़रक) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - ५":
                    strMessage += "सुचना:- अहवाल - ५ (७/१२ व खाता रजिस्टर मधील नावांचा फ़रक) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - ६":
                    strMessage += "सुचना:- अहवाल - ६ (चुकीच्या पद्धतीने भरलेली खातेदारांची नावे) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - ७":
                    strMessage += "सुचना:- अहवाल - ७ (चुकीचे निवडलेले खाता प्रकार) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - ८":
                    strMessage += "सुचना:- अहवाल - ८ (फ़ेरफ़ार क्र. नसलेल्या कब्जेदारांची नावे) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - ९":
                    strMessage += "सुचना:- अहवाल - ९ (चुकीच्या पद्धतीने भरलेले सर्व्हे क्र.) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - १०":
                    strMessage += "सुचना:- अहवाल - १० (१६ आणे हून जास्त आणेवारी असलेले सर्व्हे क्र.) मध्ये त्रुटी असल्यामुळे जमाबंदी आयुक्त कार्यालय यांचे परिपत्रक क्र./रा.भू.अ.आ.का.४/डे.दु.आ./प्र.क्र. १७/२०१४ दि. २३/०७/२०१४ अन्वये हा सर्व्हे क्रमांक इ-फ़ेरफ़ार घेण्यासाठी सध्य: प्रतिबंधीत आहे सबब हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर घेता येनार नाही याची नोद घ्यावी !!!" + "\n";
                    break;
                case "अहवाल - ११":
                    strMessage += "सुचना:- अहवाल - ११ (इतर आधिकारात नोंदीचा प्रकार निवडलेला नाही) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - १२":
                    strMessage += "सुचना:- अहवाल - १२ (फ़ेरफ़ार क्र.नसलेल्या इतर अधिकारांच्या नोंदी) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - १३":
                    strMessage += "सुचना:- अहवाल - १३ (भुधारणा पद्धती साठी प्रकार निवडलेला नाही) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "अहवाल - १४":
                    strMessage += "सुचना:- अहवाल - १४ (७ भरलेला आहे पण १२ भरलेला नाही) मध्ये त्रुटी आहे तथापी हा फ़ेरफ़ार या सर्व्हे / गट क्रमांकावर व्यवस्थीतरित्या प्रमाणीत होइल असे सांगता येणार नाही. तथापी संबंधित त्रुटी दुरुस्त करुन फ़ेरफ़ार घेणे उपयुक्त आहे. मात्र हा फ़ेरफ़ार घेण्यास सदर सर्व्हे / गट क्रमांक प्रतिबंधीत नाही याची नोंद घ्यावी !!!";
                    break;
                case "क्षेत्र तफावत":
                    strMessage += "सुचना:- सदर सर्व्हे क्रमांकावर  ७ वरील व खातेदारारांच्या समोरील क्षेत्रा मध्ये तफावत असल्यामुळे प्रथम क्षेत्राची दुरुस्ती ODC मधून करून मग फेरफार घ्यावा !!!";
                    break;
                default: break;
            }

            return strMessage;
        }



        /// <summary>
        /// Runs the sp_select of TableName's schema on the Linkage connection and returns
        /// DataBaseHandler.ExecuteScalar's int; what an empty result yields depends on that
        /// handler.
        /// </summary>
        public int funReturnSingleValueInteger(string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler dbHandler = new DataBaseHandler("Linkage Connection String1");
            DbCommand dbcmd = dbHandler.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            dbHandler.SetInParameter(dbcmd, "@para_table_name", DbType.String, TableName);
            dbHandler.SetInParameter(dbcmd, "@para_column_name", DbType.String, ColValue);
            dbHandler.SetInParameter(dbcmd, "@para_condition_value", DbType.String, Condition);
            dbHandler.SetInParameter(dbcmd, "@para_order", DbType.String, Orderby);
            int value = dbHandler.ExecuteScalar(dbcmd);
            return value;
        }
        #endregion
        #region Private members

        private void SetPinParameters(DbCommand dbCommand, DataRow dr)
        {
            string[] pins = { "pin", "pin1", "pin2", "pin3", "pin4", "pin5", "pin6", "pin7", "pin8" };
            foreach (string pin in pins)
            {
                this.SetInParameter(dbCommand, "@" + pin, DbType.String, Convert.ToString(dr[pin]));
            }
        }

        /// <summary>
        /// Field initializers create these helpers with every RoRCommonFunction instance.
        /// </summary>
        private RoRCommonFunc func = new RoRCommonFunc();
        private RoR_VercodeDuplicate.RoRcommonfunedit objclscommonfunedit = new RoR_VercodeDuplicate.RoRcommonfunedit();
        private Regex regex = new Regex("[~#$%^*<>_+|\"?`;'[\\]]+=!");

        #endregion
    }
}
