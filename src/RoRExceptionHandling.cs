/*
 * Turns an exception into a user-facing message and records it in an error log table. Setex picks
 * the exception to classify, appends a fixed localized message for its type, then calls SetError,
 * which inserts a row through DataBaseHandler and returns the generated id. That id and the outer
 * exception's message are appended to the text that is returned. Setex stores the page and login
 * in instance fields before calling SetError, which reads them when it builds the insert.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Npgsql;
using System.Security.Cryptography;
using System.Text;
using ClassLibrary1;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ClassLibrary1
{   
    public class RoRExceptionHandling
    {
        #region Variables

        /// <summary>
        /// Set by Setex on each call and read by SetError, so they always hold the values of the
        /// latest Setex call.
        /// </summary>
        string Page_name = "";
        string login_id = "";

        /// <summary>
        /// Id of the log row written by the latest Setex call, or 0 when logging failed.
        /// </summary>
        long error_code = 0;

        #endregion

        #region My Exception Handler

        public string Setex(Exception ex, string pagename,string loginid, string methodname, String dbip, String webip, string code, string mutno)
        {
            Page_name = pagename;
            login_id = loginid;

            StringBuilder stringBuilder = new StringBuilder();
            // When there is no inner exception, GetBaseException returns ex itself, so the
            // exception classified is either the direct inner exception or ex.
            Exception exception = (ex.InnerException == null) ? ex.GetBaseException() : ex.InnerException;

            // Order matters: ArgumentNullException derives from ArgumentException, and most of the
            // types tested before the SystemException branch derive from SystemException, so a
            // more general test placed earlier would hide the specific ones.
            if (exception is HttpException)
            {
                stringBuilder.Append(" नेटवर्क एरर. पुन्हा प्रयत्न करा !!");
            }

            else if (exception is DataException)
            {
                stringBuilder.Append("  (डाटा एरर)");
            }

            else if (exception is AccessViolationException)
            {
                stringBuilder.Append("  (प्रवेश उल्लंघन एरर एरर-1)");
            }

            else if (exception is ApplicationException)
            {
                stringBuilder.Append("  (अज्ञावली मधे अडचण आहे - एरर-2)");
            }

            else if (exception is ArgumentNullException)
            {
                stringBuilder.Append("  (सदर प्रक्रियेसाठी अनिवार्य माहिती उपलब्ध नाही - एरर-3)");
            }

            else if (exception is ArgumentException)
            {
                stringBuilder.Append("  (सदर प्रक्रियेसाठी अनिवार्य माहिती उपलब्ध नाही - एरर-4)");
            }

            else if (exception is FormatException)
            {
                stringBuilder.Append("  (सदर माहितीचे स्वरूप चुकीचे आहे  - एरर-5)");
            }

            else if (exception is IndexOutOfRangeException)
            {
                stringBuilder.Append("  (डाटा उपलब्ध नाही - एरर-6)");
            }

            else if (exception is InvalidCastException)
            {
                stringBuilder.Append("  (अवैध्य प्रक्रिया - एरर-7)");
            }

            else if (exception is TimeoutException)
            {
                stringBuilder.Append("कनेक्शन तुटले आहे किंवा आपले सेशन समाप्त झाले आहे .. पुन्हा प्रयत्न करा - एरर-8 !!");
            }

            else if (exception is NullReferenceException)
            {
                stringBuilder.Append("  (अपूर्ण माहिती - एरर-9)");
            }

            else if (exception is ArithmeticException)
            {
                stringBuilder.Append("  (अंकगणित-एरर-10)");
            }

            else if (exception is InvalidOperationException)
            {
                stringBuilder.Append(" (अवैध्य प्रक्रिया-एरर-11)");
            }

            else if (exception is OutOfMemoryException)
            {
                stringBuilder.Append(" (अपुरी मेमरी -एरर-12)");
            }

            else if (exception is StackOverflowException)
            {
                stringBuilder.Append(" (स्टॅक ओवर फ्लो - एरर-13)");
            }

            else if (exception is SystemException)
            {
                stringBuilder.Append(" सर्वर एरर.. - एरर-14 ");
            }
            else
            {
                stringBuilder.Append(" - एरर-15 ");
            }

            // The logged error code is the text before the first colon of ToString, which starts
            // with the type name. For example, "System.FormatException: Input string..." gives
            // "System.FormatException". The details logged are always the outer ex.Message.
            if (ex.InnerException != null)
            {
                error_code = SetError(ex.InnerException.ToString().Split(':')[0], ex.Message, methodname, dbip, webip, code, mutno, stringBuilder.ToString());
            }
            else
            {
                error_code = SetError(ex.ToString().Split(':')[0], ex.Message, methodname, dbip, webip, code, mutno, stringBuilder.ToString());
            }
            // For example, if the insert returns 42, the result ends with "  ------> 42 : "
            // followed by the message. If logging failed, 0 appears instead.
            stringBuilder.Append("  ------> ");
            stringBuilder.Append(error_code);
            stringBuilder.Append(" : ");
            stringBuilder.Append(ex.Message);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Any exception raised while finding the connection, building the command or running it is
        /// swallowed, and 0 is returned.
        /// </summary>
        private long SetError(string errorcode, string errormsg, string method_name, string db_ip, string web_ip, string ccode, string mut_no, string custmsg)
        {
            try
            {
                string connString = "";
                // The last connection string entry whose name contains "linkage" and whose value
                // contains "link" wins. If none match, connString stays empty.
                foreach (ConnectionStringSettings cs in ConfigurationManager.ConnectionStrings)
                {
                    if (cs.Name.ToLower().Contains("linkage") && cs.ConnectionString.ToLower().Contains("link"))
                    {
                        connString = cs.Name;
                    }
                }

                // The connection string's name, not its value, is passed to DataBaseHandler.
                DataBaseHandler dh = new DataBaseHandler(connString);
                string command;
                DbCommand dbcommand;
                long sr;

                // PostgreSQL syntax: now() fills the timestamp, and "returning sr" makes the
                // insert yield the new row's id, which ExecuteScalar reads. The app name is a
                // fixed literal.
                command = "insert into rcis_uni.error_log(login_id, app_name, form_name, method_name, date_time, error_code, error_dtls, custom_message, db_ip, web_ip, ccode, mut_no) " +
                          "values(@login_id,'712DLL',@form_name,@method_name,now(),@error_code,@error_dtls,@custom_message,@db_ip,@web_ip,@ccode,@mut_no) returning sr;";

                dbcommand = dh.SetCommandText(command, CommandType.Text);
                AddParameter(dbcommand, "@login_id", login_id);
                AddParameter(dbcommand, "@form_name", Page_name);
                AddParameter(dbcommand, "@method_name", method_name);
                AddParameter(dbcommand, "@error_code", errorcode);
                AddParameter(dbcommand, "@error_dtls", errormsg);
                AddParameter(dbcommand, "@custom_message", custmsg);
                AddParameter(dbcommand, "@db_ip", db_ip);
                AddParameter(dbcommand, "@web_ip", web_ip);
                AddParameter(dbcommand, "@ccode", ccode);
                AddParameter(dbcommand, "@mut_no", mut_no);
                sr = dh.ExecuteScalar(dbcommand);

                return sr;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static void AddParameter(DbCommand command, string name, string value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // A null value is stored as an empty string, so every parameter always carries a
            // value.
            parameter.Value = value ?? "";
            command.Parameters.Add(parameter);
        }
        #endregion
    }
}
