/*
 * Checks that the reading and writing helpers of the three RoR common-function classes agree with
 * one another. Each test seeds rows with SQL under its own village or login codes. It then calls
 * many overloads with the same table, column, condition and order, and compares them all against
 * one expected value, row list or changed-row count. Column flattens a DataTable or reader to the
 * strings of its first column so results compare as arrays. Command binds a new command to a
 * caller's connection and transaction, which lets tests run helpers inside one uncommitted
 * transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Jobs 9 and 10: reading and writing any table, on a village database, on the linkage
    /// database and on a caller's command.
    /// </summary>
    public class ReadWriteTests
    {
        /// <summary>
        /// Schema-qualified table names passed as the table argument. Officers goes to overloads
        /// that take a database name, and Logins mostly to those that take none.
        /// </summary>
        private const string Officers = "haveli.m_officermast";
        private const string Logins = "rcis_uni.login_master";

        /// <summary>
        /// Reads the first column of every row, in row order. Convert.ToString turns DBNull into an
        /// empty string instead of throwing, so a null value compares as "".
        /// </summary>
        public static string[] Column(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0])).ToArray();
        }

        /// <summary>
        /// Loads the reader into a DataTable, which reads it through, and then reuses the table
        /// form. The strings keep the reader's row order.
        /// </summary>
        public static string[] Column(DbDataReader reader)
        {
            DataTable table = new DataTable();
            table.Load(reader);
            return Column(table);
        }

        /// <summary>
        /// Returns a new command each call, so a test can run its own SQL on a command the helpers
        /// have not touched. The transaction may be null, as in the audited-write test.
        /// </summary>
        public static DbCommand Command(NpgsqlConnection connection, NpgsqlTransaction transaction)
        {
            DbCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            return command;
        }

        /// <summary>
        /// The out flag from the constructor is ignored here. Every test that calls this helper
        /// builds the crop instance with the same arguments.
        /// </summary>
        private static RoRcommonfun_crop Crop()
        {
            bool done;
            return new RoRcommonfun_crop(Db.DataBaseName, "27", "2799", out done);
        }

        [Fact]
        public void ReadersOnAVillageDatabaseReturnTheSelectedRows()
        {
            // Two officers in village v301. Every reader below orders by username, so 'clerk'
            // comes before 'talathi'.
            Db.Exec("insert into haveli.m_officermast (ccode, username, user_type) values ('v301', 'talathi', '2'), ('v301', 'clerk', '1')");
            const string condition = "ccode='v301'", query = "select username from haveli.m_officermast where ccode='v301' order by username";
            RoRcommonfun fun = new RoRcommonfun();
            RoRcommonfun_crop crop = Crop();
            RoRCommonFunction function = new RoRCommonFunction();
            string[] both = { "clerk", "talathi" };

            // Single-value readers are expected to give the first row of the ordered result,
            // 'clerk', from each of the three classes.
            Assert.Equal(new[] { "clerk", "clerk", "clerk" }, new[] {
                fun.funReturnSingleValue(Db.DataBaseName, Officers, "username", condition, "username"),
                crop.funReturnSingleValue(Db.DataBaseName, Officers, "username", condition, "username"),
                new RoRCommonFunc().funReturnSingleValue(Db.DataBaseName, Officers, "username", condition, "username") });
            // count(*) with an empty order argument counts both v301 rows, so 2 is expected from
            // each class.
            Assert.Equal(new[] { 2, 2, 2 }, new[] {
                fun.funReturnSingleValueInt(Db.DataBaseName, Officers, "count(*)", condition, ""),
                crop.funReturnSingleValueInt(Db.DataBaseName, Officers, "count(*)", condition, ""),
                function.funReturnSingleValueInt(Db.DataBaseName, Officers, "count(*)", condition, "") });
            // The five-argument overloads take table, column, condition and order separately, and
            // the two-argument ones take the whole query text. All nine tables must list clerk
            // then talathi.
            foreach (DataTable table in new[] {
                fun.funReturnDataSet(Db.DataBaseName, Officers, "username", condition, "username").Tables[0],
                crop.funReturnDataSet(Db.DataBaseName, Officers, "username", condition, "username").Tables[0],
                function.funReturnDataSet(Db.DataBaseName, Officers, "username", condition, "username").Tables[0],
                fun.funReturnDataSet(Db.DataBaseName, query).Tables[0],
                crop.funReturnDataSet(Db.DataBaseName, query).Tables[0],
                function.funReturnDataSet(Db.DataBaseName, query).Tables[0],
                function.funReturnDataTable(Db.DataBaseName, Officers, "username", condition, "username"),
                function.funReturnDataTableSP(Db.DataBaseName, Officers, "username", condition, "username"),
                function.funExecuteQuery(Db.DataBaseName, query) })
                Assert.Equal(both, Column(table));
            // All four readers are created when the array is built, before any is read. Column
            // then drains each one in turn.
            foreach (DbDataReader reader in new[] {
                fun.funReturnDataReader(Db.DataBaseName, Officers, "username", condition, "username"),
                fun.funReturnDataReader1(Db.DataBaseName, Officers, "username", condition, "username"),
                crop.funReturnDataReader(Db.DataBaseName, Officers, "username", condition, "username"),
                crop.funReturnDataReader1(Db.DataBaseName, Officers, "username", condition, "username") })
                Assert.Equal(both, Column(reader));
        }

        [Fact]
        public void ReadersOnTheLinkageDatabaseReturnTheSelectedRows()
        {
            // The logins are inserted in reverse loginid order, so getting 'u301' back shows the
            // loginid ordering is applied, not insert order.
            Db.Exec("insert into rcis_uni.login_master (loginid, sevarth_id) values ('u302', 'S302'), ('u301', 'S301')");
            const string condition = "sevarth_id in ('S301', 'S302')";
            RoRcommonfun fun = new RoRcommonfun();
            RoRcommonfun_crop crop = Crop();
            RoRCommonFunction function = new RoRCommonFunction();

            // Seven single-value readers, some taking the database name and some not.
            // funReturnstring takes no order argument, so its condition picks S301 alone to give
            // one definite answer.
            Assert.Equal(Enumerable.Repeat("u301", 7), new[] {
                fun.funReturnSingleValueLink(Db.DataBaseName, Logins, "loginid", condition, "loginid"),
                fun.funReturnSingleValue(Logins, "loginid", condition, "loginid"),
                crop.funReturnSingleValuelink(Logins, "loginid", condition, "loginid"),
                crop.funReturnSingleValueLink(Db.DataBaseName, Logins, "loginid", condition, "loginid"),
                crop.funReturnSingleValue(Logins, "loginid", condition, "loginid"),
                function.funReturnSingleValueLink(Db.DataBaseName, Logins, "loginid", condition, "loginid"),
                function.funReturnstring(Logins, "loginid", "sevarth_id='S301'") });
            // Counts on the linkage table use an empty order, as on the village table, and both
            // logins match.
            Assert.Equal(new[] { 2, 2, 2 }, new[] {
                fun.funReturnSingleValueInt(Logins, "count(*)", condition, ""),
                crop.funReturnSingleValueInt(Logins, "count(*)", condition, ""),
                function.funReturnSingleValueInteger(Logins, "count(*)", condition, "") });
            // Every data set must list u301 before u302, despite the insert order.
            foreach (DataSet ds in new[] {
                fun.funReturnDataSet(Logins, "loginid", condition, "loginid"), fun.funReturnds(Logins, "loginid", condition, "loginid"),
                crop.funReturnDataSet(Logins, "loginid", condition, "loginid"), crop.funReturnds(Logins, "loginid", condition, "loginid") })
                Assert.Equal(new[] { "u301", "u302" }, Column(ds.Tables[0]));
        }

        [Fact]
        public void ReadersOnTheCallersCommandSeeItsUncommittedRows()
        {
            // One connection and one transaction that is never committed. Disposing it rolls back,
            // so the v303 row does not outlast the test.
            using (NpgsqlConnection connection = Db.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                DbCommand command = Command(connection, transaction);
                command.CommandText = "insert into haveli.m_officermast (ccode, username) values ('v303', 'inside')";
                command.ExecuteNonQuery();
                RoR_VercodeDuplicate.RoRcommonfunedit crop = new RoR_VercodeDuplicate.RoRcommonfunedit();
                const string condition = "ccode='v303'";

                // A fresh command on the same transaction is passed by ref to every reader. The
                // row inserted above is uncommitted, so only readers on this transaction can see
                // it.
                command = Command(connection, transaction);
                // Each reader leaves the command clean for the next call on it.
                Assert.Equal("inside", new RoRcommonfun().funReturnSingleValue(Db.DataBaseName, Officers, "username", condition, "", ref command));
                Assert.Equal("inside", crop.funReturnSingleValue(Db.DataBaseName, Officers, "username", condition, "", ref command));
                Assert.Equal("inside", crop.funReturnSingleValue(Officers, "username", condition, "", ref command));
                // The count through the caller's command is 1, the single uncommitted row.
                Assert.Equal(1, crop.funReturnSingleValueInt(Officers, "count(*)", condition, "", ref command));
                Assert.Equal(new[] { "inside" }, Column(crop.funReturnDataSet(Officers, "username", condition, "", ref command).Tables[0]));
                // The returned reader is read to the end by Column before the connection is
                // disposed.
                Assert.Equal(new[] { "inside" }, Column(crop.funReturnDataReader(Officers, "username", condition, "", ref command)));
            }
        }

        /// <summary>
        /// Returns username:user_type pairs for one village, sorted by username and joined by
        /// commas; for example, 'e:4'. A null user_type leaves nothing after the colon. A village
        /// with no rows aggregates to SQL null, which Convert.ToString turns into "".
        /// </summary>
        private static string Users(string ccode)
        {
            return Convert.ToString(Db.Scalar("select string_agg(username || ':' || coalesce(user_type, ''), ',' order by username) from haveli.m_officermast where ccode='" + ccode + "'"));
        }

        [Fact]
        public void WritesOnAVillageDatabaseReturnTheRowsChanged()
        {
            RoRcommonfun fun = new RoRcommonfun();
            RoRcommonfun_crop crop = Crop();
            RoRCommonFunction function = new RoRCommonFunction();

            // Five single-row inserts into v304, usernames a to e, each expected to report one
            // row. funInsertMaster takes the schema and the bare table name separately.
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] {
                fun.funInserSingleRecord(Db.DataBaseName, Officers, "ccode,username", "'v304','a'"),
                crop.funInserSingleRecord(Db.DataBaseName, Officers, "ccode,username", "'v304','b'"),
                function.funInsertValue(Db.DataBaseName, Officers, "ccode,username", "'v304','c'"),
                fun.funInsertMaster(Db.DataBaseName, Db.Schema, "m_officermast", "ccode,username", "'v304','d'"),
                crop.funInsertMaster(Db.DataBaseName, Db.Schema, "m_officermast", "ccode,username", "'v304','e'") });
            // Each update matches all five v304 rows and reports 5. They run in order, so
            // user_type 4 from the last one is what remains. The added 'ccode=none' branch matches
            // nothing and leaves the count at 5.
            Assert.Equal(new[] { 5, 5, 5, 5 }, new[] {
                fun.funUpdateValue1(Db.DataBaseName, Officers, "user_type='1'", "ccode='v304'"),
                crop.funUpdateValue1(Db.DataBaseName, Officers, "user_type='2'", "ccode='v304'"),
                function.funUpdateValue(Db.DataBaseName, Officers, "user_type='3'", "ccode='v304'"),
                function.funUpdate(Db.DataBaseName, Officers, "user_type='4'", "ccode='v304' or ccode='none'") });
            // Removes users a and b, one row each.
            Assert.Equal(new[] { 1, 1 }, new[] {
                fun.funDeleteRecord(Db.DataBaseName, Officers, "ccode='v304' and username='a'"),
                crop.funDeleteRecord(Db.DataBaseName, Officers, "ccode='v304' and username='b'") });
            // This delete's return value is not checked. The final state shows that user c is
            // gone.
            function.funDeleteRecord(Db.DataBaseName, Officers, "ccode='v304' and username='c'");
            // Builds a stored-procedure command by hand: the table name and the condition go in as
            // input parameters, and @para_id is an output parameter starting at 0.
            DataBaseHandler handler = new DataBaseHandler(Db.DataBaseName, "database Connection String");
            DbCommand delete = handler.SetCommandText("haveli.sp_delete", CommandType.StoredProcedure);
            handler.SetInParameter(delete, "@para_table_name", DbType.String, Officers);
            handler.SetInParameter(delete, "@para_condition_column", DbType.String, "ccode='v304' and username='d'");
            handler.SetOutParameter(delete, "@para_id", DbType.Int32, 0);
            // Runs the prepared command through the crop instance, which is expected to report one
            // row removed, user d.
            Assert.Equal(1, crop.ExecuteNonQuery(delete));

            // After deleting a, b, c and d, only e is left, carrying user_type 4 from the last
            // update.
            Assert.Equal("e:4", Users("v304"));
        }

        /// <summary>
        /// Lists status:login:app triples from the audit table for one village, with '-' for a null
        /// login or app name. There is no order here, so the triples join in the order the query
        /// yields them.
        /// </summary>
        private static string Audit(string ccode)
        {
            return Convert.ToString(Db.Scalar("select string_agg(mut_status_code || ':' || coalesce(login_id, '-') || ':' || coalesce(app_name, '-'), ',') from haveli.mutregister_audit where ccode='" + ccode + "'"));
        }

        [Fact]
        public void AuditedWritesCopyTheChangedRowsWithLoginAndAppName()
        {
            RoRCommonFunction function = new RoRCommonFunction();

            // An insert with sevarth ID S1 on a table that has an audit table. The expected audit
            // entry '1:S1:eMutation' shows the ID recorded as the login, with the app name filled
            // in.
            Assert.Equal(1, function.funInsertValueSevarthID(Db.DataBaseName, "haveli.mutregister", "ccode,mut_no,mut_status_code", "'v305',1,1", "S1"));
            Assert.Equal(1, function.funUpdateValueSevarthID(Db.DataBaseName, "haveli.mutregister", "mut_status_code=2", "ccode='v305'", "S2"));
            // A table without an _audit table beside it is written all the same.
            Assert.Equal(1, function.funInsertValueSevarthID(Db.DataBaseName, Officers, "ccode,username", "'v305','a'", "S3"));
            // The delete-insert procedure runs on a command with no transaction. It is expected to
            // remove the v305 mutation and add an audit row with no login or app name, '2:-:-'.
            using (NpgsqlConnection connection = Db.Open())
            {
                DbCommand command = Command(connection, null);
                function.funDeleteInsertRecordUsingSP(Db.DataBaseName, "haveli.mutregister", "ccode='v305'", ref command);
            }

            // Three audit rows: the audited insert, the audited update, and the copy made by the
            // delete.
            Assert.Equal("1:S1:eMutation,2:S2:eMutation,2:-:-", Audit("v305"));
            // count(*) comes back as a 64-bit value, so the expected zero is a long; a boxed int 0
            // would not equal it.
            Assert.Equal(0L, Db.Scalar("select count(*) from haveli.mutregister where ccode='v305'"));
            // The officer row from the third write is there, with an empty user_type.
            Assert.Equal("a:", Users("v305"));
        }

        [Fact]
        public void WritesOnTheLinkageDatabaseChangeItsRows()
        {
            RoRcommonfun fun = new RoRcommonfun();
            RoRcommonfun_crop crop = Crop();
            RoRCommonFunction function = new RoRCommonFunction();

            // Three logins share sevarth ID S306, one from each class's insert.
            Assert.Equal(new[] { 1, 1, 1 }, new[] {
                function.funInsertValueLinkage(Logins, "loginid,sevarth_id", "'u306','S306'"),
                fun.funInserSingleRecord(Logins, "loginid,sevarth_id", "'u307','S306'"),
                crop.funInserSingleRecord(Logins, "loginid,sevarth_id", "'u308','S306'") });
            // One update by sevarth ID changes all three rows, reported as 3.
            Assert.Equal(3, function.funUpdateValueLinkage(Logins, "username='Ram'", "sevarth_id='S306'"));
            // These two return values are not checked. The joined string below shows that each one
            // renamed only its own login.
            fun.funUpdateValue(Logins, "username='Sham'", "loginid='u307'");
            crop.funUpdateValue(Logins, "username='Hari'", "loginid='u308'");
            Assert.Equal("u306:Ram,u307:Sham,u308:Hari", Db.Scalar("select string_agg(loginid || ':' || username, ',' order by loginid) from rcis_uni.login_master where sevarth_id='S306'"));

            // u306 is deleted alone, then the remaining two by sevarth ID, giving 1 and 2.
            Assert.Equal(new[] { 1, 2 }, new[] { fun.funDeleteRecord(Logins, "loginid='u306'"), crop.funDeleteRecord(Logins, "sevarth_id='S306'") });
        }

        [Fact]
        public void WritesOnTheCallersCommandAreUndoneByItsRollback()
        {
            using (NpgsqlConnection connection = Db.Open())
            {
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    DbCommand command = Command(connection, transaction);
                    RoRcommonfun fun = new RoRcommonfun();
                    // The edit class is held through a RoRcommonfun_crop variable, so these calls
                    // bind to overloads that type declares.
                    RoRcommonfun_crop crop = new RoR_VercodeDuplicate.RoRcommonfunedit();
                    RoRCommonFunction function = new RoRCommonFunction();
                    string db = Db.DataBaseName;

                    // Each returns the rows it changed, as its own-connection form does.
                    Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 2, 2, 2, 1, 1, 1, 1, 1, 1 }, new[] {
                        fun.funInserSingleValue(db, Officers, "ccode,username", "'v306','a'", ref command),
                        fun.funInserSingleRecord(db, Officers, "ccode,username", "'v306','b'", ref command),
                        crop.funInserSingleValue(db, Officers, "ccode,username", "'v306','c'", ref command),
                        crop.funInserSingleRecord(db, Officers, "ccode,username", "'v306','d'", ref command),
                        function.funInserSingleValue(db, Officers, "ccode,username", "'v306','e'", ref command),
                        function.funInserSingleValueSevarthID_verify(db, Officers, "ccode,username", "'v306','f'", "S1", ref command),
                        fun.funUpdateValue(db, Officers, "user_type='1'", "username in ('a','b')", ref command),
                        crop.funUpdateValue(db, Officers, "user_type='2'", "username in ('c','d')", ref command),
                        function.funUpdateValue(db, Officers, "user_type='3'", "username in ('e','f')", ref command),
                        fun.funDeleteRecord(db, Officers, "ccode='v306' and username='a'", ref command),
                        crop.funDeleteRecord(db, Officers, "ccode='v306' and username='c'", ref command),
                        function.funDeleteRecord(db, Officers, "ccode='v306' and username='e'", ref command),
                        function.funInserSingleValueSevarthID(db, "haveli.mutregister", "ccode,mut_no,mut_status_code", "'v306',1,1", "S2", ref command),
                        function.funUpdateMutTables(db, "haveli.mutregister", "mut_status_code=2", "ccode='v306'", ref command, "S3"),
                        function.funDeleteRecordSevarthID(db, "haveli.mutregister", "ccode='v306'", "S4", ref command) });

                    // Reads both outcomes in one scalar on the same transaction. The updates leave
                    // b, d and f with types 1, 2 and 3, after a, c and e were deleted. The audit
                    // shows the mutation's insert, update and delete under S2, S3 and S4.
                    command.CommandText = "select (select string_agg(username || ':' || user_type, ',' order by username) from haveli.m_officermast where ccode='v306')"
                        + " || ' ' || (select string_agg(mut_status_code || ':' || login_id, ',') from haveli.mutregister_audit where ccode='v306')";
                    // The helpers share this command, so its type is set explicitly to keep this
                    // SQL from running as anything other than text.
                    command.CommandType = CommandType.Text;
                    Assert.Equal("b:1,d:2,f:3 1:S2,2:S3,2:S4", command.ExecuteScalar());
                    // Rolls back every write above, including the audit rows.
                    transaction.Rollback();
                }
            }
            // These reads run outside the rolled-back transaction. Empty strings mean no v306 rows
            // were kept.
            Assert.Equal("", Users("v306"));
            Assert.Equal("", Audit("v306"));
        }
    }
}
