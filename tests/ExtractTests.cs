/*
 * Tests the 7/12 extract reads, the crop part, error logging and phase routing against ror_link
 * and the phase-2 database ror_phase2. WriteSurvey seeds one survey with owners, rights, a
 * restriction and mutations. It also seeds another survey's rows and a mutation that the filters
 * must leave out. MarkPhase2Done writes a taluka's status row. Each test uses its own village and
 * taluka codes so that rows from other tests miss its filters. Every expected value is traced from
 * the seeded numbers.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Jobs 1, 2, 3 and 8: the 7/12 extract, its crop part, error messages and the village's
    /// numbering and phase.
    /// </summary>
    public class ExtractTests
    {
        // Survey 12/1 of the village: two owners (one struck off), a restriction, rights with and
        // without a khata, certified mutations 3 and 4, pending mutation 6 and its census check.
        private static void WriteSurvey(string ccode, string taluka, string database = "ror_link")
        {
            // {0} is the village code and {1} the taluka code. Survey 13 and mutation 7, certified
            // and linked to survey 13 only, exist to be excluded. A pending_mut_no_cnt of 5 makes
            // mutation 6 count as pending. Every row, the taluka's included, goes to the given
            // database.
            Db.Exec(string.Format(@"
insert into rcis_uni.m_taluka values ('27', 'Pune', '{1}', 'Haveli');
insert into haveli.m_village_census (ccode, village_name, mut_no, pending_mut_no_cnt) values ('{0}', 'Wagholi', 6, 5);
insert into haveli.m_village_census_check values ('{0}', true);
insert into haveli.form7 (ccode, pin, pin1, tenure_code, total_area_h, potkharaba, assessment) values ('{0}', '12', '1', 1, 1.5, 0.5, 10);
insert into haveli.form7 (ccode, pin, tenure_code, total_area_h, potkharaba, assessment) values ('{0}', '13', 2, 9, 0, 1);
insert into haveli.form7_khata (ccode, pin, pin1, khata_no, khata_type, fname, lname, total_area_h, potkharaba, assessment, anne, pai, marked, mut_no) values
    ('{0}', '12', '1', '5', '1', 'Ram', 'Patil', 1.0, 0.5, 6, 8, 0, '', 3),
    ('{0}', '12', '1', '5', '2', 'Sita', 'Patil', 0.5, 0, 4, 8, 0, 'Y', 4),
    ('{0}', '13', '', '5', '1', 'Other', 'Survey', 9, 0, 1, 16, 0, '', 3);
insert into haveli.form7_other_rights (ccode, pin, pin1, khata_no, other_right) values ('{0}', '12', '1', '', 'Tenant'), ('{0}', '12', '1', '5', 'Loan');
insert into haveli.form1c (ccode, pin, pin1, restriction) values ('{0}', '12', '1', 'Stay');
insert into haveli.mutregister (ccode, mut_no, mut_name, mut_status_code, ref_date1) values
    ('{0}', 3, 'वारस', 2, '2020-01-05'), ('{0}', 4, 'खरेदी', 2, '2021-02-06'), ('{0}', 6, 'खरेदी', 1, '2026-03-07'), ('{0}', 7, 'खरेदी', 2, '2026-04-08');
insert into haveli.mut_kharedi (ccode, pin, pin1, mut_no) values ('{0}', '12', '1', 3), ('{0}', '12', '1', 4), ('{0}', '12', '1', 6), ('{0}', '13', '', 7);",
                ccode, taluka), database);
        }

        /// <summary>
        /// The six flags before the last are always true, so done alone decides whether
        /// phase2status finds the taluka finished.
        /// </summary>
        private static void MarkPhase2Done(string taluka, bool done)
        {
            Db.Exec(string.Format("insert into rcis_uni.tbldrama_secondphase_status values ('27', '{0}', true, true, true, true, true, true, {1})", taluka, done));
        }

        /// <summary>
        /// Converts each cell to text so that integer and numeric columns compare as string arrays.
        /// </summary>
        private static string[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[column])).ToArray();
        }

        [Fact]
        public void GetExtract712_NamesTheEighteenTablesWithTheSurveysRows()
        {
            WriteSurvey("v101", "2701");

            // Pin arguments follow the schema, and the village code comes last, unlike
            // display_712_crop's argument order.
            DataSet ds = new LandRecordExtract().GetExtract712(Db.DataBaseName, "2701", Db.Schema, "12", "1", "", "", "", "", "", "", "", "v101");

            // The names follow the order of funReturnDataSet712's statements.
            Assert.Equal(new[] { "dist_tq_vill_names", "tenure_info", "area_info", "owner_info_summary", "owner_info_detail", "f7k_extra1",
                "f7k_extra2", "orights_main", "orights_sub", "restrictions", "his_mut_no", "pending_mut_no", "last_mut_certified",
                "f7k_extra3", "ah1_area_part", "ah1_owner_part", "mut_certi_status", "d3_status" },
                ds.Tables.Cast<DataTable>().Select(table => table.TableName));
            Assert.Equal("Pune Haveli Wagholi", string.Join(" ", ds.Tables["dist_tq_vill_names"].Rows[0].ItemArray));
            Assert.Equal(1, ds.Tables["tenure_info"].Rows[0]["tenure_code"]);
            Assert.Equal(1.5m, ds.Tables["area_info"].Rows[0]["total_area_h"]);
            // Khata 5 sums its two owners' areas, 1.0 and 0.5, to 1.5.
            Assert.Equal(1.5m, ds.Tables["owner_info_summary"].Rows[0]["total_area_h"]);
            // Both owners are listed. Only the khata_type '1' owner falls in f7k_extra1, and only
            // the owner marked 'Y' falls in f7k_extra2.
            Assert.Equal(new[] { "Ram", "Sita" }, Column(ds.Tables["owner_info_detail"], "fname"));
            Assert.Equal(new[] { "Ram" }, Column(ds.Tables["f7k_extra1"], "fname"));
            Assert.Equal(new[] { "Sita" }, Column(ds.Tables["f7k_extra2"], "fname"));
            // The right without a khata number goes to orights_main; the right with one goes to
            // orights_sub.
            Assert.Equal(new[] { "Tenant" }, Column(ds.Tables["orights_main"], "other_right"));
            Assert.Equal(new[] { "Loan" }, Column(ds.Tables["orights_sub"], "other_right"));
            Assert.Equal(new[] { "Stay" }, Column(ds.Tables["restrictions"], "restriction"));
            // Certified mutations 3 and 4 of this survey. Mutation 7 is also certified but is
            // linked only to survey 13.
            Assert.Equal(new[] { "3", "4" }, Column(ds.Tables["his_mut_no"], "mut_no"));
            // Mutation 6 has status 1 and is at or above the village's pending start of 5.
            Assert.Equal(new[] { "6" }, Column(ds.Tables["pending_mut_no"], "mut_no"));
            // The survey's latest certified mutation is 4, not 7.
            Assert.Equal(new[] { "4" }, Column(ds.Tables["last_mut_certified"], "mut_no"));
            // Both owners hold 8 anne of khata 5, summing to 16.
            Assert.Equal(16m, ds.Tables["f7k_extra3"].Rows[0]["anne"]);
            // form7's 1.5 plus its potkharaba of 0.5.
            Assert.Equal(2.0m, ds.Tables["ah1_area_part"].Rows[0]["area"]);
            // Only the unmarked owner counts: 1.0 + 0.5.
            Assert.Equal(1.5m, ds.Tables["ah1_owner_part"].Rows[0]["area"]);
            // Mutations 3, 4 and 6 in number order, with their statuses.
            Assert.Equal(new[] { "2", "2", "1" }, Column(ds.Tables["mut_certi_status"], "mut_status_code"));
            // Comes from the village's census check row, written as true.
            Assert.Equal(true, ds.Tables["d3_status"].Rows[0]["imaginary_mut_no_check"]);
        }

        [Fact]
        public void GetExtract712_ReadsTheTalukasOwnDatabase()
        {
            // Regular taluka on a fresh instance: its rows are in the regular database only.
            WriteSurvey("v102", "2702");
            // The last flag is false, so the taluka is not finished and the regular database is
            // read.
            MarkPhase2Done("2702", false);
            // One tenure row shows the survey was read where v102 was written.
            Assert.Single(new LandRecordExtract().GetExtract712(Db.DataBaseName, "2702", Db.Schema, "12", "1", "", "", "", "", "", "", "", "v102").Tables["tenure_info"].Rows);

            // Phase-2 taluka: the survey is read from the phase-2 database, the village's
            // numbering from the regular one.
            WriteSurvey("v103", "2703", Db.Phase2);
            // The survey went to the phase-2 database only, so the census and check rows the
            // extract takes from the regular database are added there by hand.
            Db.Exec("insert into haveli.m_village_census (ccode, pending_mut_no_cnt) values ('v103', 5); insert into haveli.m_village_census_check values ('v103', true)");
            // Tenure 3 exists only in the phase-2 copy, since the seed wrote 1. Reading 3 shows
            // where the survey came from.
            Db.Exec("update haveli.form7 set tenure_code = 3 where ccode = 'v103'", Db.Phase2);
            MarkPhase2Done("2703", true);
            DataSet ds = new LandRecordExtract().GetExtract712(Db.DataBaseName, "2703", Db.Schema, "12", "1", "", "", "", "", "", "", "", "v103");
            Assert.Equal(3, ds.Tables["tenure_info"].Rows[0]["tenure_code"]);
        }

        [Fact]
        public void GetExtract712_OnFailureReturnsTheErrorTableWithItsLogReference()
        {
            // An unknown schema makes the query fail.
            DataSet ds = new LandRecordExtract().GetExtract712(Db.DataBaseName, "2701", "no_such_schema", "12", "1", "", "", "", "", "", "", "", "v104");

            // On failure the result holds only the error table.
            DataTable error = Assert.Single(ds.Tables.Cast<DataTable>());
            Assert.Equal("Error Table", error.TableName);
            // The error_log row for this village and for the host part of DataBaseName supplies
            // the reference number the message must carry.
            object sr = Db.Scalar("select max(sr) from rcis_uni.error_log where ccode = 'v104' and db_ip = '127.0.0.1'");
            // Only the start of the message is checked: the fixed text, the reference number and
            // the separator.
            Assert.StartsWith("कृपया पुन्हा प्रयत्न करा....!!!! Ref.no :  (डाटा एरर)  ------> " + sr + " : ", (string)error.Rows[0]["ErrorMessage"]);
        }

        [Fact]
        public void Display712Crop_NamesTheSevenTablesOfTheLastThreeYears()
        {
            // The year comes from the clock, so the window, and the year-3 row outside it, follow
            // the current year.
            int year = DateTime.Now.Year;
            // Taluka 2705's status row sets only one flag and leaves the rest null. phase2status
            // therefore counts no row, and the regular database is read.
            Db.Exec(string.Format(@"
insert into haveli.form12_crop (ccode, pin, year, crop_name, area) values ('v105', '12', {0}, 'Jowar', 1), ('v105', '12', {0} - 2, 'Wheat', 1), ('v105', '12', {0} - 3, 'Old', 1);
insert into haveli.form12_uncultiland (ccode, pin, year, land_type, area) values ('v105', '12', {0}, 'Fallow', 0.2);
insert into haveli.form12_remark (ccode, pin, year, remark) values ('v105', '12', {0} - 1, 'Older'), ('v105', '12', {0}, 'Latest');
insert into haveli.form12_irr_source (ccode, pin, year, irr_source) values ('v105', '12', {0}, 'Well'), ('v105', '12', {0}, 'Canal');
insert into rcis_uni.tbldrama_secondphase_status (taluka_code, mutaudit_delete_status) values ('2705', true);", year));

            // Arguments here run schema, taluka, village, then the nine pin parts.
            DataSet ds = new LandRecordExtract().display_712_crop(Db.DataBaseName, Db.Schema, "2705", "v105", "12", "", "", "", "", "", "", "", "");

            // The names follow the order of CropDataSet's statements.
            Assert.Equal(new[] { "form12_uncultiland_detail", "max_year_f12_remarks", "last_3_years_info", "f12_remark", "irr_sources_year_count",
                "irr_source_detail", "crop_info" }, ds.Tables.Cast<DataTable>().Select(table => table.TableName));
            Assert.Equal(new[] { "Fallow" }, Column(ds.Tables["form12_uncultiland_detail"], "land_type"));
            // Only the latest remark year's row appears, though 'Older' is inside the window.
            Assert.Equal(new[] { "Latest" }, Column(ds.Tables["max_year_f12_remarks"], "remark"));
            // Crop years inside the window, each listed once; year-3 is left out.
            Assert.Equal(new[] { (year - 2).ToString(), year.ToString() }, Column(ds.Tables["last_3_years_info"], "year"));
            Assert.Equal(new[] { "Older", "Latest" }, Column(ds.Tables["f12_remark"], "remark"));
            // Two sources in the current year give one row with a count of 2.
            Assert.Equal(new[] { "2" }, Column(ds.Tables["irr_sources_year_count"], "irr_source_count"));
            Assert.Equal(2, ds.Tables["irr_source_detail"].Rows.Count);
            // Ordered by year, so year-2's crop comes before the current one, and 'Old' falls
            // outside the window.
            Assert.Equal(new[] { "Wheat", "Jowar" }, Column(ds.Tables["crop_info"], "crop_name"));
        }

        [Fact]
        public void Display712Crop_ReadsAPhase2TalukaFromThePhase2Database()
        {
            // This crop exists only in the phase-2 database.
            Db.Exec(string.Format("insert into haveli.form12_crop (ccode, pin, year, crop_name) values ('v106', '12', {0}, 'Phase2 crop')", DateTime.Now.Year), Db.Phase2);
            MarkPhase2Done("2706", true);

            DataSet ds = new LandRecordExtract().display_712_crop(Db.DataBaseName, Db.Schema, "2706", "v106", "12", "", "", "", "", "", "", "", "");

            Assert.Equal(new[] { "Phase2 crop" }, Column(ds.Tables["crop_info"], "crop_name"));
        }

        [Fact]
        public void Setex_GivesTheInnerKindsTextAndTheNumberOfItsLogRow()
        {
            // An outer exception wraps a FormatException. The log row takes the inner type name
            // and its custom message, while the returned text ends with the outer message.
            string text = new RoRExceptionHandling().Setex(new Exception("outer", new FormatException("bad date")), "Page1", "clerk", "Save", "db", "web", "v107", "9");

            // Finds the log row by inner kind, custom message and login, to get the number the
            // returned text must hold.
            object sr = Db.Scalar("select sr from rcis_uni.error_log where ccode = 'v107' and error_code = 'System.FormatException' and custom_message = '  (सदर माहितीचे स्वरूप चुकीचे आहे  - एरर-5)' and login_id = 'clerk'");
            Assert.Equal("  (सदर माहितीचे स्वरूप चुकीचे आहे  - एरर-5)  ------> " + sr + " : outer", text);
        }

        [Fact]
        public void Setex_GivesNumberZeroWhenLoggingFails()
        {
            // Renaming the log table makes the log write fail. The finally block renames it back
            // so that later tests, which run one at a time, find it.
            Db.Exec("alter table rcis_uni.error_log rename to error_log_away");
            try
            {
                // With no log row, the reference number is 0, and the exception's own message
                // follows it.
                Assert.Equal("  (अवैध्य प्रक्रिया - एरर-7)  ------> 0 : cast", new RoRExceptionHandling().Setex(new InvalidCastException("cast"), "Page1", "", "", "", "", "v108", ""));
            }
            finally
            {
                Db.Exec("alter table rcis_uni.error_log_away rename to error_log");
            }
        }

        [Fact]
        public void FunreturnImgMutNo_GivesTheVillagesNumberingStart()
        {
            // A true check gives the lower numbering start, 100000; a false one gives the higher,
            // 5000000.
            Db.Exec("insert into haveli.m_village_census_check values ('v109', true), ('v110', false)");

            Assert.Equal(100000, new RoRcommonfun().funreturnImgMutNo(Db.DataBaseName, Db.Schema, "v109"));
            Assert.Equal(5000000, new RoR_VercodeDuplicate.RoRcommonfunedit().funreturnImgMutNo(Db.DataBaseName, Db.Schema, "v110"));
            // This overload runs on the caller's connection and transaction. The transaction is
            // never committed, so disposing it rolls it back.
            using (Npgsql.NpgsqlConnection connection = Db.Open())
            using (Npgsql.NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.Transaction = transaction;
                Assert.Equal(5000000, new RoRcommonfun().funreturnImgMutNo(Db.DataBaseName, Db.Schema, "v110", ref command));
            }
        }

        [Fact]
        public void RoRcommonfunCrop_RoutesAPhase2TalukasCallsToThePhase2Database()
        {
            // The same village code carries a different name in each database, so the returned
            // name shows which one was read.
            Db.Exec("insert into haveli.m_village_census (ccode, village_name) values ('v111', 'Regular name')");
            Db.Exec("insert into haveli.m_village_census (ccode, village_name) values ('v111', 'Phase2 name')", Db.Phase2);
            MarkPhase2Done("2711", true);
            MarkPhase2Done("2712", false);
            bool done;

            // The out flag reports the phase found for the taluka, and the object's later reads go
            // to the matching database.
            RoRcommonfun_crop crop = new RoRcommonfun_crop(Db.DataBaseName, "27", "2711", out done);
            Assert.True(done);
            Assert.Equal("Phase2 name", crop.funReturnSingleValue(Db.DataBaseName, "haveli.m_village_census", "village_name", "ccode='v111'", ""));

            crop = new RoRcommonfun_crop(Db.DataBaseName, "27", "2712", out done);
            Assert.False(done);
            Assert.Equal("Regular name", crop.funReturnSingleValue(Db.DataBaseName, "haveli.m_village_census", "village_name", "ccode='v111'", ""));
        }
    }
}
