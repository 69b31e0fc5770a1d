/*
 * Writes log messages to SQLite. Each Log call opens its own connection to the file named by the
 * static _database, creates the Logs table if it is absent and inserts one row, all in a single
 * command text.
 */
using Discord;
using Microsoft.Data.Sqlite;
using System;
using System.Threading.Tasks;

namespace The_GARRETRA.Log
{
    /// <summary>
    /// Stores each message it gets as a row of the Logs table in the SQLite file _database.
    /// </summary>
    public class SQLLogger : Logger
    {
        /// <summary>
        /// Program sets this from configuration before it creates any logger; it is read again on
        /// every call.
        /// </summary>
        public static string _database = "logs.db";

        public override async Task Log(LogMessage message)
        {
            using var connection = new SqliteConnection($"Data Source={_database}");
            await connection.OpenAsync();
            var command = connection.CreateCommand();
            command.CommandText = "CREATE TABLE IF NOT EXISTS Logs (Time TEXT, Severity TEXT, Source TEXT, Message TEXT, Exception TEXT);" +
                "INSERT INTO Logs (Time, Severity, Source, Message, Exception) VALUES ($time, $severity, $source, $message, $exception);";
            // The round-trip "O" format keeps the local time with its offset.
            command.Parameters.AddWithValue("$time", DateTime.Now.ToString("O"));
            command.Parameters.AddWithValue("$severity", message.Severity.ToString());
            // A null source, message or exception is stored as an empty string, so no column gets
            // NULL.
            command.Parameters.AddWithValue("$source", message.Source ?? "");
            command.Parameters.AddWithValue("$message", message.Message ?? "");
            command.Parameters.AddWithValue("$exception", message.Exception?.ToString() ?? "");
            await command.ExecuteNonQueryAsync();
        }
    }
}
