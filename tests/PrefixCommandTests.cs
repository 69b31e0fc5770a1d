/*
 * Sends prefix-style chat messages such as "!ping" as various members and checks the embed title,
 * description or content of the bot's reply. Most tests take the first message the bot posts after
 * the input. Commands that post several messages have the rest read with Posted, in the order the
 * bot sends them. Some tests then inspect the StandIn's members, roles, bans and channels to
 * confirm the side effect. All tests share the single fixture, so a role change or a removed
 * member from one test stays visible to the tests that run after it.
 */
using System.Diagnostics;
using Xunit;

namespace The_GARRETRA.Tests
{
    public class PrefixCommandTests(BotFixture bot) : BotTest(bot)
    {
        [Fact]
        public async Task Prefix_rand_num()
        {
            var call = await Msg("guest", "!rand_num");
            // The tuple comparison makes one failure report show both the title and the footer
            // text.
            Assert.Equal(("Time-Toy: 8Ball", "Time Service."), (call.Title, (string)call.Message["embeds"]![0]!["footer"]!["text"]));
            Assert.StartsWith("- ", call.Description);
        }

        [Fact]
        public async Task Prefix_ball()
        {
            Assert.StartsWith("*questioned* - `will it rain`", (await Msg("guest", "!ball will it rain")).Description);
            // The ball command posts two messages: the first reply, and then an answer embed that
            // repeats the question.
            var answer = await Posted();
            Assert.Contains("8 ball", answer.Title, StringComparison.OrdinalIgnoreCase);
            Assert.StartsWith("*questioned* - `will it rain`", answer.Description);
        }

        [Fact]
        public async Task Prefix_love_AndLove_p()
        {
            // Each \W? lets a name appear bare or wrapped in one mention or formatting character.
            // The second line tests the variant that names both members explicitly.
            Assert.Matches(@"^Я думаю, что любовь между \W?guest\W? и \W?troll\W? равняется \d+%$", (await Msg("guest", "!love troll")).Description);
            Assert.Matches(@"^Я думаю, что любовь между \W?guest\W? и \W?troll\W? равняется \d+%$", (await Msg("kirill", "!love_p guest troll")).Description);
        }

        [Fact]
        public async Task Prefix_кто()
        {
            Assert.StartsWith("If you sya `(дед это)`, Time-toy skazit `(Jerry)`", (await Msg("guest", "!кто съел торт")).Description);
        }

        [Fact]
        public async Task Prefix_help_bot_server_info_InDefaultChannel()
        {
            var call = await Msg("guest", "!help");
            // The post path is checked as well as the title, which pins the help reply to the
            // StandIn's default channel id.
            Assert.Equal(("❓Help ❙ GARRETRA Mirvale", $"channels/{S.DefaultChannel["id"]}/messages"), (call.Title, call.Path));
            Assert.Equal("Bot Info", (await Msg("guest", "!bot")).Title);
            var info = (await Msg("guest", "!server_info")).Description;
            Assert.Contains("**`GARRETRA Mirvale`**", info);
            Assert.Contains("owner_id** → 696862372463738930", info);
        }

        [Fact]
        public async Task Prefix_time_ping_hn2_c_usage_imbir()
        {
            Assert.StartsWith(":clock1: ", (await Msg("guest", "!time")).Content);
            var ping = await Msg("guest", "!ping");
            Assert.Equal("Time-Toy", ping.Title);
            Assert.StartsWith("- `Ping: ", ping.Description);
            Assert.Equal("**Hello Neighbor - 2**", (await Msg("guest", "!hn2")).Title);
            Assert.Equal("`TEST` ~ `C-Usage`", (await Msg("guest", "!c_usage")).Title);
            Assert.Equal("Thinking...", (await Msg("guest", "!imbir")).Title);
        }

        [Fact]
        public async Task Prefix_sn_DeletedAfter5Seconds()
        {
            var posted = await Msg("guest", "!sn");
            Assert.Equal(Embeds.SN_Info.Title, posted.Title);
            var clock = Stopwatch.StartNew();
            // Waits for a DELETE whose path ends with the id the StandIn returned for the posted
            // message. The 4500 to 8000 ms window allows for a five-second delay plus scheduling
            // slack on either side.
            await S.NextCallAsync(c => c.Method == "DELETE" && c.Path.EndsWith((string)posted.Result!["id"]));
            Assert.InRange(clock.ElapsedMilliseconds, 4500, 8000);
        }

        [Fact]
        public async Task Prefix_user_info_AndSn_cheat()
        {
            var info = (await Msg("guest", "!user_info SampleUser2")).Description;
            Assert.Contains("**`SampleUser2`**", info);
            Assert.Contains($"id** → {IdOf(Member("SampleUser2"))}", info);
            Assert.Contains("**`guest`**", (await Msg("guest", "!user_info")).Description);
            Assert.Contains("**`guest`**", (await Msg("guest", "!sn_cheat")).Description);
        }

        [Fact]
        public async Task Prefix_dm_with()
        {
            await S.Msg("guest", "!dm_with sample_user_one hello there");
            // Opening the DM goes through users/@me/channels, and its recipient_id must be the
            // target member's id. After that, the text itself and then a confirmation embed are
            // posted, in that order.
            Assert.Equal(IdOf(Member("sample_user_one")), (string)(await S.NextCallAsync(c => c.Path == "users/@me/channels")).Body!["recipient_id"]);
            Assert.Equal("hello there", (await Posted()).Content);
            Assert.Matches(@"^\*send message to \W?sample_user_one\W?\*$", (await Posted()).Description);
        }

        [Fact]
        public async Task Prefix_kick()
        {
            // Removal is confirmed by the member no longer appearing in the StandIn's member list.
            Assert.EndsWith("was kicked, reason `flood`*", (await Msg("kirill", "!kick troll flood")).Description);
            Assert.Null(Member("troll"));
        }

        [Fact]
        public async Task Prefix_ban_NeedsBanCommandRole()
        {
            // Without the ban-command role the bot answers with an error title, and the target
            // stays a member.
            Assert.Equal("│❌Member don't have role 'ban-command'", (await Msg("kirill", "!ban guest")).Title);
            Assert.NotNull(Member("guest"));
            Assert.EndsWith("was banned, reason `raid`*", (await Msg("moder", "!ban flagged raid")).Description);
            // A member who holds that role can ban, and the ban is checked by id in the StandIn's
            // ban list.
            Assert.True(S.Bans.ContainsKey(1100000000000000018));
        }

        [Fact]
        public async Task Prefix_add_role_AlreadyHasAndMissingArguments()
        {
            // The role name is quoted so that its two words reach the bot as one argument.
            Assert.Equal("INFO: Пользователю был присвоен выбранный вами уровень - Bot Testing.", (await Msg("kirill", "!add_role sample_user_one \"Bot Testing\"")).Content);
            Assert.Contains("Bot Testing", RolesOf("sample_user_one"));
            // Giving a role the member already holds reaches the "already has" branch. Calling the
            // command with no arguments at all returns an error embed instead of text.
            Assert.Equal("ERROR: Пользователь уже имеет выбранную роль.", (await Msg("kirill", "!add_role moder Moderator")).Content);
            Assert.Equal("│❌Error", (await Msg("kirill", "!add_role")).Title);
        }

        [Fact]
        public async Task Prefix_del_role()
        {
            // Success is confirmed by the reply text and also by the role disappearing from the
            // member's list in the StandIn.
            Assert.Equal("INFO: У пользователя был снят выбранный вами уровень - Bot Testing.", (await Msg("kirill", "!del_role moder \"Bot Testing\"")).Content);
            Assert.DoesNotContain("Bot Testing", RolesOf("moder"));
        }

        [Fact]
        public async Task Prefix_count_DeveloperOnly()
        {
            Assert.Equal("***2+3=***```5```", (await Msg("kirill", "!+count 2 3")).Description);
            Assert.Equal("***2-3=***```-1```", (await Msg("kirill", "!-count 2 3")).Description);
            Assert.Equal("***2x3=***```6```", (await Msg("kirill", "!*count 2 3")).Description);
            // The division is integer division, so 7/2 yields 3 with the fraction dropped.
            Assert.Equal("***7/2=***```3```", (await Msg("kirill", "!/count 7 2")).Description);
            // A member without rights gets a plain refusal as message content rather than as an
            // embed.
            Assert.Equal("***You don't have rights to use this command. Sorry :(***", (await Msg("co_dev", "!+count 2 3")).Content);
        }

        [Fact]
        public async Task Prefix_secret()
        {
            Assert.Equal("International Bank Account Form\n", (await Msg("guest", "!secret PASSWORD_PLACEHOLDER")).Content);
            Assert.Equal("Для прочтения видимого кода введите пароль.", (await Msg("guest", "!secret 1722")).Content);
        }

        [Fact]
        public async Task Prefix_say_DevelopersOnly()
        {
            // The say command first posts a marker message and then posts the text inside a code
            // block as a second message.
            Assert.Equal("**$**", (await Msg("co_dev", "!say hi all")).Content);
            Assert.Equal("```hi all```", (await Posted()).Content);
            Assert.StartsWith("You don't have rights to use `say` command.", (await Msg("guest", "!say hi all")).Description);
        }

        [Fact]
        public async Task Prefix_alex()
        {
            var call = await Msg("guest", "!alex");
            // Files holds the names of attached files, and exactly one image is expected.
            Assert.Equal(new[] { "IMG_Alex_2.jpg" }, call.Files);
            Assert.Contains("Your response, guest!", call.Description);
        }

        [Fact]
        public async Task Prefix_old_sn()
        {
            Assert.Equal(":shield: __**SN SECURITY SYSTEM**__ :shield:", (await Msg("guest", "!old_sn")).Content);
            Assert.Equal("real presented smart-technology!", (await Posted()).Title);
            Assert.Equal(":warning:Безопасность системы превыше всего!:warning:", (await Posted()).Title);
            // Channel type 4 is Discord's category type. Each of the three created channels must
            // point to that category through parent_id.
            var category = (string)S.Channels.First(c => (string)c["name"] == "old_sn" && (int)c["type"] == 4)["id"];
            foreach (var name in new[] { "old_sn", "old_sn_1", "old_sn_2" })
                Assert.Contains(S.Channels, c => (string)c["name"] == name && (string)c["parent_id"] == category);
        }
    }
}
