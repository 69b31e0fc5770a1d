/*
 * Starts one Program instance against a StandIn for every test in the "bot" collection, and gives
 * tests helpers that drive it and read back what the bot sent. BotFixture sends console output
 * into Output and starts the StandIn. It then passes the StandIn's BotArgs plus a fresh temp log
 * database to Program.StartAsync, and waits for command registration before any test runs. Each
 * BotTest helper first sends an event through the StandIn, then waits through NextCallAsync for a
 * recorded bot call that matches a path or method filter.
 */
using System.Text.Json.Nodes;
using DiscordStandIn;
using Xunit;

namespace The_GARRETRA.Tests
{
    /// <summary>One stand-in and one bot, started by Program's own start, for the whole run.</summary>
    public class BotFixture : IAsyncLifetime
    {
        public StandIn StandIn { get; private set; }
        /// <summary>
        /// The GUID in the file name gives every run its own log database under the temp folder.
        /// </summary>
        public string Database { get; } = Path.Combine(Path.GetTempPath(), $"garretra-{Guid.NewGuid()}.db");
        public StringWriter Output { get; } = new();

        public async Task InitializeAsync()
        {
            // The Synchronized wrapper serializes writes, so output written from several threads
            // at once does not corrupt the shared StringWriter.
            Console.SetOut(TextWriter.Synchronized(Output));
            StandIn = await StandIn.StartAsync();
            await Program.StartAsync(StandIn.BotArgs.Append("--LogDatabase=" + Database).ToArray());
            // WaitAsync throws a TimeoutException after 60 seconds, which fails the fixture and
            // with it every test in the collection.
            await StandIn.CommandsRegistered.WaitAsync(TimeSpan.FromSeconds(60));
        }

        public Task DisposeAsync() => Task.CompletedTask;
    }

    [CollectionDefinition("bot")]
    public class BotCollection : ICollectionFixture<BotFixture> { }

    [Collection("bot")]
    public abstract class BotTest(BotFixture bot)
    {
        protected BotFixture Bot => bot;
        protected StandIn S => bot.StandIn;

        /// <summary>Runs a slash command and returns the bot's interaction response.</summary>
        protected async Task<BotCall> Slash(string member, string command, params string[] options)
        {
            await S.Slash(member, command, options);
            return await S.NextCallAsync(c => c.Path.EndsWith("/callback"));
        }

        /// <summary>Posts a message and returns the bot's first message posted after it.</summary>
        protected async Task<BotCall> Msg(string member, string text)
        {
            await S.Msg(member, text);
            return await Posted();
        }

        protected Task<BotCall> Posted() => S.NextCallAsync(c => c.Method == "POST" && c.Path.EndsWith("/messages"));

        /// <summary>
        /// Returns null when no member has that username; the kick and ban tests rely on this to
        /// show a member was removed.
        /// </summary>
        protected JsonObject Member(string who) => S.Members.Values.FirstOrDefault(m => (string)m["user"]!["username"] == who);

        /// <summary>
        /// Maps each role id on the member to that role's name. First throws if an id has no
        /// matching role, and a null from Member makes this throw as well.
        /// </summary>
        protected string[] RolesOf(string who) => Member(who)["roles"]!.AsArray().Select(id => (string)S.Roles.First(r => (string)r["id"] == (string)id)["name"]).ToArray();

        protected static string IdOf(JsonNode node) => (string)node["user"]!["id"];
    }
}
