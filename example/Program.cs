using System;
using System.Data;
using ClassLibrary1;

namespace Example
{
    /// <summary>
    /// Prints the crop part and then the 7/12 extract of survey 12/1 of the sample village
    /// (sample-data.sql), table by table.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            const string dataBaseName = "host=127.0.0.1#database=ror_link";
            LandRecordExtract extract = new LandRecordExtract();
            Print(extract.display_712_crop(dataBaseName, "haveli", "2725", "272500010001", "12", "1", "", "", "", "", "", "", ""));
            Print(extract.GetExtract712(dataBaseName, "2725", "haveli", "12", "1", "", "", "", "", "", "", "", "272500010001"));
        }

        private static void Print(DataSet ds)
        {
            foreach (DataTable table in ds.Tables)
            {
                Console.WriteLine("== " + table.TableName);
                foreach (DataRow row in table.Rows)
                    Console.WriteLine("   " + string.Join(" | ", row.ItemArray));
            }
        }
    }
}
