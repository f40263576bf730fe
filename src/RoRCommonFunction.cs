/*
 * Runs survey-number checks against land-record tables and builds text for display, with every SQL
 * statement assembled as a string whose quoted values pass through SqlText first. Each check takes
 * a database name, a schema prefix used to qualify table names, a ccode, and either one set of pin
 * through pin8 values or a DataTable whose rows carry those columns. Row-based checks open a new
 * DataBaseHandler per row and run one query each. The status checks return the first matching
 * label. The mutation listings collect text across all rows and return "0" when nothing was found.
 */
using System;
using System.Data;

namespace ClassLibrary1
{
    public partial class RoRCommonFunction
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal.
        /// Convert.ToString turns null and DBNull into "", so a missing pin is compared as pin=''.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Joins the non-empty pin columns of one row with "/", keeping column order. For example,
        /// pin "12", pin1 "", pin2 "A" gives "12/A". If pin itself is empty but pin1 is "3", the
        /// result is "/3", because every column after pin adds a separator before its value.
        /// </summary>
        public string returnPins(DataRow dr)
        {
            string allPins = "";
            if (Convert.ToString(dr["pin"]) != "")
            {
                allPins += Convert.ToString(dr["pin"]);
            }
            if (Convert.ToString(dr["pin1"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin1"]);

            }
            if (Convert.ToString(dr["pin2"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin2"]);

            }
            if (Convert.ToString(dr["pin3"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin3"]);

            }
            if (Convert.ToString(dr["pin4"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin4"]);

            }
            if (Convert.ToString(dr["pin5"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin5"]);

            }
            if (Convert.ToString(dr["pin6"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin6"]);

            }

            if (Convert.ToString(dr["pin7"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin7"]);

            }

            if (Convert.ToString(dr["pin8"]) != "")
            {
                allPins = allPins + "/" + Convert.ToString(dr["pin8"]);

            }
            return allPins;
        }

        /// <summary>
        /// Runs three separate passes over dt_pins in a fixed order, and each pass checks every row
        /// before the next pass starts. A match in an earlier pass wins over any row in a later
        /// pass. For example, with row A at tenure_code 2 and row B at tenure_code 3, the result is
        /// "GovernmentLand", even though A comes first. An empty table, or no match in any pass,
        /// returns "".
        /// </summary>
        public string funCheckSurveyType(string DBName, string schema, DataTable dt_pins, string ccode)
        {
            foreach (DataRow dr in dt_pins.Rows)
            {
                DataBaseHandler dbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                // Each pass compares ccode and all nine pin columns exactly. A count above zero
                // for tenure_code 3 or 4 in form7 counts as a match.
                string queryString = "select count(*) from  " + schema + ".form7  where ccode='" + SqlText(ccode) + "' and pin='" + SqlText(dr["pin"]) + "' and pin1='" + SqlText(dr["pin1"]) + "'  and pin2='" + SqlText(dr["pin2"]) + "' and pin3='" + SqlText(dr["pin3"]) + "' and pin4='" + SqlText(dr["pin4"]) + "' and pin5='" + SqlText(dr["pin5"]) + "' and pin6='" + SqlText(dr["pin6"]) + "' and pin7='" + SqlText(dr["pin7"]) + "' and pin8='" + SqlText(dr["pin8"]) + "' and (tenure_code=4 or tenure_code=3) ";
                System.Data.Common.DbCommand dbcomm = dbh.SetCommandText(queryString, CommandType.Text);
                DataSet dss = dbh.FillDataset(dbcomm);
                // The count is read from the first cell of the first table. A null DataSet is
                // treated as no match, and the loop moves on to the next row.
                if (dss != null && (Convert.ToInt32(dss.Tables[0].Rows[0][0]) > 0))
                {
                    return "GovernmentLand";
                }

            }
            foreach (DataRow dr in dt_pins.Rows)
            {
                DataBaseHandler dbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                // Second pass: a row in form1c whose restriction is anything but 'Permission
                // Granted', or is null, blocks the survey.
                string queryString = "select count(*) from  " + schema + ".form1c  where ccode='" + SqlText(ccode) + "' and pin='" + SqlText(dr["pin"]) + "' and pin1='" + SqlText(dr["pin1"]) + "'  and pin2='" + SqlText(dr["pin2"]) + "' and pin3='" + SqlText(dr["pin3"]) + "' and pin4='" + SqlText(dr["pin4"]) + "' and pin5='" + SqlText(dr["pin5"]) + "' and pin6='" + SqlText(dr["pin6"]) + "' and pin7='" + SqlText(dr["pin7"]) + "' and pin8='" + SqlText(dr["pin8"]) + "' and  (restriction<>'Permission Granted' or restriction is  null)";
                System.Data.Common.DbCommand dbcomm = dbh.SetCommandText(queryString, CommandType.Text);
                DataSet dss = dbh.FillDataset(dbcomm);
                if (dss != null && (Convert.ToInt32(dss.Tables[0].Rows[0][0]) > 0))
                {
                    return "1cBlocked";
                }
            }
            foreach (DataRow dr in dt_pins.Rows)
            {
                DataBaseHandler dbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                // Third pass: runs only when no row matched the first two passes.
                string queryString = "select count(*) from  " + schema + ".form7  where ccode='" + SqlText(ccode) + "' and pin='" + SqlText(dr["pin"]) + "' and pin1='" + SqlText(dr["pin1"]) + "'  and pin2='" + SqlText(dr["pin2"]) + "' and pin3='" + SqlText(dr["pin3"]) + "' and pin4='" + SqlText(dr["pin4"]) + "' and pin5='" + SqlText(dr["pin5"]) + "' and pin6='" + SqlText(dr["pin6"]) + "' and pin7='" + SqlText(dr["pin7"]) + "' and pin8='" + SqlText(dr["pin8"]) + "' and tenure_code=2 ";
                System.Data.Common.DbCommand dbcomm = dbh.SetCommandText(queryString, CommandType.Text);
                DataSet dss = dbh.FillDataset(dbcomm);
                if (dss != null && (Convert.ToInt32(dss.Tables[0].Rows[0][0]) > 0))
                {
                    return "Bogvatdar2Land";
                }
            }
            return "";
        }

        /// <summary>
        /// Handles one survey given as separate pin values, trying tenure_code 3 or 4, then 2, then
        /// 1 in form7. It stops at the first count above zero. Unlike funCheckSurveyType, it has no
        /// form1c check and returns "0" rather than "" when nothing matches.
        /// </summary>
        public string funCheckMutationOnSurvey(string DBName, string schema, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string ccode)
        {
			
			
            // funReturnSingleValueInt receives the table, the column expression and the WHERE
            // text; the shown code only compares its result with zero.
            int retvalue = funReturnSingleValueInt(DBName, schema + ".form7", "count(*)", "ccode='" + SqlText(ccode) + "' and pin='" + SqlText(pin) + "' and pin1='" + SqlText(pin1) + "'  and pin2='" + SqlText(pin2) + "' and pin3='" + SqlText(pin3) + "' and pin4='" + SqlText(pin4) + "' and pin5='" + SqlText(pin5) + "' and pin6='" + SqlText(pin6) + "' and pin7='" + SqlText(pin7) + "' and pin8='" + SqlText(pin8) + "' and (tenure_code=4 or tenure_code=3)", "");
            if (retvalue > 0)
            {
                return "GovernmentLand";
            }
            else
            {
                int retvalue2 = funReturnSingleValueInt(DBName, schema + ".form7", "count(*)", "ccode='" + SqlText(ccode) + "' and pin='" + SqlText(pin) + "' and pin1='" + SqlText(pin1) + "'  and pin2='" + SqlText(pin2) + "' and pin3='" + SqlText(pin3) + "' and pin4='" + SqlText(pin4) + "' and pin5='" + SqlText(pin5) + "' and pin6='" + SqlText(pin6) + "' and pin7='" + SqlText(pin7) + "' and pin8='" + SqlText(pin8) + "' and tenure_code=2", "");
                if (retvalue2 > 0)
                {
                    return "Bogvatdar2Land";
                }
                else
                {
                    int retvalue3 = funReturnSingleValueInt(DBName, schema + ".form7", "count(*)", "ccode='" + SqlText(ccode) + "' and pin='" + SqlText(pin) + "' and pin1='" + SqlText(pin1) + "'  and pin2='" + SqlText(pin2) + "' and pin3='" + SqlText(pin3) + "' and pin4='" + SqlText(pin4) + "' and pin5='" + SqlText(pin5) + "' and pin6='" + SqlText(pin6) + "' and pin7='" + SqlText(pin7) + "' and pin8='" + SqlText(pin8) + "' and tenure_code=1", "");
                    if (retvalue3 > 0)
                    {
                        return "Bogvatdar1Land";
                    }
                    else
                        return "0";
                }
            }
		}
        /// <summary>
        /// For each row, finds distinct mutations joined across mut_kharedi, mutregister and
        /// mr_sign_data_pending_ferfar. It appends a header and one line per mutation to a shared
        /// string. DISTINCT applies only within one row's query, so a mutation that touches several
        /// pins can appear more than once.
        /// </summary>
        public string funCheckMutationOnSurvey_ODU(string DBName, string schema, DataTable dt_pins, string ccode)
        {
			string allMutations = "";
            foreach (DataRow dr in dt_pins.Rows)
            {
                DataBaseHandler dbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                // The WHERE clause has two alternatives. The first requires the pins of a and c to
                // match, or_code4 = 0, mut_status_code not 2, and or_code3 other than 66 unless
                // remark is 'Itar-M'. The second accepts or_code3 69 or 70 without the a-to-c pin
                // join. The outer pin filters on a apply to both alternatives.
                string queryString = "select  distinct b.mut_no as pending_mutations,b.mut_name from " + schema + ".mut_kharedi a, " + schema + ".mutregister b, "+ schema + ".mr_sign_data_pending_ferfar c where ((a.ccode = b.ccode and a.ccode = c.ccode and  a.mut_no = b.mut_no and a.mut_no=c.mut_no and a.pin=c.pin and a.pin1=c.pin1 and a.pin2=c.pin2 and a.pin3=c.pin3 and a.pin4=c.pin4 and a.pin5=c.pin5 and a.pin6=c.pin6 and a.pin7=c.pin7 and a.pin8=c.pin8 and or_code4 =0 and a.ccode = '" + SqlText(ccode) + "' and ((or_code3=66 and a.remark='Itar-M') or or_code3<>66) and mut_status_code != 2) or (a.ccode = b.ccode and a.ccode = c.ccode and a.mut_no = b.mut_no  and or_code4 =0 and a.ccode = '" + SqlText(ccode) + "' and  (or_code3=69  or or_code3=70))) and a.pin='" + SqlText(dr["pin"]) + "' and a.pin1='" + SqlText(dr["pin1"]) + "' and a.pin2='" + SqlText(dr["pin2"]) + "' and  a.pin3='" + SqlText(dr["pin3"]) + "' and a.pin4='" + SqlText(dr["pin4"]) + "'  and a.pin5='" + SqlText(dr["pin5"]) + "' and a.pin6='" + SqlText(dr["pin6"]) + "' and a.pin7='" + SqlText(dr["pin7"]) + "' and a.pin8='" + SqlText(dr["pin8"]) + "'";
                System.Data.Common.DbCommand dbcomm = dbh.SetCommandText(queryString, CommandType.Text);
                DataSet dss = dbh.FillDataset(dbcomm);
                if (dss != null && (dss.Tables[0].Rows.Count > 0))
                {
					// "\\n" in these literals puts a backslash followed by n into the text, not a
					// line break.
					allMutations +=  "\\n ODU : " ;
					foreach (DataRow dr1 in dss.Tables[0].Rows)
                    {
						allMutations +=  "फेरफार : " + Convert.ToString(dr1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(dr1["pending_mutations"]) + "  \\n" ;
					}
                }
            }
			// Returns "0" instead of an empty string when no row produced output.
			if(allMutations != "")
            {
                return allMutations;
            }
            else
            {
                return "0";
            }
		}
        /// <summary>
        /// Lists mutation numbers marked 'Edit' in edit_mut for each pin set. It keeps only numbers
        /// that also appear in mut_kharedi for the same pins with or_code4 other than 0, 2 and 5.
        /// Output text builds up across all rows of dt_pins.
        /// </summary>
        public string funCheckMutationOnSurvey_Edit(string DBName, string schema, DataTable dt_pins, string ccode)
        {
			string allMutations = "";
            foreach (DataRow dr in dt_pins.Rows)
            {
                DataBaseHandler dbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                // The "union select 0" adds 0 to the IN list, so an edit_mut row whose edit_mut_no
                // is 0 also matches; the loop below skips it when writing numbers.
                string queryString = "select distinct  edit_mut_no as mut_no from " + schema + ".edit_mut as em where  em.marked_flag='Edit' and em.ccode='" + SqlText(ccode) + "'  and pin='" + SqlText(dr["pin"]) + "' and pin1='" + SqlText(dr["pin1"]) + "' and pin2='" + SqlText(dr["pin2"]) + "' and pin3='" + SqlText(dr["pin3"]) + "' and pin4='" + SqlText(dr["pin4"]) + "' and pin5='" + SqlText(dr["pin5"]) + "' and pin6='" + SqlText(dr["pin6"]) + "' and pin7='" + SqlText(dr["pin7"]) + "' and pin8='" + SqlText(dr["pin8"]) + "' and edit_mut_no in (select distinct mut_no as edit_mut_no from " + schema + ".mut_kharedi where ccode='" + SqlText(ccode) + "' and  or_code4<>2 and  or_code4<>5 and or_code4<>0 and pin='" + SqlText(dr["pin"]) + "' and pin1='" + SqlText(dr["pin1"]) + "' and pin2='" + SqlText(dr["pin2"]) + "' and pin3='" + SqlText(dr["pin3"]) + "' and pin4='" + SqlText(dr["pin4"]) + "' and pin5='" + SqlText(dr["pin5"]) + "' and pin6='" + SqlText(dr["pin6"]) + "' and pin7='" + SqlText(dr["pin7"]) + "' and pin8='" + SqlText(dr["pin8"]) + "' union select 0 )";
                System.Data.Common.DbCommand dbcomm = dbh.SetCommandText(queryString, CommandType.Text);
                DataSet dss = dbh.FillDataset(dbcomm);
                if (dss != null && (dss.Tables[0].Rows.Count > 0))
                {
					// The header is added for each pin set that returned any row, even one where
					// every returned number is 0.
					allMutations +=  "\\n EDIT फेरफार:" ;
					foreach (DataRow dr1 in dss.Tables[0].Rows)
                    {
                        // Leaves out the 0 entries that the union in the subquery can let through.
                        if (Convert.ToString(dr1["mut_no"]) != "0")
                        {
                                allMutations +=  " क्र. " + Convert.ToString(dr1["mut_no"]) + " \\n" ;
                        }
					}
                }
            }
			// Returns "0" only when no pin set returned any row at all.
			if(allMutations != "")
            {
                return allMutations;
            }
            else
            {
                return "0";
            }
		}
	}
}
