/*
 * Checks the survey and mutation checks, which return coded strings or flags. Each test seeds rows
 * with SQL under its own village code and passes a pin table shaped like the checked-survey grid,
 * or separate pin arguments. The codes pinned down case by case are land-type words, "0" or ""
 * when nothing is found, a trailing '#' with a pass letter, and 'Blocked'. The dead-khata cases
 * run once with their own connection and once on a caller's transactional command.
 */
using System;
using System.Data;
using System.Data.Common;
using Npgsql;
using RoR_VercodeDuplicate;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Jobs 4 to 7: land type, open mutations, checks for a registered deed, dead khata.
    /// </summary>
    public class SurveyCheckTests
    {
        /// <summary>
        /// Builds the pin column plus eight sub-pin columns, one row per pin with every sub-pin
        /// empty. Callers set pin1 afterwards when a survey has a sub-division.
        /// </summary>
        private static DataTable Pins(params string[] pins)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "pin", "pin1", "pin2", "pin3", "pin4", "pin5", "pin6", "pin7", "pin8" })
                table.Columns.Add(column);
            foreach (string pin in pins)
                table.Rows.Add(pin, "", "", "", "", "", "", "", "");
            return table;
        }

        [Fact]
        public void FunCheckSurveyType_ChecksGovernmentLandThenRestrictionsThenBogvatdar2OverAllPins()
        {
            // v201 has tenure 2 and 3 and a stay, v202 a stay on pin 2 only, v203 only a
            // granted-permission entry, and v204 tenure 1 with nothing else.
            Db.Exec(@"insert into haveli.form7 (ccode, pin, tenure_code) values
                ('v201', '1', 2), ('v201', '2', 3), ('v202', '1', 2), ('v202', '2', 1), ('v203', '1', 2), ('v204', '1', 1);
                insert into haveli.form1c (ccode, pin, restriction) values ('v201', '1', 'Stay'), ('v202', '2', 'Stay'), ('v203', '1', 'Permission Granted')");
            RoRCommonFunction function = new RoRCommonFunction();

            // v201 carries a stay as well, yet GovernmentLand is reported, so that check comes
            // before restrictions.
            Assert.Equal("GovernmentLand", function.funCheckSurveyType(Db.DataBaseName, Db.Schema, Pins("1", "2"), "v201"));
            // v202's pin 1 has tenure 2, but the stay on pin 2 wins over the Bogvatdar2 result.
            Assert.Equal("1cBlocked", function.funCheckSurveyType(Db.DataBaseName, Db.Schema, Pins("1", "2"), "v202"));
            // A 'Permission Granted' restriction does not block, so tenure 2 gives Bogvatdar2Land.
            Assert.Equal("Bogvatdar2Land", function.funCheckSurveyType(Db.DataBaseName, Db.Schema, Pins("1"), "v203"));
            // Tenure 1 with no restriction gives an empty string from this check.
            Assert.Equal("", function.funCheckSurveyType(Db.DataBaseName, Db.Schema, Pins("1"), "v204"));
        }

        [Fact]
        public void FunCheckMutationOnSurvey_GivesTheLandTypeInEveryClass()
        {
            // One pin for each tenure code: 4, 2, 1 and 5.
            Db.Exec(@"insert into haveli.form7 (ccode, pin, tenure_code) values ('v205', '1', 4), ('v205', '2', 2), ('v205', '3', 1), ('v205', '4', 5)");
            bool done;
            // Three classes get the same pin-by-pin check, with all sub-pin arguments empty.
            Func<string, string>[] checks =
            {
                pin => new RoRCommonFunction().funCheckMutationOnSurvey(Db.DataBaseName, Db.Schema, pin, "", "", "", "", "", "", "", "", "v205"),
                pin => new RoRcommonfun().funCheckMutationOnSurvey(Db.DataBaseName, Db.Schema, pin, "", "", "", "", "", "", "", "", "v205"),
                pin => new RoRcommonfun_crop(Db.DataBaseName, "27", "2705", out done).funCheckMutationOnSurvey(Db.DataBaseName, Db.Schema, pin, "", "", "", "", "", "", "", "", "v205"),
            };
            foreach (Func<string, string> check in checks)
                Assert.Equal(new[] { "GovernmentLand", "Bogvatdar2Land", "Bogvatdar1Land", "0" }, new[] { check("1"), check("2"), check("3"), check("4") });
        }

        [Fact]
        public void FunCheckMutationOnSurveyODU_ListsUncertifiedSignedMutations()
        {
            // Mutations 7 and 8 share the pin, the or_codes and the pending sign data. They differ
            // only in name and status (1 and 2), and only 7 is expected in the message.
            Db.Exec(@"insert into haveli.mutregister (ccode, mut_no, mut_name, mut_status_code) values ('v206', 7, 'खरेदी', 1), ('v206', 8, 'वारस', 2);
                insert into haveli.mut_kharedi (ccode, pin, mut_no, or_code3, or_code4) values ('v206', '1', 7, 1, 0), ('v206', '1', 8, 1, 0);
                insert into haveli.mr_sign_data_pending_ferfar (ccode, pin, mut_no) values ('v206', '1', 7), ('v206', '1', 8)");
            RoRCommonFunction function = new RoRCommonFunction();

            // The "\\n" parts are a backslash and an n, not newlines. A pin with no rows returns
            // "0".
            Assert.Equal("\\n ODU : फेरफार : खरेदी- फेरफार क्र. 7  \\n", function.funCheckMutationOnSurvey_ODU(Db.DataBaseName, Db.Schema, Pins("1"), "v206"));
            Assert.Equal("0", function.funCheckMutationOnSurvey_ODU(Db.DataBaseName, Db.Schema, Pins("2"), "v206"));
        }

        [Fact]
        public void FunCheckMutationOnSurveyEdit_ListsMutationsMarkedForEdit()
        {
            // Both mutations are marked Edit. Mutation 9 has or_code4 1 and mutation 10 has 2, and
            // only 9 is listed.
            Db.Exec(@"insert into haveli.mut_kharedi (ccode, pin, mut_no, or_code4) values ('v207', '1', 9, 1), ('v207', '1', 10, 2);
                insert into haveli.edit_mut (ccode, pin, edit_mut_no, marked_flag) values ('v207', '1', 9, 'Edit'), ('v207', '1', 10, 'Edit')");
            RoRCommonFunction function = new RoRCommonFunction();

            Assert.Equal("\\n EDIT फेरफार: क्र. 9 \\n", function.funCheckMutationOnSurvey_Edit(Db.DataBaseName, Db.Schema, Pins("1"), "v207"));
            Assert.Equal("0", function.funCheckMutationOnSurvey_Edit(Db.DataBaseName, Db.Schema, Pins("2"), "v207"));
        }

        // A pending eMutation mutation on survey ccode/pin, from the village's pending start (5) up.
        private static void WritePendingMutation(string ccode, string pin, int mutNo, int mutType, string mutName)
        {
            // Writes a status-1 register row, an eMutation audit row, a survey row with or_code4
            // 0, and a seller 'Ram Rao' on khata 21. The format slots are {0} ccode, {1} pin, {2}
            // number, {3} type and {4} name.
            Db.Exec(string.Format(@"insert into haveli.mutregister (ccode, mut_no, mut_name, mut_type, mut_status_code) values ('{0}', {2}, '{4}', {3}, 1);
                insert into haveli.mutregister_audit (ccode, mut_no, app_name) values ('{0}', {2}, 'eMutation');
                insert into haveli.mut_kharedi (ccode, pin, mut_no, or_code4) values ('{0}', '{1}', {2}, 0);
                insert into haveli.mut_kharedi_seller (ccode, pin, mut_no, fname, seller_khata_no) values ('{0}', '{1}', {2}, 'Ram Rao', '21')",
                ccode, pin, mutNo, mutType, mutName));
        }

        [Fact]
        public void FunCheckMutationOnSurveyReg_KeepsDocumentsAndMarksThePassThatFound()
        {
            // Deed 12 of 2026 is the one being registered. Deeds 11/2026 and 12/2025 of v208 sit
            // on pins '1/A' and '5'. Both villages have a pending start of 5.
            Db.Exec(@"insert into rcis_uni.tblarticlemaster values ('A1', 'खरेदीखत');
                insert into haveli.m_village_census (ccode, pending_mut_no_cnt) values ('v208', 5), ('v209', 5);
                insert into haveli.tblinputentry (documentnumber, docyear, censuscode, articlecode) values (11, 2026, 'v208', 'A1'), (12, 2026, 'v208', 'A1'), (12, 2025, 'v208', 'A1');
                insert into haveli.tblpartydetails (documentnumber, docyear, pins, partytype, khata_no) values (11, 2026, '1/A', 'S', '5'), (12, 2026, '1/A', 'S', '5'), (12, 2025, '5', 'S', '5')");
            // Mutations 6 and 7 on pin 2 have different names. Mutation 8 on pin 3 has the same
            // name as 7. Mutation 9 is type 1, and mutation 4 is below the start of 5.
            WritePendingMutation("v208", "2", 6, 6, "आदेश व दस्तावेज");
            WritePendingMutation("v208", "2", 7, 6, "खरेदी");
            WritePendingMutation("v208", "3", 8, 6, "खरेदी");
            WritePendingMutation("v208", "4", 9, 1, "खरेदी");
            WritePendingMutation("v208", "4", 4, 6, "आदेश व दस्तावेज");
            RoRCommonFunction function = new RoRCommonFunction();
            // Sets sub-pin A only for pin 1 so that it matches the party row '1/A'. Each check is
            // made against deed 12 of 2026.
            Func<string, string, string> check = (ccode, pin) =>
            {
                DataTable pins = Pins(pin);
                pins.Rows[0]["pin1"] = pin == "1" ? "A" : "";
                return function.funCheckMutationOnSurveyReg(Db.DataBaseName, Db.Schema, pins, ccode, 12, 2026);
            };

            // Pass one: the other deed of the survey, not the one being registered.
            string document = "\\nदस्त नोंद : खरेदीखत - दस्त क्र. 11- दस्त वर्ष 2026 (खाता क्र.5), \\n#";
            // The deed message ends in '#' with no letter after it, unlike the mutation passes.
            Assert.Equal(document, check("v208", "1"));
            // The same number in another year is another deed, and is listed.
            Assert.Equal("\\nदस्त नोंद : खरेदीखत - दस्त क्र. 12- दस्त वर्ष 2025 (खाता क्र.5), \\n#", check("v208", "5"));
            // Pass two (listed names) stops before pass three's names; the seller's khata is shown.
            Assert.Equal("\\nफेरफार : आदेश व दस्तावेज- फेरफार क्र. 6 (खाता क्र.21), \\n#X", check("v208", "2"));
            // Mutation 8 has the same name as pin 2's mutation 7. Alone on pin 3, it is found by
            // pass three and marked W instead of X.
            Assert.Equal("\\nफेरफार : खरेदी- फेरफार क्र. 8 (खाता क्र.21), \\n#W", check("v208", "3"));
            // Pass four takes any other type, without '#'; mutations below the pending start are left out.
            Assert.Equal("\\nफेरफार : खरेदी- फेरफार क्र. 9 (खाता क्र.21), \\n", check("v208", "4"));
            // v209 has a pending start but no mutation rows, so it gives "0".
            Assert.Equal("0", check("v209", "4"));

            // Two checked pins: the deed message for 1/A and pass three's message for pin 3 are
            // joined in pin order.
            DataTable both = Pins("1", "3");
            both.Rows[0]["pin1"] = "A";
            Assert.Equal(document + "\\nफेरफार : खरेदी- फेरफार क्र. 8 (खाता क्र.21), \\n#W", function.funCheckMutationOnSurveyReg(Db.DataBaseName, Db.Schema, both, "v208", 12, 2026));
        }

        [Fact]
        public void FunCheckMutationOnSurveyKharediReg_BlocksOnlyOnASellersMutation()
        {
            // Deed 21/2026 is on pin 1/B/3 and deed 22/2025 on pin 7. The deed under check is
            // 22/2026.
            Db.Exec(@"insert into rcis_uni.tblarticlemaster values ('A2', 'गहाणखत');
                insert into haveli.m_village_census (ccode, pending_mut_no_cnt) values ('v210', 5);
                insert into haveli.tblinputentry (documentnumber, docyear, censuscode, articlecode) values (21, 2026, 'v210', 'A2'), (22, 2025, 'v210', 'A2');
                insert into haveli.tblpartydetails (documentnumber, docyear, pins, partytype) values (21, 2026, '1/B/3', 'S'), (22, 2025, '7', 'S')");
            WritePendingMutation("v210", "2", 6, 6, "खरेदी");
            RoRCommonFunction function = new RoRCommonFunction();

            // The survey 1, B, empty, 3 is expected to match the party row '1/B/3'. The deed is
            // listed without a khata and without 'Blocked'.
            Assert.Equal("\\nदस्त नोंद : गहाणखत - दस्त क्र. 21- दस्त वर्ष 2026, \\n",
                function.funCheckMutationOnSurveyKharediReg(Db.DataBaseName, Db.Schema, "v210", "1", "B", "", "3", "", "", "", "", "", "5", "Ram Rao", 22, 2026));
            // Deed 22 of 2025 has the checked number but another year, so it is listed.
            Assert.Equal("\\nदस्त नोंद : गहाणखत - दस्त क्र. 22- दस्त वर्ष 2025, \\n",
                function.funCheckMutationOnSurveyKharediReg(Db.DataBaseName, Db.Schema, "v210", "7", "", "", "", "", "", "", "", "", "5", "Ram Rao", 22, 2026));
            // Pin 2's pending mutation has a seller 'Ram Rao' on khata 21. Passing khata 21 and
            // 'RamRao' blocks, so the names are expected to match without the space.
            Assert.Equal("\\n खरेदी- फेरफार क्र. 6 (खाता क्र.21), \\nBlocked",
                function.funCheckMutationOnSurveyKharediReg(Db.DataBaseName, Db.Schema, "v210", "2", "", "", "", "", "", "", "", "", "21", "RamRao", 22, 2026));
            // Another seller name on the same khata gives an empty string, where other checks give
            // "0".
            Assert.Equal("",
                function.funCheckMutationOnSurveyKharediReg(Db.DataBaseName, Db.Schema, "v210", "2", "", "", "", "", "", "", "", "", "21", "Sham", 22, 2026));
        }

        [Fact]
        public void FunCheckDeadKhata_IsTrueWhenAllOwnersAreMarkedOrTheAreaIsZero()
        {
            // Khata 1 has two marked owners, khata 2 one marked and one unmarked, and khata 3 one
            // unmarked owner with zero area. In the preview table, khata 2 has zero area but anne
            // 8.
            Db.Exec(@"insert into haveli.form7_khata (ccode, pin, khata_no, total_area_h, potkharaba, anne, pai, marked) values
                ('v211', '1', '1', 1, 0, 0, 0, 'Y'), ('v211', '1', '1', 2, 0, 0, 0, 'Y'),
                ('v211', '1', '2', 1, 0, 0, 0, 'Y'), ('v211', '1', '2', 2, 0, 0, 0, ''),
                ('v211', '1', '3', 0, 0, 0, 0, '');
                insert into haveli.pre_form7_khata (ccode, pin, khata_no, total_area_h, potkharaba, anne, pai, marked) values
                ('v211', '1', '2', 0, 0, 8, 0, '')");
            RoRCommonFunc func = new RoRCommonFunc();
            // Only the khata and the report kind vary; the village, pin and empty sub-pins are
            // fixed.
            Func<string, string, bool> dead = (khata, report) => func.funCheckDeadKhata(Db.DataBaseName, Db.Schema, "v211", "1", "", "", "", "", "", "", "", "", khata, report);

            // Khata 4 is not on the survey: its area sums to null, and it is not dead.
            Assert.Equal(new[] { true, false, true, false }, new[] { dead("1", ""), dead("2", ""), dead("3", ""), dead("4", "") });
            // The preview table's area leaves out anne and pai, the regular one counts them.
            Assert.True(dead("2", "PREVIEW"));
        }

        [Fact]
        public void FunCheckDeadKhata_OnTheCallersCommandReadsInsideItsTransaction()
        {
            // The rows are written on the caller's uncommitted transaction, so they are visible
            // only to calls on this same command.
            using (NpgsqlConnection connection = Db.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                DbCommand command = connection.CreateCommand();
                command.Transaction = transaction;
                command.CommandText = @"insert into haveli.form7_khata (ccode, pin, khata_no, total_area_h, potkharaba, anne, pai, marked) values
                    ('v212', '1', '1', 1, 0, 0, 0, 'Y'), ('v212', '1', '2', 1, 0, 0, 0, '');
                    insert into haveli.pre_form7_khata (ccode, pin, khata_no, total_area_h, potkharaba, anne, pai, marked) values ('v212', '1', '2', 0, 0, 0, 0, '')";
                command.ExecuteNonQuery();
                RoRCommonFunc func = new RoRCommonFunc();
                // The ref-command overload takes no database name, and every call reuses the one
                // command.
                Func<string, string, bool> dead = (khata, report) => func.funCheckDeadKhata(Db.Schema, "v212", "1", "", "", "", "", "", "", "", "", khata, report, ref command);

                // Khata 2 is live in the regular table, with one unmarked owner, but dead in the
                // preview table, where its area is zero.
                Assert.Equal(new[] { true, false, true, false }, new[] { dead("1", ""), dead("2", ""), dead("2", "PREVIEW"), dead("4", "") });
            }
        }
    }
}
