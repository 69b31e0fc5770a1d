using Discord;
using Microsoft.Data.Sqlite;
using The_GARRETRA;
using The_GARRETRA.Log;
using Xunit;

namespace The_GARRETRA.Tests
{
    public class LogTests
    {
        [Fact]
        public async Task ErrorLog_StoresErrorsButNotInfo()
        {
            var database = Path.Combine(Path.GetTempPath(), $"garretra-{Guid.NewGuid()}.db");
            await Program.StartAsync(new[] { "--LogDatabase=" + database, "--Token=", "--GatewayHost=ws://127.0.0.1:9/", "--ApiUrl=http://127.0.0.1:9/" });
            var errorLogger = Program._loggers.OfType<ErrorLogger<SQLLogger>>().Single();

            await errorLogger.Log(new LogMessage(LogSeverity.Info, "Test", "just info"));
            await errorLogger.Log(new LogMessage(LogSeverity.Error, "Test", "it broke", new InvalidOperationException("boom")));

            using var connection = new SqliteConnection($"Data Source={database}");
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "SELECT Severity, Message, Exception FROM Logs";
            using var reader = command.ExecuteReader();
            Assert.True(reader.Read());
            Assert.Equal(("Error", "it broke"), (reader.GetString(0), reader.GetString(1)));
            Assert.Contains("boom", reader.GetString(2));
            Assert.False(reader.Read());
        }
    }
}
