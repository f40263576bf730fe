/*
 * Builds the SQL for the reads a 7/12 extract needs and runs each one as a single command through
 * DataBaseHandler. Every survey query filters on SurveyCondition, and SetSurveyParameters fills
 * its ten parameters in the same order. The schema name is pasted into the text as a prefix. A
 * phase flag chooses between the regular connection entry and its Phase2 entry, so the extract and
 * crop reads go to whichever database holds the taluka's rows. Multi-statement queries come back
 * as one table per statement, in statement order, and callers rely on that order.
 */
using System;
using System.Data;
using System.Data.Common;
using ClassLibrary1;

namespace RoR_VercodeDuplicate
{
    /// <summary>
    /// The 7/12 reads: the survey's tables for the extract and its crop part, the village's
    /// pending-mutation start and the taluka's phase-2 status.
    /// </summary>
    public class RoRcommonfunedit : RoRcommonfun_crop
    {
        /// <summary>
        /// A survey is the village code plus nine pin parts, each matched with plain equality. An
        /// unused part must be passed as the empty string and stored as one, because '' never
        /// equals null in SQL. Example: survey 12/1 is pin='12', pin1='1' and the other seven ''.
        /// </summary>
        private const string SurveyCondition = "ccode=@ccode and pin=@pin and pin1=@pin1 and pin2=@pin2 and pin3=@pin3 and pin4=@pin4 and pin5=@pin5 and pin6=@pin6 and pin7=@pin7 and pin8=@pin8";

        public RoRcommonfunedit()
        {
        }

        /// <summary>
        /// The mutation number from which the village's mutations count as pending.
        /// </summary>
        public int funreturnpendingmutcnt(string DataBaseName, string SchemaName, string vccode)
        {
            // The two-argument constructor passes no phase flag, so this number is always read
            // from the regular database.
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "database Connection String");
            DbCommand dbCommand = dbHandler.SetCommandText("select pending_mut_no_cnt from " + SchemaName + ".m_village_census where ccode=@ccode", CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@ccode", DbType.String, vccode);
            // ExecuteScalar converts the first value of the first row to int. A village with no
            // census row yields 0, since Convert.ToInt32 of a null object is 0.
            return dbHandler.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// True when the taluka's second phase is done: every delete status of its row in
        /// tbldrama_secondphase_status is set, as RoRcommonfun_crop's constructor checks.
        /// </summary>
        public bool phase2status(string DataBaseName, string SchemaName, string taluka_code)
        {
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "database Connection String");
            // Counts the taluka's rows whose seven delete statuses are all true. A row with any
            // status false or null does not count. Example: six trues and a false last flag give a
            // count of 0, so the result is false.
            DbCommand dbCommand = dbHandler.SetCommandText("select count(*) from rcis_uni.tbldrama_secondphase_status where taluka_code=@taluka_code"
                + " and mutaudit_delete_status=true and mut_delete_status=true and crop_audit_delete_status=true and crop_delete_status=true and signing_delete_status=true and history_delete_status=true and auditsch_delete_status=true", CommandType.Text);
            dbHandler.SetInParameter(dbCommand, "@taluka_code", DbType.String, taluka_code);
            return dbHandler.ExecuteScalar(dbCommand) > 0;
        }

        /// <summary>
        /// The 18 tables of the 7/12 extract, in the order LandRecordExtract names them.
        /// </summary>
        public DataSet funReturnDataSet712(string DataBaseName, string TalukaCode, string SchemaName, string vccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, int imgmutno, int pendingmutcnt, bool phase2status)
        {
            string s = SchemaName + ".";
            string survey = " where " + SurveyCondition;
            // The village's mutations whose numbers appear in this survey's mut_kharedi rows. The
            // four mutation statements below narrow this set by status and number. With mutations
            // 3, 4 and 6 linked to survey 12/1 and mutation 7 to survey 13, only 3, 4 and 6 can
            // appear.
            string mutations = " from " + s + "mutregister as m where m.ccode=@ccode and m.mut_no in (select mut_no from " + s + "mut_kharedi" + survey + ")";
            // The survey's owner rows. This select is reused three times: for all owners, for
            // khata_type '1' only, and for rows marked 'Y' only.
            string owners = "select khata_no, fname, mname, lname, total_area_h, potkharaba, assessment, anne, pai, marked, mut_no from " + s + "form7_khata" + survey;
            // Eighteen statements joined by semicolons, one table each, in this order. Reordering
            // shifts every later table for callers that rely on position. The first statement
            // joins taluka and village, so a missing row on either side leaves it empty. Pending
            // keeps status 1 at or above @pendingmutcnt, so with 5, mutation 6 stays. History
            // keeps status 2 below @imgmutno. The area part gives 1.5+0.5=2.0, and the owner part
            // sums unmarked khata rows, falling back to 0 when none remain.
            string query =
                "select t.district_name, t.taluka_name, v.village_name from rcis_uni.m_taluka as t, " + s + "m_village_census as v where t.taluka_code=@taluka_code and v.ccode=@ccode;"
                + "select tenure_code from " + s + "form7" + survey + ";"
                + "select total_area_h, potkharaba, assessment from " + s + "form7" + survey + ";"
                + "select khata_no, sum(total_area_h) as total_area_h, sum(potkharaba) as potkharaba, sum(assessment) as assessment from " + s + "form7_khata" + survey + " group by khata_no order by khata_no;"
                + owners + " order by khata_no, fname;"
                + owners + " and khata_type='1' order by khata_no, fname;"
                + owners + " and marked='Y' order by khata_no, fname;"
                + "select * from " + s + "form7_other_rights" + survey + " and coalesce(khata_no, '')='';"
                + "select * from " + s + "form7_other_rights" + survey + " and coalesce(khata_no, '')<>'' order by khata_no;"
                + "select * from " + s + "form1c" + survey + ";"
                + "select m.mut_no" + mutations + " and m.mut_status_code=2 and m.mut_no<@imgmutno order by m.mut_no;"
                + "select m.mut_no" + mutations + " and m.mut_status_code=1 and m.mut_no>=@pendingmutcnt order by m.mut_no;"
                + "select m.mut_no, m.ref_date1" + mutations + " and m.mut_status_code=2 order by m.mut_no desc limit 1;"
                + "select khata_no, sum(anne) as anne, sum(pai) as pai from " + s + "form7_khata" + survey + " group by khata_no order by khata_no;"
                + "select total_area_h + potkharaba as area from " + s + "form7" + survey + ";"
                + "select coalesce(sum(total_area_h + potkharaba), 0) as area from " + s + "form7_khata" + survey + " and coalesce(marked, '')<>'Y';"
                + "select m.mut_no, m.mut_status_code" + mutations + " order by m.mut_no;"
                + "select * from " + s + "m_village_census_check where ccode=@ccode";
            // The phase2status argument selects the Phase2 connection entry, so every statement
            // here reads the phase-2 database for a finished taluka.
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "database Connection String", phase2status);
            DbCommand dbCommand = dbHandler.SetCommandText(query, CommandType.Text);
            // Each named parameter is added once and serves every statement in the batch that
            // names it. For example, one @ccode is used by all eighteen statements.
            SetSurveyParameters(dbHandler, dbCommand, vccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8);
            dbHandler.SetInParameter(dbCommand, "@taluka_code", DbType.String, TalukaCode);
            // Both mutation bounds are bound as Int32 so they compare numerically with mut_no.
            dbHandler.SetInParameter(dbCommand, "@imgmutno", DbType.Int32, imgmutno);
            dbHandler.SetInParameter(dbCommand, "@pendingmutcnt", DbType.Int32, pendingmutcnt);
            return dbHandler.FillDataset(dbCommand);
        }

        /// <summary>
        /// The 7 crop tables of the survey for the three years up to year, from the regular
        /// database.
        /// </summary>
        public DataSet funReturnDataSet_regular(string DataBaseName, string SchemaName, string vccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, int year)
        {
            // Shares CropDataSet with funReturnDataSet_crop; the only difference is the phase
            // flag, false here and true there.
            return CropDataSet(DataBaseName, SchemaName, vccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8, year, false);
        }

        /// <summary>
        /// The same 7 tables from the phase-2 database.
        /// </summary>
        public DataSet funReturnDataSet_crop(string DataBaseName, string SchemaName, string vccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, int year)
        {
            return CropDataSet(DataBaseName, SchemaName, vccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8, year, true);
        }

        /// <summary>
        /// Seven statements, one table each, in this order. The window runs from year-2 to year
        /// inclusive, so year Y covers Y-2, Y-1 and Y. The second statement is not windowed: it
        /// returns the remarks of the survey's latest remark year, whatever that year is. The
        /// irrigation count gives one row per year that has sources.
        /// </summary>
        private DataSet CropDataSet(string DataBaseName, string SchemaName, string vccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, int year, bool isPhase2)
        {
            string s = SchemaName + ".";
            string survey = " where " + SurveyCondition;
            string years = " and year between @year-2 and @year";
            string query =
                "select * from " + s + "form12_uncultiland" + survey + years + " order by year;"
                + "select * from " + s + "form12_remark" + survey + " and year=(select max(year) from " + s + "form12_remark" + survey + ");"
                + "select distinct year from " + s + "form12_crop" + survey + years + " order by year;"
                + "select * from " + s + "form12_remark" + survey + years + " order by year;"
                + "select year, count(*) as irr_source_count from " + s + "form12_irr_source" + survey + years + " group by year order by year;"
                + "select * from " + s + "form12_irr_source" + survey + years + " order by year;"
                + "select * from " + s + "form12_crop" + survey + years + " order by year";
            DataBaseHandler dbHandler = new DataBaseHandler(DataBaseName, "database Connection String", isPhase2);
            DbCommand dbCommand = dbHandler.SetCommandText(query, CommandType.Text);
            SetSurveyParameters(dbHandler, dbCommand, vccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8);
            dbHandler.SetInParameter(dbCommand, "@year", DbType.Int32, year);
            return dbHandler.FillDataset(dbCommand);
        }

        /// <summary>
        /// Pairs names and values by index. Both arrays must keep SurveyCondition's parameter
        /// order, and every part is bound as a string.
        /// </summary>
        private static void SetSurveyParameters(DataBaseHandler dbHandler, DbCommand dbCommand, string ccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8)
        {
            string[] names = { "@ccode", "@pin", "@pin1", "@pin2", "@pin3", "@pin4", "@pin5", "@pin6", "@pin7", "@pin8" };
            string[] values = { ccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8 };
            for (int i = 0; i < names.Length; i++)
                dbHandler.SetInParameter(dbCommand, names[i], DbType.String, values[i]);
        }
    }
}
