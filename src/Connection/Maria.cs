/*
 * Opens one MySQL connection in the constructor, built from the Database section of the settings
 * file plus the database passed in, and keeps it open until Dispose. Every public method builds
 * its command through Command, which binds the given values as unnamed parameters in order. The
 * readers take no values, and Execute and ExecuteAsync return the command's LastInsertedId.
 */
using System;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using torteRio.Models;

namespace torteRio.Connection
{
    /// <summary>
    /// One open connection to a database of the MariaDB server named in the settings file
    /// (section Database). '?' placeholders take the values passed after the SQL, in order.
    /// </summary>
    public class Maria : IDisposable
    {
        private const string section = "Database";
        private readonly MySqlConnection _connection;

        public Maria(string database)
        {
            // A Port that is missing or not a whole number, such as "" or "abc", falls back to
            // 3306.
            var builder = new MySqlConnectionStringBuilder
            {
                Server = Global.IniLib.Read(section, "Server"),
                Port = uint.TryParse(Global.IniLib.Read(section, "Port"), out uint port) ? port : 3306,
                UserID = Global.IniLib.Read(section, "User"),
                Password = Global.IniLib.Read(section, "Password"),
                Database = database,
                CharacterSet = "utf8mb4",
                AllowUserVariables = true,
            };
            _connection = new MySqlConnection(builder.ConnectionString);
            // The connection opens here, so a server that can't be reached or a refused login
            // throws from the constructor.
            _connection.Open();
        }

        private MySqlCommand Command(string sql, object[] values)
        {
            var command = new MySqlCommand(sql, _connection);
            // A null value becomes DBNull.Value so that it is sent as SQL NULL.
            foreach (var value in values)
                command.Parameters.Add(new MySqlParameter { Value = value ?? DBNull.Value });
            return command;
        }

        public MySqlDataReader GetReader(string sql)
        {
            // The reader keeps using this connection, so the caller must close it before running
            // another command here.
            return Command(sql, Array.Empty<object>()).ExecuteReader();
        }

        public async Task<MySqlDataReader> GetReaderAsync(string sql)
        {
            // ExecuteReaderAsync is typed as DbDataReader, so the cast gives back the MySQL
            // reader.
            return (MySqlDataReader)await Command(sql, Array.Empty<object>()).ExecuteReaderAsync();
        }

        /// <summary>
        /// Runs the statement and returns the id it inserted last (0 when it inserted none).
        /// </summary>
        public long Execute(string sql, params object[] values)
        {
            var command = Command(sql, values);
            command.ExecuteNonQuery();
            return command.LastInsertedId;
        }

        public async Task<long> ExecuteAsync(string sql, params object[] values)
        {
            var command = Command(sql, values);
            await command.ExecuteNonQueryAsync();
            return command.LastInsertedId;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
