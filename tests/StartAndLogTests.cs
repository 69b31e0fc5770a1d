/*
 * Tests run against a shared bot fixture: startup must reach the gateway and register the slash
 * commands, failing commands and an info message go to the error logger before the SQLite log
 * table is polled, and a slash command the bot lacks permissions for must get an ephemeral reply.
 */
using Discord;
using Microsoft.Data.Sqlite;
using The_GARRETRA.Log;
using Xunit;

namespace The_GARRETRA.Tests
{
    public class StartAndLogTests(BotFixture bot) : BotTest(bot)
    {
        [Fact]
        public void Start_LogsInConnectsRegistersCommandsAndLogs()
        {
            Assert.Contains("[Gateway] Ready", Bot.Output.ToString());
            // The expected count of 28 registered commands has to follow every added or removed
            // command.
            Assert.Equal(28, S.Commands.Count);
            Assert.Contains(S.Commands, c => (string)c!["name"] == "interaction-buttons-test");
        }

        [Fact]
        public async Task ErrorLog_StoresFailedCommandsButNotInfo()
        {
            await S.Msg("kirill", "!dm_with guest");
            await S.Slash("kirill", "unban", "user-id=" + IdOf(Member("guest")));
            // Writes an Info entry directly through the one ErrorLogger wrapping SQLLogger, so the
            // check below can show that non-error severities are not stored.
            await Program._loggers.OfType<ErrorLogger<SQLLogger>>().Single().Log(new LogMessage(LogSeverity.Info, "Test", "just info"));

            var rows = new List<string>();
            // Retries up to 50 times, 200 ms apart (about 10 seconds), until at least two rows
            // exist, because log writes land asynchronously.
            for (int i = 0; i < 50 && rows.Count < 2; i++, await Task.Delay(200))
            {
                rows.Clear();
                using var connection = new SqliteConnection($"Data Source={Bot.Database}");
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT Severity || ' ' || Source || ' ' || Exception FROM Logs";
                // A SqliteException here, for instance before the Logs table exists, is ignored
                // and the next pass retries.
                try
                {
                    using var reader = command.ExecuteReader();
                    while (reader.Read())
                        rows.Add(reader.GetString(0));
                }
                catch (SqliteException) { }
            }
            Assert.Contains(rows, r => r.StartsWith("Error Command") && r.Contains("ArgumentException"));
            Assert.Contains(rows, r => r.StartsWith("Error App Commands") && r.Contains("Unknown Ban"));
            Assert.DoesNotContain(rows, r => r.Contains("just info"));
            Assert.Contains("[Command]  Error occurred executing \"dm_with\" for kirill", Bot.Output.ToString());
        }

        [Fact]
        public async Task MissingPermissions_AnsweredByInteractionHandler()
        {
            var call = await Slash("guest", "ban", "user=noisy");
            Assert.Equal("I'm missing permissions to execute this command. Consider checking my permissions.", call.Content);
            Assert.True(call.Ephemeral);
            // The member is still present, so the ban did not go through.
            Assert.NotNull(Member("noisy"));
        }
    }
}
