/*
 * Checks the form 8A and khata routines of the RoR classes against the test database. It covers
 * summing owner rows into an in-memory 8A table, inserting and updating 8A rows, deleting by
 * khata, village or blank khata, copying between khata tables and updating the village census.
 * Tables made by Table and AddRow put the nine pin columns first, so data columns start at index
 * 9. Writes that take a DbCommand run through InTransaction and are committed before the test
 * reads them back with Db.Scalar.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;
using RoR_VercodeDuplicate;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Job 14: form 8A and khata processing.
    /// </summary>
    public class Form8aTests
    {
        /// <summary>
        /// Names of the nine survey columns that lead every table built here, in this order; AddRow
        /// fills the first with the pin and leaves the other eight blank.
        /// </summary>
        private static readonly string[] PinColumns = { "pin", "pin1", "pin2", "pin3", "pin4", "pin5", "pin6", "pin7", "pin8" };

        /// <summary>
        /// Columns added by name alone are string columns, so every value set here is held as text,
        /// and the first column given sits at index 9.
        /// </summary>
        private static DataTable Table(params string[] columns)
        {
            DataTable table = new DataTable();
            foreach (string column in PinColumns.Concat(columns))
                table.Columns.Add(column);
            return table;
        }

        private static void AddRow(DataTable table, string pin, params object[] values)
        {
            // Values must follow the given columns in order; e.g. AddRow(t, "1", "5", ...) on a
            // table whose first given column is khata_no gives pin 1, khata 5.
            table.Rows.Add(new object[] { pin, "", "", "", "", "", "", "", "" }.Concat(values).ToArray());
        }

        // Runs the calls on one command inside a transaction, then commits.
        private static void InTransaction(Action<DbCommand> calls)
        {
            // Commit is reached only if calls returns without throwing; disposing an uncommitted
            // Npgsql transaction rolls its writes back.
            using (NpgsqlConnection connection = Db.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                calls(ReadWriteTests.Command(connection, transaction));
                transaction.Commit();
            }
        }

        private static string Rows(string sql)
        {
            // Convert.ToString turns a null or DBNull scalar into an empty string, so a string_agg
            // over no rows compares equal to "".
            return Convert.ToString(Db.Scalar(sql));
        }

        [Fact]
        public void FunUpdateArea8aDS_SumsEachKhatasUnmarkedOwnersInEveryClass()
        {
            // Owner columns after the pins are khata_no, total area, potkharaba, assessment, anne,
            // pai and marked. Pin 1 khata 5 has two unmarked rows and one marked Y, and pin 2
            // khata 5 has one unmarked row.
            DataTable owners = Table("khata_no", "total_area_h", "potkharaba", "assessment", "anne", "pai", "marked");
            AddRow(owners, "1", "5", 1.0m, 0.5m, 10m, 8m, 1m, "");
            AddRow(owners, "1", "5", 2.0m, 0.0m, 20m, 8m, 2m, "");
            AddRow(owners, "1", "5", 4.0m, 0.0m, 40m, 0m, 0m, "Y");
            AddRow(owners, "2", "5", 9.0m, 0.0m, 90m, 16m, 0m, "");
            DbCommand command = null;
            // Each class gets the same table name, owners and ccode, and all three share the one
            // command variable by ref.
            Func<DataTable, DataTable>[] classes =
            {
                dt => new RoRcommonfun().funUpdateArea8aDS("haveli.form8a", dt, owners, "v501", ref command),
                dt => new RoRcommonfunedit().funUpdateArea8aDS("haveli.form8a", dt, owners, "v501", ref command),
                dt => new RoRCommonFunction().funUpdateArea8aDS("haveli.form8a", dt, owners, "v501", ref command),
            };
            foreach (Func<DataTable, DataTable> update in classes)
            {
                // A fresh 8A table for each class, so the sums of one class cannot carry into the
                // next check.
                DataTable form8a = Table("khata_no", "sum_total_area", "sum_area", "sum_assessment", "sum_anne", "sum_pai");
                AddRow(form8a, "1", "5");
                AddRow(form8a, "3", "5");

                DataTable summed = update(form8a);

                // Skip(10) passes the pins and khata_no to reach the five sums. Only pin 1's
                // unmarked rows count: total 1.0+2.0 plus potkharaba 0.5 gives 3.5, area 3.0,
                // assessment 10+20=30, anne 8+8=16 and pai 1+2=3. The marked 4.0 row and pin 2's
                // 9.0 row are left out.
                Assert.Equal("3.5 3.0 30 16 3", string.Join(" ", summed.Rows[0].ItemArray.Skip(10)));
                // Pin 3 has no owner rows, so its five sums stay unset and join to four spaces.
                Assert.Equal("    ", string.Join(" ", summed.Rows[1].ItemArray.Skip(10)));
            }
        }

        [Fact]
        public void FunInsertAndUpdateForm8a_WriteTheSumsAsTheirSqlSays()
        {
            DataTable form8a = Table("ccode", "khata_no", "sum_total_area", "sum_area", "sum_assessment", "sum_anne", "sum_pai");
            AddRow(form8a, "1", "v502", "5", "1.5000", "1.0000", "10", "8", "0");
            AddRow(form8a, "1", "v502", "6", "0.0000", "0.0000", "0", "0", "0");
            RoRCommonFunction function = new RoRCommonFunction();

            InTransaction(command => function.funInsertform8a("", "haveli.form8a", form8a, ref command));
            // The insert takes sum_total_area into total_area_h and sum_assessment into
            // assessment_8a; the khata whose total is 0.0000 is marked Y and the other is left
            // blank.
            Assert.Equal("5:1.5000:10:,6:0.0000:0:Y", Rows("select string_agg(khata_no || ':' || total_area_h || ':' || assessment_8a || ':' || marked, ',' order by khata_no) from haveli.form8a where ccode='v502'"));

            // The totals swap: khata 5 drops to zero and khata 6 rises to 2.0000, so the update
            // has to flip both marks.
            form8a.Rows[0]["sum_total_area"] = "0.0000";
            form8a.Rows[1]["sum_total_area"] = "2.0000";
            form8a.Rows[1]["sum_anne"] = "16";
            InTransaction(command => function.funUpdateform8a("", "haveli.form8a", form8a, ref command));
            // marked follows the new total.
            Assert.Equal("5:0.0000:8:Y,6:2.0000:16:", Rows("select string_agg(khata_no || ':' || total_area_h || ':' || anne || ':' || marked, ',' order by khata_no) from haveli.form8a where ccode='v502'"));
        }

        [Fact]
        public void FunInsertform8a_MarksAKhataWhoseAreasWereEnteredAsZero()
        {
            // One owner row with every area and assessment field zero, so all sums written to 8A
            // are zero.
            Db.Exec("insert into haveli.form7_khata (ccode, pin, khata_no, total_area_h, potkharaba, assessment, anne, pai, marked) values ('v512', '1', '7', 0, 0, 0, 0, 0, '')");
            RoRCommonFunction function = new RoRCommonFunction();
            DataTable owners = function.funReturnDataSet(Db.DataBaseName, "select * from haveli.form7_khata where ccode='v512'").Tables[0];
            DataTable form8a = Table("ccode", "khata_no", "sum_total_area", "sum_area", "sum_assessment", "sum_anne", "sum_pai");
            AddRow(form8a, "1", "v512", "7");
            DbCommand unused = null;

            // The sums are filled in memory first, and funInsertform8a then writes them in its own
            // committed transaction.
            function.funUpdateArea8aDS("haveli.form8a", form8a, owners, "v512", ref unused);
            InTransaction(command => function.funInsertform8a("", "haveli.form8a", form8a, ref command));

            // Taken out again, as Form8aDeletes_RemoveTheRowsTheyName counts the whole table.
            Assert.Equal("Y", Rows("delete from haveli.form8a where ccode='v512' returning marked"));
        }

        [Fact]
        public void Form8aDeletes_RemoveTheRowsTheyName()
        {
            // v503 has rows for pin 1 khata 1, pin 2 khata 1, a blank khata, khata 2, khata 500001
            // and khata 3. v504 is another village that the first deletes must leave alone, and
            // form1c gets one row for each village for the ccode delete.
            Db.Exec(@"insert into haveli.form8a (ccode, pin, khata_no) values
                ('v503', '1', '1'), ('v503', '2', '1'), ('v503', '1', ''), ('v503', '1', '2'), ('v503', '1', '500001'), ('v503', '1', '3'),
                ('v504', '1', '1'), ('v504', '1', '500001');
                insert into haveli.form1c (ccode, pin) values ('v503', '1'), ('v504', '1')");
            // Names pin 1 khata 1 as the rows to delete, in the DataSet's first table.
            DataSet named = new DataSet();
            named.Tables.Add(Table("khata_no"));
            AddRow(named.Tables[0], "1", "1");
            RoRCommonFunction function = new RoRCommonFunction();

            InTransaction(command =>
            {
                // The named delete matches on pin as well as khata, so pin 2 khata 1 stays; then
                // blank khatas go, then khata 2 by number.
                function.funDeleteForm8aRecords("haveli.form8a", named, "v503", ref command);
                function.funDeleteBlankKhataform8a("haveli.form8a", "v503", ref command);
                function.funDeleteKhata_No_Data("haveli.form8a", "v503", "2", ref command);
                function.funDeleteKhata_No_Data("haveli.form8a", "v503", "500001", ref command);
            });
            // What is left is pin 2's khata 1, khata 3 and the 500001 row, which its own delete
            // call is expected to keep. Ordering is by text, so '500001' sorts after '3'.
            Assert.Equal("2/1,1/3,1/500001", Rows("select string_agg(pin || '/' || khata_no, ',' order by khata_no) from haveli.form8a where ccode='v503'"));

            InTransaction(command =>
            {
                // The ccode delete clears v503 from both tables, but the assertion below still
                // expects its khata 500001 row, and v504 untouched.
                function.funDeleteccodedata("haveli.form8a", "v503", ref command);
                function.funDeleteccodedata("haveli.form1c", "v503", ref command);
            });
            Assert.Equal("v503/500001,v504/1,v504/500001", Rows("select string_agg(ccode || '/' || khata_no, ',' order by ccode, khata_no) from haveli.form8a"));
            Assert.Equal("v504", Rows("select string_agg(ccode, ',') from haveli.form1c where ccode in ('v503', 'v504')"));

            // An empty ccode clears the whole table, including v504 and the kept 500001 row;
            // count(*) comes back as a long.
            InTransaction(command => function.funDeleteccodedata("haveli.form8a", "", ref command));
            Assert.Equal(0L, Db.Scalar("select count(*) from haveli.form8a"));
        }

        [Fact]
        public void KhataCopies_CopyTheVillagesOrKhatasRows()
        {
            // Source rows: two khatas for v505, khata 1 for v506, and two survey rows of v507 in
            // form7.
            Db.Exec(@"insert into haveli.form7_khata (ccode, pin, khata_no) values ('v505', '1', '1'), ('v505', '1', '2'), ('v506', '1', '1');
                insert into haveli.form7 (ccode, pin) values ('v507', '1'), ('v507', '2')");
            RoRCommonFunction function = new RoRCommonFunction();

            InTransaction(command =>
            {
                // The target table comes first and the source second; the village-wise call copies
                // all of v505, the other only v506's khata 1.
                function.funInsertform7_khata_village_wise("haveli.pre_form7_khata", "haveli.form7_khata", "v505", ref command);
                function.funInsertform7_khata_villageAndKhata_wise("haveli.pre_form7_khata", "haveli.form7_khata", "v506", "1", ref command);
            });
            // This call takes the database name rather than the command, so it runs outside the
            // shared transaction; it copies v507's form7 rows into form1c.
            function.funInsertfbefore(Db.DataBaseName, "haveli.form1c", "haveli.form7", "v507");

            Assert.Equal("v505/1,v505/2,v506/1", Rows("select string_agg(ccode || '/' || khata_no, ',' order by ccode, khata_no) from haveli.pre_form7_khata where ccode in ('v505', 'v506')"));
            Assert.Equal("1,2", Rows("select string_agg(pin, ',' order by pin) from haveli.form1c where ccode='v507'"));

            // Without a village each copies the whole table, on a command last used for a delete.
            Db.Exec("create table haveli.khata_copy (like haveli.form1c); create table haveli.khata_source (like haveli.form1c); insert into haveli.khata_source (ccode, pin) values ('v513', '1'), ('v514', '2')");
            InTransaction(command =>
            {
                function.funDeleteccodedata("haveli.khata_copy", "v513", ref command);
                function.funInsertform7_khata_village_wise("haveli.khata_copy", "haveli.khata_source", "", ref command);
            });
            InTransaction(command =>
            {
                function.funDeleteccodedata("haveli.khata_copy", "v515", ref command);
                function.funInsertform7_khata_villageAndKhata_wise("haveli.khata_copy", "haveli.khata_source", "", "1", ref command);
            });
            function.funInsertfbefore(Db.DataBaseName, "haveli.khata_copy", "haveli.khata_source", "");
            // Each of the three calls copied both source rows, and the khata argument 1 did not
            // narrow the second copy, which gives three rows of each ccode.
            Assert.Equal("v513,v513,v513,v514,v514,v514", Rows("select string_agg(ccode, ',' order by ccode) from haveli.khata_copy"));
        }

        [Fact]
        public void FunInsertformTable_CopiesTheRowsOfItsCondition()
        {
            Db.Exec("insert into haveli.mut_deal (ccode, pin, mut_no) values ('v508', '1', 1), ('v508', '2', 2)");

            // The last argument is a where condition; only mutation 2 of v508 matches, so only pin
            // 2 is copied.
            InTransaction(command => new RoRCommonFunction().funInsertformTable("haveli.mr_sign_data_pending_ferfar", "haveli.mut_deal", "ccode='v508' and mut_no=2", ref command));

            Assert.Equal("2", Rows("select string_agg(pin, ',') from haveli.mr_sign_data_pending_ferfar where ccode='v508'"));
        }

        [Fact]
        public void FunUpdateForm7khataArea_SetsTheAreaOfItsOwnersButTheFirstKhataType()
        {
            // Khata 5 of v509 has two type 2 owners, with anne 8 and anne 4, and one type 1 owner
            // with anne 8, each of area 1.
            Db.Exec(@"insert into haveli.form7_khata (ccode, pin, khata_no, khata_type, anne, pai, total_area_h, potkharaba) values
                ('v509', '1', '5', '2', 8, 0, 1, 0), ('v509', '1', '5', '2', 4, 0, 1, 0), ('v509', '1', '5', '1', 8, 0, 1, 0)");
            DataTable areas = Table("ccode", "khata_no", "anne", "pai", "total_area_h", "potkharaba");
            AddRow(areas, "1", "v509", "5", "8", "0", "2.5", "0.25");

            // The call is expected to report 1 for this single areas row.
            InTransaction(command => Assert.Equal(1, new RoRCommonFunction().funUpdate_form7khata_area("", "haveli.form7_khata", areas, ref command)));

            // Only one type 2 row takes the new 2.5000 area and 0.2500 potkharaba. The type 1 row
            // keeps 1.0000 even though its anne and pai equal those of the areas row.
            Assert.Equal("1:1.0000:0.0000,2:1.0000:0.0000,2:2.5000:0.2500", Rows("select string_agg(khata_type || ':' || total_area_h || ':' || potkharaba, ',' order by khata_type, total_area_h) from haveli.form7_khata where ccode='v509'"));
        }

        [Fact]
        public void VillageUpdates_MarkTheVillageAndFillItsName()
        {
            Db.Exec("insert into haveli.m_village_census (ccode, village_name, village_select) values ('v510', 'Wagholi', false), ('v511', 'Lohegaon', false)");
            RoRCommonFunction function = new RoRCommonFunction();

            // Arguments go table, command, then ccode; v510's village_select turns true.
            InTransaction(command => function.funUpdateVillageCensus("haveli.m_village_census", ref command, "v510"));
            DataTable villages = new DataTable();
            villages.Columns.Add("ccode");
            villages.Columns.Add("village_name");
            villages.Rows.Add("v511", "");
            // funUpdateDS writes into the passed table, filling v511's blank village_name from
            // m_village_census, while v511's village_select stays false.
            function.funUpdateDS(Db.DataBaseName, Db.Schema, villages);

            Assert.Equal("v510:true,v511:false", Rows("select string_agg(ccode || ':' || village_select, ',' order by ccode) from haveli.m_village_census where ccode in ('v510', 'v511')"));
            Assert.Equal("Lohegaon", villages.Rows[0]["village_name"]);
        }
    }
}
