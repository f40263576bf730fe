using System;
using System.Data;
using Npgsql;
using Xunit;

// The tests share one database and read what they wrote, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Writes and reads the test data directly, beside the library, on the databases of db/start.sh.
    /// </summary>
    public static class Db
    {
        public const string DataBaseName = "host=127.0.0.1#database=ror_link";
        public const string Schema = "haveli";
        public const string Phase2 = "ror_phase2";

        public static void Exec(string sql, string database = "ror_link")
        {
            using (NpgsqlConnection connection = Open(database))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        public static object Scalar(string sql, string database = "ror_link")
        {
            using (NpgsqlConnection connection = Open(database))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                return command.ExecuteScalar();
        }

        public static NpgsqlConnection Open(string database = "ror_link")
        {
            NpgsqlConnection connection = new NpgsqlConnection("Host=127.0.0.1;Port=55432;Username=postgres;Database=" + database);
            connection.Open();
            return connection;
        }
    }
}
