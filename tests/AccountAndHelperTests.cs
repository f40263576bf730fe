/*
 * Tests the account, error-logging, message, date, input and survey-number helpers of several
 * library classes against the shared test database. Each test writes its rows with Db.Exec, calls
 * the helper, then checks the return value or reads the outcome back with Db.Scalar. Where several
 * classes offer the same helper, their methods are gathered into delegate arrays, and one loop
 * asserts identical results for each.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using RoR_VercodeDuplicate;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Jobs 16 to 19: accounts, error details, report messages, dates, input and survey text.
    /// </summary>
    public class AccountAndHelperTests
    {
        /// <summary>
        /// No test in this file writes a phase-2 status row for taluka 2799. The results these
        /// tests assert come from the regular database that Db.Exec writes to.
        /// </summary>
        private static RoRcommonfun_crop Crop()
        {
            // The constructor requires this out flag; its value is not used here.
            bool done;
            return new RoRcommonfun_crop(Db.DataBaseName, "27", "2799", out done);
        }

        [Fact]
        public void FunReturnstring_FindsTheValueForALoginAndPassword()
        {
            Db.Exec("insert into rcis_uni.login_master (loginid, loginpassword, sevarth_id) values ('u701', 'pw', 'S701')");
            RoRCommonFunction function = new RoRCommonFunction();

            // The right login and password give the stored value. A wrong password gives the empty
            // string, not null.
            Assert.Equal("S701", function.funReturnstring("rcis_uni.login_master", "sevarth_id", "u701", "pw", "sevarth_id"));
            Assert.Equal("", function.funReturnstring("rcis_uni.login_master", "sevarth_id", "u701", "wrong", ""));
        }

        [Fact]
        public void FunUpdatePassword_ChangesItOnlyWhenTheOldOneMatches()
        {
            // Two users share the village code, so the final check can show that only the named
            // user's row changed.
            Db.Exec("insert into haveli.m_officermast (ccode, username, password) values ('v702', 'u702', 'old'), ('v702', 'u703', 'old')");
            Action<string, string, Label>[] classes =
            {
                (user, oldPass, label) => new RoRcommonfun().funUpdatePassword(Db.DataBaseName, "haveli.m_officermast", oldPass, "new", user, ref label),
                (user, oldPass, label) => Crop().funUpdatePassword(Db.DataBaseName, "haveli.m_officermast", oldPass, "new", user, ref label),
            };
            foreach (Action<string, string, Label> update in classes)
            {
                // Resets both rows before each class so that the second class also starts from the
                // password 'old'.
                Db.Exec("update haveli.m_officermast set password = 'old' where ccode = 'v702'");
                Label wrong = new Label(), right = new Label();
                // A wrong old password must leave the row alone and report failure; the matching
                // one must change it to 'new'.
                update("u702", "guess", wrong);
                update("u702", "old", right);

                Assert.Equal("Password Not Changed", wrong.Text);
                // Both label texts are compared exactly as the library writes them.
                Assert.Equal("Paswword Updated", right.Text);
                // Ordered by username: u702 now holds 'new' while u703 keeps 'old'.
                Assert.Equal("u702:new,u703:old", Db.Scalar("select string_agg(username || ':' || password, ',' order by username) from haveli.m_officermast where ccode = 'v702'"));
            }
        }

        [Fact]
        public void HistoryInserts_CopyTheUsersRows()
        {
            // S704 has one token and two MAC rows. S705's rows are there to show they are not
            // copied.
            Db.Exec(@"insert into rcis_uni.dsc_tokenmaster values ('S704', 'T1'), ('S705', 'T2');
                insert into rcis_uni.mac_master values ('S704', 'M1'), ('S704', 'M2'), ('S705', 'M3')");
            RoRcommonfun fun = new RoRcommonfun();

            // Each call returns the number of rows it copied: 1 token and 2 MACs, once for each of
            // the two classes.
            Assert.Equal(new[] { 1, 2, 1, 2 }, new[] {
                fun.funInserSingleRecordInHistory_DSCTOCKENMASTER("S704"), fun.funInserSingleRecordInHistory_MACMASTER("S704"),
                Crop().funInserSingleRecordInHistory_DSCTOCKENMASTER("S704"), Crop().funInserSingleRecordInHistory_MACMASTER("S704") });
            // Each class copied S704's token, so T1 appears twice and nothing of S705 appears.
            // Likewise, each MAC appears twice.
            Assert.Equal("T1,T1", Db.Scalar("select string_agg(token_no, ',') from rcis_uni.dsc_tokenmaster_history where sevarth_id in ('S704', 'S705')"));
            Assert.Equal("M1,M1,M2,M2", Db.Scalar("select string_agg(mac_address, ',' order by mac_address) from rcis_uni.mac_master_history where sevarth_id in ('S704', 'S705')"));
        }

        [Fact]
        public void FunInsertError_WritesTheErrorDetailRowAndErrorstrGivesTheMessage()
        {
            Db.Exec("insert into rcis_uni.error_master values ('E3', 'त्रुटी')");
            // The quote in the form name checks that it reaches the stored row intact. The time
            // strings are day-first.
            Assert.Equal(1, new RoRcommonfun().funInsertError(Db.DataBaseName, Db.Schema, "u706", "Page'1", "14/12/2026 10:00", "E1", "first"));
            Assert.Equal(1, Crop().funInsertError(Db.DataBaseName, Db.Schema, "u706", "Page2", "14/12/2026 10:01", "E2", "second"));
            // funInsertErrorstr returns error_master's message for the code and still writes a
            // detail row, as the Page3 and Page4 entries below show.
            Assert.Equal("त्रुटी", new RoRcommonfun().funInsertErrorstr(Db.DataBaseName, Db.Schema, "u706", "Page3", "14/12/2026 10:02", "E3", "third"));
            Assert.Equal("त्रुटी", Crop().funInsertErrorstr(Db.DataBaseName, Db.Schema, "u706", "Page4", "14/12/2026 10:03", "E3", "fourth"));

            // The time strings rise by one minute per call, so ordering by date_time gives the
            // four rows in call order.
            Assert.Equal("Page'1:E1:first,Page2:E2:second,Page3:E3:third,Page4:E3:fourth", Db.Scalar("select string_agg(form_name || ':' || error_code || ':' || error_dtls, ',' order by date_time) from rcis_uni.error_details where login_id = 'u706'"));
        }

        [Fact]
        public void FunReturnMessageValue_GivesEachKeysMessageAndNothingForAnother()
        {
            RoRCommonFunction function = new RoRCommonFunction();

            // Only message prefixes are compared. A key with no message gives the empty string.
            Assert.StartsWith("\nडेटा दुरुस्ती आज्ञावली एक्सटेंडेड (DBA Tool)  -\n सर्व कॉलम डुप्लीकेट", function.funReturnMessageValue("AllDup"));
            Assert.StartsWith("प्रतिबंधीत सर्व्हे / गट क्रमांक अहवाल - ३ (गाव नमुना १ व ७", function.funReturnMessageValue("अहवाल - ३"));
            Assert.StartsWith("सुचना:- सदर सर्व्हे क्रमांकावर  ७ वरील", function.funReturnMessageValue("क्षेत्र तफावत"));
            Assert.Equal("", function.funReturnMessageValue("अहवाल - १५"));
        }

        [Fact]
        public void DateHelpers_SwapDayAndMonth()
        {
            // All four converters, ConvertDateToddMMyyyyFormat among them, must turn day-first
            // input into month/day/year with slashes, whether the input uses '/' or '-'.
            Func<string, string>[] toMdy = { new RoRcommonfun().ConvertToMDY, new RoRcommonfunedit().ConvertToMDY, new RoRCommonFunction().ConvertToMDY, new RoRcommonfunedit().ConvertDateToddMMyyyyFormat };
            foreach (Func<string, string> convert in toMdy)
                Assert.Equal(new[] { "12/25/2026", "12/25/2026" }, new[] { convert("25/12/2026"), convert("25-12-2026") });
            // Text that is not a date comes back unchanged from this converter.
            Assert.Equal("bad", new RoRcommonfunedit().ConvertDateToddMMyyyyFormat("bad"));

            RoRCommonFunc func = new RoRCommonFunc();
            // convertToMMDDYYY returns a DateTime and reads both day-first slashed text and
            // year-first dashed text.
            Assert.Equal(new DateTime(2026, 12, 25), func.convertToMMDDYYY("25/12/2026"));
            Assert.Equal(new DateTime(2026, 12, 25), func.convertToMMDDYYY("2026-12-25"));
        }

        [Fact]
        public void IsValidInput_RefusesMarkupCharactersAndOtherTypes()
        {
            Func<string, string, bool>[] classes = { new RoRcommonfun().IsValidInput, new RoRcommonfunedit().IsValidInput };
            foreach (Func<string, string, bool> valid in classes)
            {
                // With type "UTF", Devanagari letters, spaces, digits and '/' pass. Each of the
                // five markup characters fails, and the other type name fails even for plain text.
                Assert.True(valid("UTF", "रामचंद्र पाटील 12/1"));
                Assert.All(new[] { "a<b", "a>b", "a'b", "a&b", "a\"b" }, input => Assert.False(valid("UTF", input)));
                Assert.False(valid("ASCII", "plain"));
            }
        }

        [Fact]
        public void ReturnPins_JoinsTheNonEmptyPartsWithSlashes()
        {
            // Nine text columns named like the survey parts. Empty parts are dropped, so "12", "A"
            // and "3" join as 12/A/3.
            DataTable pins = new DataTable();
            foreach (string column in new[] { "pin", "pin1", "pin2", "pin3", "pin4", "pin5", "pin6", "pin7", "pin8" })
                pins.Columns.Add(column);
            pins.Rows.Add("12", "", "A", "", "", "", "", "", "3");

            Assert.Equal("12/A/3", new RoRCommonFunction().returnPins(pins.Rows[0]));
        }
    }
}
