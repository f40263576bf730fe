/*
 * Tests the mutation routines of RoRCommonFunc, RoRCommonFunction, RoRcommonfun and
 * RoRcommonfun_crop against the test database. It covers rollback and delete of register and
 * verify rows with their audit copies, the village's mutation counters, mutation detail lookups,
 * the signed 7/12 store, and the 6A and 7/12 data sets. WriteMutation seeds one row per register
 * and verify table for a mutation, and Left reads back the count in each table as a string of
 * digits. Each expected digit string therefore shows which tables a routine cleared. Routines that
 * take a DbCommand run inside a transaction built with ReadWriteTests.Command that the test
 * commits, and the rest take the database name and schema.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web.UI.WebControls;
using Npgsql;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Jobs 11, 12, 13, 20 and 21: undoing a mutation entry, the village's mutation counter,
    /// mutation details, the signed 7/12 store and the register data sets.
    /// </summary>
    public class MutationTests
    {
        /// <summary>
        /// The seven register tables of a mutation, in the order Left reports them.
        /// </summary>
        private static readonly string[] Register = { "mutregister", "mut_kharedi", "mut_kharedi_seller", "mut_kharedi_buyer",
            "mut_kharedi_seller_khata", "mut_kharedi_buyer_khata", "mut_deal" };
        /// <summary>
        /// The seven verify tables, ending with preview_comments, which the reentry and
        /// verify-entry deletes are expected to keep.
        /// </summary>
        private static readonly string[] Verify = { "verify_mutregister", "verify_mut_kharedi", "verify_mut_kharedi_seller",
            "verify_mut_kharedi_buyer", "verify_mut_kharedi_seller_khata", "verify_mut_kharedi_buyer_khata", "preview_comments" };

        // One row of the mutation in each register and verify table (the survey's where they have one).
        private static void WriteMutation(string ccode, int mutNo, string pin = "1")
        {
            foreach (string table in Register.Concat(Verify))
            {
                // Asks information_schema whether the table has a pin column, so tables without
                // one get only ccode and mut_no.
                bool survey = Convert.ToInt64(Db.Scalar("select count(*) from information_schema.columns where table_schema='haveli' and table_name='" + table + "' and column_name='pin'")) > 0;
                // e.g. mut_deal with pin "2" gives insert into haveli.mut_deal (ccode, mut_no,
                // pin) values ('v403', 1, '2').
                Db.Exec(string.Format("insert into haveli.{0} (ccode, mut_no{1}) values ('{2}', {3}{4})", table, survey ? ", pin" : "", ccode, mutNo, survey ? ", '" + pin + "'" : ""));
            }
        }

        // The rows of the mutation left in each table, as digits in the order of the list.
        private static string Left(string ccode, int mutNo, string[] tables)
        {
            // Each count is one digit while a table holds fewer than ten rows, so "0000111" means
            // the first four tables are empty and the last three hold one row each.
            return string.Concat(tables.Select(table => Db.Scalar(string.Format("select count(*) from haveli.{0} where ccode='{1}' and mut_no={2}", table, ccode, mutNo))));
        }

        [Fact]
        public void FuncRollBackEntry_RemovesTheRegisterRowsWithAnAuditCopyUnderTheOfficersLogin()
        {
            // Two users of v401; the audit rows are expected to carry the user_type 1 login,
            // officer, not clerk.
            Db.Exec("insert into haveli.m_officermast (ccode, username, user_type) values ('v401', 'officer', '1'), ('v401', 'clerk', '2')");
            WriteMutation("v401", 1);
            WriteMutation("v401", 2);
            WriteMutation("v401", 3);
            // Other-rights rows for mutations 2 and 3, so rolling back 2 shows the rollback
            // reaches this table, and 3 shows it keeps to its own mutation number.
            Db.Exec("insert into haveli.mut_other_rights (ccode, pin, mut_no) values ('v401', '1', 2), ('v401', '1', 3)");

            // The two classes roll back different mutations and are expected to give the same
            // result.
            new RoRCommonFunc().funcRollBackEntry(Db.DataBaseName, Db.Schema, "v401", 1);
            new RoRCommonFunction().funcRollBackEntry(Db.DataBaseName, Db.Schema, "v401", 2);

            // Rollback clears mutregister, mut_kharedi, seller and buyer but leaves the two khata
            // tables and mut_deal; mutation 3 keeps all seven.
            Assert.Equal(new[] { "0000111", "0000111", "1111111" }, new[] { Left("v401", 1, Register), Left("v401", 2, Register), Left("v401", 3, Register) });
            // One audit row per rolled-back mutation, under the officer login and the eMutation
            // app name.
            Assert.Equal("1:officer:eMutation,2:officer:eMutation", Db.Scalar("select string_agg(mut_no || ':' || login_id || ':' || app_name, ',' order by mut_no) from haveli.mutregister_audit where ccode='v401'"));
            Assert.Equal(2L, Db.Scalar("select count(*) from haveli.mut_kharedi_audit where ccode='v401' and login_id='officer'"));
            Assert.Equal("3", Db.Scalar("select string_agg(mut_no::text, ',') from haveli.mut_other_rights where ccode='v401'"));
        }

        [Fact]
        public void RollBackVerify_RemovesTheVerifyCopiesAndReentryKeepsTheComments()
        {
            // Six mutations: five calls take one each, and mutation 6 stays as the untouched
            // check.
            for (int mutNo = 1; mutNo <= 6; mutNo++)
                WriteMutation("v402", mutNo);
            RoRCommonFunc func = new RoRCommonFunc();
            RoRCommonFunction function = new RoRCommonFunction();

            // RoRCommonFunc takes the mutation number as a string, RoRCommonFunction as an int.
            func.funcRollBackEntry_verify(Db.DataBaseName, Db.Schema, "v402", "1");
            func.funcRollBackEntry_verify_reentry(Db.DataBaseName, Db.Schema, "v402", "2");
            function.funcRollBackEntry_verify(Db.DataBaseName, Db.Schema, "v402", 3);
            function.funcRollBackEntry_verify_reentry(Db.DataBaseName, Db.Schema, "v402", 4);
            function.funDeleteVerifyEntry(Db.DataBaseName, Db.Schema, "v402", 5);

            // Plain verify rollback (mutations 1 and 3) clears all seven verify tables; reentry (2
            // and 4) and funDeleteVerifyEntry (5) keep the preview_comments row.
            Assert.Equal(new[] { "0000000", "0000001", "0000000", "0000001", "0000001", "1111111" },
                Enumerable.Range(1, 6).Select(mutNo => Left("v402", mutNo, Verify)));
            // Verify rollback leaves the mutation's register rows in place.
            Assert.Equal("1111111", Left("v402", 1, Register));
        }

        [Fact]
        public void DeleteEntries_RemoveTheirTablesRowsOfTheMutationAndSurvey()
        {
            // Two rows per mutation in every table: pins 1 and 2 where a pin column exists,
            // otherwise two rows alike in ccode and mut_no.
            for (int mutNo = 1; mutNo <= 6; mutNo++)
            {
                WriteMutation("v403", mutNo, "1");
                WriteMutation("v403", mutNo, "2");
            }
            RoRCommonFunction function = new RoRCommonFunction();
            using (NpgsqlConnection connection = Db.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                DbCommand command = ReadWriteTests.Command(connection, transaction);
                // Runs in the test's transaction, so its deletes and audit rows become visible to
                // the later checks only after Commit.
                function.funDeleteRegEntry(Db.DataBaseName, Db.Schema, "v403", 1, "S1", ref command);
                // Expected to return 2, the two mut_deal rows of mutation 6.
                Assert.Equal(2, function.funmutDealDelete(Db.DataBaseName, "haveli.mut_deal", "v403", "6", "S1", ref command));
                transaction.Commit();
            }
            // Survey-wise deletes take the pin and the eight further pin parts; here pin 1 with
            // the rest blank.
            function.funDeleteRegEntry_survey_wise(Db.DataBaseName, Db.Schema, "v403", 2, "1", "", "", "", "", "", "", "", "", "S1");
            function.funDeletedealEntry(Db.DataBaseName, Db.Schema, "v403", 3, "S1");
            function.funDeletedealEntry_survey_wise(Db.DataBaseName, Db.Schema, "v403", 4, "2", "", "", "", "", "", "", "", "", "S1");
            function.funDeleteMutEntry(Db.DataBaseName, Db.Schema, "v403", 5, "S1");

            // Mutation 1 loses tables 2 to 6, and 2 loses pin 1's row in those same tables.
            // Mutations 3 and 6 lose only mut_deal, 4 loses pin 2's mut_deal row, and 5 loses only
            // the two khata tables.
            Assert.Equal(new[] { "2000002", "2111112", "2222220", "2222221", "2222002", "2222220" },
                Enumerable.Range(1, 6).Select(mutNo => Left("v403", mutNo, Register)));
            // Both mut_kharedi rows of mutation 1 get an audit copy under the login passed, S1.
            Assert.Equal(2L, Db.Scalar("select count(*) from haveli.mut_kharedi_audit where ccode='v403' and mut_no=1 and login_id='S1' and app_name='eMutation'"));
        }

        [Fact]
        public void FunDeleteMutDetial_RemovesTheMutationAndSaysSoOnlyWhenItExisted()
        {
            WriteMutation("v404", 1);
            Label label = new Label();

            // The label is passed by ref and receives the success message because mutation 1
            // existed.
            new RoRCommonFunction().funDeleteMutDetial(Db.DataBaseName, Db.Schema, "v404", "1", ref label);
            Assert.Equal("फ़ेरफ़ार नंबर यशस्विपने नष्ट झाला आहे", label.Text);
            // The same four tables are cleared as by funcRollBackEntry.
            Assert.Equal("0000111", Left("v404", 1, Register));

            // Cleared first, so text that stays empty shows no message is written for a missing
            // mutation.
            label.Text = "";
            new RoRCommonFunction().funDeleteMutDetial(Db.DataBaseName, Db.Schema, "v404", "2", ref label);
            Assert.Equal("", label.Text);
        }

        [Fact]
        public void FunInsertMutEntry_WritesTheRowWithAnAuditCopyInTheCallersTransaction()
        {
            using (NpgsqlConnection connection = Db.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                DbCommand command = ReadWriteTests.Command(connection, transaction);
                // Columns and values are passed as SQL text; the call is expected to return 1 and
                // to write its audit row in the same transaction.
                Assert.Equal(1, new RoRCommonFunction().funInsertMutEntry(Db.DataBaseName, "haveli.mut_kharedi", "ccode,pin,mut_no", "'v405','7',1", "S5", ref command));
                transaction.Commit();
            }
            Assert.Equal("7", Db.Scalar("select pin from haveli.mut_kharedi where ccode='v405' and mut_no=1"));
            // The audit copy records the login passed, S5, with eMutation.
            Assert.Equal("S5:eMutation", Db.Scalar("select login_id || ':' || app_name from haveli.mut_kharedi_audit where ccode='v405'"));
        }

        [Fact]
        public void UpdateMutationNumber_SetsTheVillagesCounter()
        {
            // Four villages at mut_no 1 and i_mut_no 0; v409 is never updated, so it checks that
            // the updates keep to their ccode.
            Db.Exec("insert into haveli.m_village_census (ccode, mut_no, i_mut_no) values ('v406', 1, 0), ('v407', 1, 0), ('v408', 1, 0), ('v409', 1, 0)");
            RoRCommonFunction function = new RoRCommonFunction();

            // updateMutationNO and updateMutationNo differ only in case; the second is expected to
            // return 1.
            function.updateMutationNO(Db.DataBaseName, Db.Schema, "v406", 15);
            Assert.Equal(1, function.updateMutationNo(Db.DataBaseName, Db.Schema, "v407", 16));
            function.updateMutationNoAndi_mut_no(Db.DataBaseName, Db.Schema, "v408", 17);

            // Each counter takes the number passed, and only updateMutationNoAndi_mut_no also
            // moves i_mut_no, from 0 to 1.
            Assert.Equal("v406:15:0,v407:16:0,v408:17:1,v409:1:0", Db.Scalar("select string_agg(ccode || ':' || mut_no || ':' || i_mut_no, ',' order by ccode) from haveli.m_village_census where ccode between 'v406' and 'v409'"));
        }

        [Fact]
        public void MutationDetails_GiveTheRegisterRowAndItsParties()
        {
            // Mutation 1 has one seller and one buyer, and the buyer of mutation 2 must not
            // appear. The holder_detail row matches the seller's full name.
            Db.Exec(@"insert into haveli.mutregister (ccode, mut_no, gen_type, gen_subtype, ref_date1, sdo_id, sdo_remark) values ('v410', 1, 'G', 'S', '2026-03-07', 'SDO1', 'ok');
                insert into haveli.mut_kharedi_seller (ccode, pin, mut_no, fname, mname, lname) values ('v410', '1', 1, 'Ram', 'G', 'Patil');
                insert into haveli.mut_kharedi_buyer (ccode, pin, mut_no, fname, mname, lname) values ('v410', '1', 1, 'Sham', 'R', 'Jadhav'), ('v410', '1', 2, 'Other', '', '');
                insert into mhrorako_tel.holder_detail values ('v410', 'Ram', 'G', 'Patil', '123412341234')");
            RoRCommonFunction function = new RoRCommonFunction();
            DataSet details = new DataSet();

            function.funcFillOrderMutDetails(Db.DataBaseName, Db.Schema, "v410", ref details, 1);
            // Table 0 gives gen_type, gen_subtype, ref_date1 turned from year-month-day into
            // day/month/year, sdo_id and sdo_remark, in that order.
            Assert.Equal("G|S|07/03/2026|SDO1|ok", string.Join("|", details.Tables[0].Rows[0].ItemArray));
            // Each party comes back as first, middle and last name, S for seller or B for buyer,
            // and the holder number found by name. Sham has no holder number, so his row ends in
            // an empty value, and sorting makes the check ignore row order.
            DataTable parties = function.funReturnDataSet(Db.DataBaseName, Db.Schema, "v410", 1).Tables[0];
            Assert.Equal(new[] { "Ram G Patil S 123412341234", "Sham R Jadhav B " },
                parties.Rows.Cast<DataRow>().Select(row => string.Join(" ", row.ItemArray)).OrderBy(party => party));
            // This overload takes table, column list, ccode, mutation and order column, and gives
            // only mutation 1's buyer.
            Assert.Equal(new[] { "Sham" }, ReadWriteTests.Column(function.funReturnDataSet(Db.DataBaseName, "haveli.mut_kharedi_buyer", "fname", "v410", 1, "fname").Tables[0]));
        }

        [Fact]
        public void FuncFill1cSurvey_ListsSurveysTurnedFromBogvatdar2To1()
        {
            // Both surveys are set up alike except for the number put in pin, mut_no and or_code4:
            // seller tenure 2, buyer tenure 1, a DataUpdation audit row, and rows in form1c and
            // form7.
            foreach (string pin in new[] { "1", "2" })
                Db.Exec(string.Format(@"insert into haveli.mut_kharedi_audit (ccode, pin, mut_no, or_code4, app_name) values ('v411', '{0}', {0}, {0}, 'DataUpdation');
                    insert into haveli.mut_kharedi_seller (ccode, pin, mut_no, tenure_code) values ('v411', '{0}', {0}, 2);
                    insert into haveli.mut_kharedi_buyer (ccode, pin, mut_no, tenure_code) values ('v411', '{0}', {0}, 1);
                    insert into haveli.form1c (ccode, pin) values ('v411', '{0}');
                    insert into haveli.form7 (ccode, pin, tenure_code) values ('v411', '{0}', 1)", pin));

            DataTable surveys = new RoRCommonFunction().funcFill1cSurvey(Db.DataBaseName, Db.Schema, "v411").Tables[0];

            // Only survey 1 is expected in the list.
            Assert.Equal(new[] { "1" }, ReadWriteTests.Column(surveys));
        }

        [Fact]
        public void InsertBulkROR_StoresTheSignedDataWithTheSigner()
        {
            // Survey 12/1 is passed as pin and pin1 with the other seven parts blank, and S9 as
            // the signer.
            new RoRCommonFunc().InsertBulkROR(Db.DataBaseName, Db.Schema, "<signed/>", "v412", "12", "1", "", "", "", "", "", "", "", "S9");

            // signed_on has to be set by the insert itself, since the call passes no time.
            Assert.Equal("12/1:S9:<signed/>:true", Db.Scalar("select pin || '/' || pin1 || ':' || sevarth_id || ':' || signed_data || ':' || (signed_on is not null) from haveli.ror_bulk_sign_data where ccode='v412'"));
        }

        [Fact]
        public void RegisterDataSets_GiveTheRowsOfTheirStoredFunctions()
        {
            // The two register mutations fall on either side of a year change. form7 and
            // form7_khata hold survey 12/1 and survey 12 with a blank pin1.
            Db.Exec(@"insert into haveli.mutregister (ccode, mut_no, ref_date1) values ('v413', 1, '2025-12-31'), ('v413', 2, '2026-01-01');
                insert into haveli.mut_kharedi (ccode, pin, mut_no) values ('v413', '5', 1), ('v413', '6', 2);
                insert into haveli.form7 (ccode, pin, pin1, tenure_code) values ('v413', '12', '1', 1), ('v413', '12', '', 2);
                insert into haveli.form7_khata (ccode, pin, pin1, khata_no) values ('v413', '12', '1', '7'), ('v413', '12', '', '8')");
            RoRCommonFunction function = new RoRCommonFunction();
            bool done;

            // With 1 and year 2026, table 0 holds only mutation 2 and table 1 only its mut_kharedi
            // row, pin 6.
            DataSet register = function.getDataSet_6A(Db.DataBaseName, Db.Schema, "v413", 1, "2026");
            Assert.Equal(new[] { "2" }, ReadWriteTests.Column(register.Tables[0].DefaultView.ToTable(false, "mut_no")));
            Assert.Equal(new[] { "6" }, ReadWriteTests.Column(register.Tables[1].DefaultView.ToTable(false, "pin")));
            // With 0 in place of 1, the set holds just one table.
            Assert.Equal(1, function.getDataSet_6A(Db.DataBaseName, Db.Schema, "v413", 0, "2026").Tables.Count);
            // Both classes take the survey as "12/1" and have to pick the pin1 1 rows, not the
            // blank-pin1 ones.
            foreach (DataSet survey in new[] {
                new RoRcommonfun().get712DS(Db.DataBaseName, Db.Schema, "v413", "12/1"),
                new RoRcommonfun_crop(Db.DataBaseName, "27", "2799", out done).get712DS(Db.DataBaseName, Db.Schema, "v413", "12/1") })
            {
                // The comparison is between objects, so tenure_code has to come back as a boxed
                // int 1.
                Assert.Equal(1, survey.Tables[0].Rows[0]["tenure_code"]);
                Assert.Equal(new[] { "7" }, ReadWriteTests.Column(survey.Tables[1].DefaultView.ToTable(false, "khata_no")));
            }
        }
    }
}
