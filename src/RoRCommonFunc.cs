/*
 * Wraps database calls made through DataBaseHandler: loading a grid via a schema's sp_select
 * procedure, reading one scalar, storing signed data with a village code and nine pin parts,
 * deleting one entry's rows across fixed table lists, and testing whether a khata counts as dead.
 * Procedure and table names are built by putting a schema name in front, and filters travel as SQL
 * condition strings. Each value this class places inside quotes in such a string is first passed
 * through EscapeSqlText. funcRollBackEntry calls funReturnSingleValue to find the login id it
 * sends with each delete. The class has no fields, so calls share no state.
 */
using Npgsql;
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using RoR_VercodeDuplicate;


namespace ClassLibrary1
{
    public class RoRCommonFunc
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned as null rather than throwing.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Selects from TableName through a stored procedure named after TableName's schema prefix,
        /// binds the first result table to the grid, and returns the whole DataSet to the caller.
        /// </summary>
        public DataSet funSetGridList(string databaseName, ref System.Web.UI.WebControls.GridView gdv, string TableName, string ColValue, string Condition, string Orderby)
        {
            DataBaseHandler objdb = new DataBaseHandler(databaseName, "database Connection String");
            // The procedure name comes from the text before the first dot, so "abc.m_village"
            // calls "abc.sp_select"; a name with no dot yields "m_village.sp_select".
            DbCommand objcmd = objdb.SetCommandText(TableName.Split('.')[0] + ".sp_select", CommandType.StoredProcedure);
            objdb.SetInParameter(objcmd, "@para_table_name", DbType.String, TableName);
            objdb.SetInParameter(objcmd, "@para_column_name", DbType.String, ColValue);
            objdb.SetInParameter(objcmd, "@para_condition_value", DbType.String, Condition);
            objdb.SetInParameter(objcmd, "@para_order", DbType.String, Orderby);
            DataSet ds = objdb.FillDataset(objcmd);
            // The grid is bound only when rows came back; on null, no tables or zero rows it keeps
            // whatever it showed before, and the DataSet is still returned.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                gdv.DataSource = ds.Tables[0].DefaultView;
                gdv.DataBind();

            }
            return ds;
        }

        /// <summary>
        /// Reads day-first text first, so input with day 31 and month 01 gives January 31; other
        /// text falls back to a culture-dependent parse.
        /// </summary>
        public DateTime convertToMMDDYYY(string strDate)
        {
            string dt = strDate;
            DateTime date;
            if (DateTime.TryParseExact(dt, "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out date))
            {
                 dt = date.ToString("MM/dd/yyyy");
            }
            else
            {
                 // If this parse also fails, date holds DateTime.MinValue, which is what the
                 // caller gets back.
                 DateTime.TryParse(dt, out date);
            }
            return date;
        }

        /// <summary>
        /// Sends signed data, the village code, a sevarth id and nine pin parts to the schema's
        /// insert_ror_bulk_sign_data procedure in one call; every value goes as a string and
        /// nothing is read back.
        /// </summary>
        public void InsertBulkROR(string db, string schema,
        string signddt, string villagecode,
         string pn,
         string pn1,
         string pn2,
         string pn3,
         string pn4,
         string pn5,
         string pn6,
         string pn7,
         string pn8,
         string sevarth
         )
        {
            // Uses the same connection key as the other write and delete methods, which differs
            // from the one funSetGridList uses.
            DataBaseHandler objdb = new DataBaseHandler(db, "LRSRO Connection StringMutation");
            DbCommand objcmd = objdb.SetCommandText(schema + ".insert_ror_bulk_sign_data", CommandType.StoredProcedure);


            objdb.SetInParameter(objcmd, "@para_ccode", DbType.String, villagecode);

            objdb.SetInParameter(objcmd, "@p_sevarth_id", DbType.String, sevarth);
            objdb.SetInParameter(objcmd, "@p_signed_data", DbType.String, signddt);


            objdb.SetInParameter(objcmd, "@para_pin", DbType.String, pn);
            objdb.SetInParameter(objcmd, "@para_pin1", DbType.String, pn1);
            objdb.SetInParameter(objcmd, "@para_pin2", DbType.String, pn2);
            objdb.SetInParameter(objcmd, "@para_pin3", DbType.String, pn3);
            objdb.SetInParameter(objcmd, "@para_pin4", DbType.String, pn4);
            objdb.SetInParameter(objcmd, "@para_pin5", DbType.String, pn5);
            objdb.SetInParameter(objcmd, "@para_pin6", DbType.String, pn6);
            objdb.SetInParameter(objcmd, "@para_pin7", DbType.String, pn7);
            objdb.SetInParameter(objcmd, "@para_pin8", DbType.String, pn8);

            objdb.ExecuteNonQuery(objcmd);


        }
        
            /// <summary>
            /// Builds a select of ColValue from TableName with the given condition and order, and
            /// returns the first value as a string; funcRollBackEntry uses it to read a username.
            /// </summary>
            public string funReturnSingleValue(string databaseName, string TableName, string ColValue, string Condition, string Orderby)
            {
                DataBaseHandler objdb = new DataBaseHandler(databaseName, "LRSRO Connection StringMutation");
          
                DbCommand objcmd = objdb.SelectCommandText(TableName, ColValue, Condition, Orderby);
                return objdb.ExecuteScalarstring(objcmd);
                
            }

            /// <summary>
            /// Deletes one entry, found by ccode and mut_no, from four tables by calling the
            /// schema's sp_delete_em once per table, in array order, passing the officer's username
            /// as the login id.
            /// </summary>
            public void funcRollBackEntry(string DataBaseName, string SchemaName, string ccode, int mut_no)
            {
                ccode = EscapeSqlText(ccode);
                DataBaseHandler objdb = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
                // Takes the username of the row with this ccode and user_type '1'; that value is
                // passed unchanged as @para_login_id on each delete below.
                string username = funReturnSingleValue(DataBaseName, SchemaName + ".m_officermast", "username", "ccode='" + ccode + "' and user_type='1'", "");

                string[] table = { "mutregister", "mut_kharedi", "mut_kharedi_seller", "mut_kharedi_buyer" };
                for (int i = 0; i < table.Length; i++)
                {
                    DbCommand objcmd = objdb.SetCommandText(SchemaName + ".sp_delete_em", CommandType.StoredProcedure);
                    objdb.SetInParameter(objcmd, "@para_table_name", DbType.String, SchemaName + "." + table[i]);
                    // mut_no is an int, so it is added without quotes, e.g. ccode='123' and
                    // mut_no=45.
                    objdb.SetInParameter(objcmd, "@para_condition_column", DbType.String, "ccode='" + ccode + "' and mut_no=" + mut_no);
                    objdb.SetInParameter(objcmd, "@para_login_id", DbType.String, username);
                    objdb.SetInParameter(objcmd, "@para_app_name", DbType.String, "eMutation");
                    objdb.SetOutParameter(objcmd, "@para_id", DbType.Int32, 0);
                  
                    objdb.ExecuteNonQuery(objcmd);
                    // Each pass builds its command afresh with SetCommandText and then clears its
                    // parameters after running.
                    objcmd.Parameters.Clear();
                
                }
                
            }

            /// <summary>
            /// Deletes one entry from seven verify-stage tables, preview_comments among them,
            /// through sp_delete; unlike funcRollBackEntry it sends no login id or app name.
            /// </summary>
            public void funcRollBackEntry_verify(string DataBaseName, string SchemaName, string ccode, string mut_no)
            {
                ccode = EscapeSqlText(ccode);
                DataBaseHandler objdb = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
                string[] table = { "verify_mutregister", "verify_mut_kharedi", "verify_mut_kharedi_seller", "verify_mut_kharedi_buyer", "verify_mut_kharedi_buyer_khata", "verify_mut_kharedi_seller_khata", "preview_comments" };
                for (int i = 0; i < table.Length; i++)
                {
                    DbCommand objcmd = objdb.SetCommandText(SchemaName + ".sp_delete", CommandType.StoredProcedure);
                    objdb.SetInParameter(objcmd, "@para_table_name", DbType.String, SchemaName + "." + table[i]);
                    // Here mut_no is a string, so it is escaped and quoted, e.g. ccode='123' and
                    // mut_no='45'.
                    objdb.SetInParameter(objcmd, "@para_condition_column", DbType.String, "ccode='" + ccode + "' and mut_no='" + EscapeSqlText(mut_no) + "'");
                   
                    objdb.SetOutParameter(objcmd, "@para_id", DbType.Int32, 0);
                    objdb.ExecuteNonQuery(objcmd);
                    objcmd.Parameters.Clear();
               }
         }

         /// <summary>
         /// Same deletes as funcRollBackEntry_verify, except that preview_comments is left out, so
         /// comments on the entry are kept while its six verify tables are cleared.
         /// </summary>
         public void funcRollBackEntry_verify_reentry(string DataBaseName, string SchemaName, string ccode, string mut_no)
         {
                ccode = EscapeSqlText(ccode);
                DataBaseHandler objdb = new DataBaseHandler(DataBaseName, "LRSRO Connection StringMutation");
                string[] table = { "verify_mutregister", "verify_mut_kharedi", "verify_mut_kharedi_seller", "verify_mut_kharedi_buyer", "verify_mut_kharedi_buyer_khata", "verify_mut_kharedi_seller_khata" };
                for (int i = 0; i < table.Length; i++)
                {
                    DbCommand objcmd = objdb.SetCommandText(SchemaName + ".sp_delete", CommandType.StoredProcedure);
                    objdb.SetInParameter(objcmd, "@para_table_name", DbType.String, SchemaName + "." + table[i]);
                    objdb.SetInParameter(objcmd, "@para_condition_column", DbType.String, "ccode='" + ccode + "' and mut_no='" + EscapeSqlText(mut_no) + "'");
                    objdb.SetOutParameter(objcmd, "@para_id", DbType.Int32, 0);
                    objdb.ExecuteNonQuery(objcmd);
                    objcmd.Parameters.Clear();
               }
         }
         
        /// <summary>
        /// Returns true when every row for this khata is marked 'Y' or its summed area is zero.
        /// PREVIEW reads pre_form7_khata and any other reportType reads form7_khata, with the same
        /// filter on ccode, the nine pin parts and khata_no.
        /// </summary>
        public bool funCheckDeadKhata(string DataBaseName, string SchemaName, string ccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string khata_no,string reportType)
        {
            ccode = EscapeSqlText(ccode); pin = EscapeSqlText(pin); pin1 = EscapeSqlText(pin1); pin2 = EscapeSqlText(pin2); pin3 = EscapeSqlText(pin3);
            pin4 = EscapeSqlText(pin4); pin5 = EscapeSqlText(pin5); pin6 = EscapeSqlText(pin6); pin7 = EscapeSqlText(pin7); pin8 = EscapeSqlText(pin8); khata_no = EscapeSqlText(khata_no);

            int total = 0;
            int marked = 0;
            bool zero_area = false;
            bool equal_mark = false;
            // Each query is run through RoRcommonfun with the database name, not through
            // DataBaseHandler directly.
            RoRcommonfun rorCommon = new RoRcommonfun();
            DataSet ds;
            if (reportType == "PREVIEW")
            {
                total = rorCommon.funReturnSingleValueInt(DataBaseName, SchemaName + ".pre_form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'   ", "");
                marked = rorCommon.funReturnSingleValueInt(DataBaseName, SchemaName + ".pre_form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"' and    marked='Y' ", "");
                // In preview the area sum covers total_area_h plus potkharaba, and anne plus pai
                // go to a separate anepai column; only area is tested below.
                ds = rorCommon.funReturnDataSet(DataBaseName, SchemaName + ".pre_form7_khata", "sum( total_area_h +potkharaba) as area  , sum( anne +pai) as  anepai ", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'  ", "");
            }
            else
            {
                total = rorCommon.funReturnSingleValueInt(DataBaseName, SchemaName + ".form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'   ", "");
                marked = rorCommon.funReturnSingleValueInt(DataBaseName, SchemaName + ".form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"' and    marked='Y' ", "");
                // Outside preview anne and pai are added into area itself, so an area of 0 needs
                // all four columns to total 0.
                ds = rorCommon.funReturnDataSet(DataBaseName, SchemaName + ".form7_khata", "sum( total_area_h +potkharaba+anne +pai) as area  ", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'  ", "");
            }
            // equal_mark is set only when both counts are non-zero and equal, e.g. 3 and 3 gives
            // true, 3 and 2 gives false, and 0 rows leaves it false.
            if (total != 0 && marked != 0)
            {
                if (total == marked) equal_mark = true;
                else equal_mark = false;
            }
            // Expects the DataSet to hold at least one table. A sum over no matching rows comes
            // back as NULL, so zero_area stays false, and a khata with no rows returns false.
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["area"] != DBNull.Value)
            {

                // Example: total 3, marked 2, area 0 gives zero_area true, and the method returns
                // true on area alone.
                if (Convert.ToDecimal(ds.Tables[0].Rows[0]["area"]) == 0) zero_area = true;
                else zero_area = false;
            }
            if ((equal_mark || (zero_area)))
            {

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same dead-khata test as the overload above, but it takes no database name; each of the
        /// three queries goes through RoRcommonfunedit with the caller's DbCommand passed by
        /// reference, so the caller supplies the command they run on.
        /// </summary>
        public bool funCheckDeadKhata(string SchemaName, string ccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string khata_no, string reportType, ref DbCommand dbcommand)
        {
            ccode = EscapeSqlText(ccode); pin = EscapeSqlText(pin); pin1 = EscapeSqlText(pin1); pin2 = EscapeSqlText(pin2); pin3 = EscapeSqlText(pin3);
            pin4 = EscapeSqlText(pin4); pin5 = EscapeSqlText(pin5); pin6 = EscapeSqlText(pin6); pin7 = EscapeSqlText(pin7); pin8 = EscapeSqlText(pin8); khata_no = EscapeSqlText(khata_no);

            int total = 0;
            int marked = 0;
            bool zero_area = false;
            bool equal_mark = false;
            RoRcommonfunedit rorCommon = new RoRcommonfunedit();
            DataSet ds;
            if (reportType == "PREVIEW")
            {
                // Each call gets the same dbcommand reference, so any change RoRcommonfunedit
                // makes to it carries into the next query and back to the caller.
                total = rorCommon.funReturnSingleValueInt( SchemaName + ".pre_form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'   ", "", ref dbcommand);
                marked = rorCommon.funReturnSingleValueInt( SchemaName + ".pre_form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"' and    marked='Y' ", "", ref dbcommand);
                ds = rorCommon.funReturnDataSet( SchemaName + ".pre_form7_khata", "sum( total_area_h +potkharaba) as area  , sum( anne +pai) as  anepai ", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'  ", "", ref dbcommand);
            }
            else
            {
                total = rorCommon.funReturnSingleValueInt( SchemaName + ".form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'   ", "", ref dbcommand);
                marked = rorCommon.funReturnSingleValueInt(  SchemaName + ".form7_khata", "count(*)", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"' and    marked='Y' ", "", ref dbcommand);
                ds = rorCommon.funReturnDataSet(  SchemaName + ".form7_khata", "sum( total_area_h +potkharaba+anne +pai) as area  ", @"ccode   = '" + ccode + @"' and pin =  '" + pin + @"' and pin1 = '" + pin1 + @"' and pin2 = '" + pin2 + @"' and pin3 = '" + pin3 + @"' and pin4 = '" + pin4 + @"' and pin5 = '" + pin5 + @"' and pin6 = '" + pin6 + @"' and pin7 = '" + pin7 + @"' and pin8 = '" + pin8 + @"' and  khata_no='" + khata_no + @"'  ", "", ref dbcommand);
            }
            // The same rule as above: only equal, non-zero counts set equal_mark.
            if (total != 0 && marked != 0)
            {
                if (total == marked) equal_mark = true;
                else equal_mark = false;
            }
            // The rule matches the overload above: a NULL or missing area leaves zero_area false,
            // and any non-zero area, including a negative one, also gives false.
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["area"] != DBNull.Value)
            {

                if (Convert.ToDecimal(ds.Tables[0].Rows[0]["area"]) == 0) zero_area = true;
                else zero_area = false;
            }
            if ((equal_mark || (zero_area)))
            {

                return true;
            }
            else
            {
                return false;
            }
        }
        
    }
}
