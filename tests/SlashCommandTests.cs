/*
 * Runs slash commands and button clicks through the StandIn and checks the interaction responses
 * the bot sends back. Slash returns the callback response. Options are given as name=value
 * strings, and leaving them out exercises the bot's own missing-argument replies. Several tests
 * then read the StandIn's members, bans or stored messages to confirm the effect. Some tests have
 * a member who lacks guild permissions run a command, expecting the generic missing-permissions
 * reply and no change. Because all tests share the fixture, members kicked or banned here are gone
 * for the tests that run after.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace The_GARRETRA.Tests
{
    public class SlashCommandTests(BotFixture bot) : BotTest(bot)
    {
        [Fact]
        public async Task Slash_ping_AndClose_but_1Button()
        {
            var call = await Slash("guest", "ping");
            Assert.Equal("PONG!", call.Title);
            // The ping reply carries a button whose custom_id is clicked later in this test.
            Assert.Equal("close-but-1", (string)call.Message["components"]![0]!["components"]![0]!["custom_id"]);

            // The message is captured before the click, so the test can show afterwards that it
            // was removed from the StandIn's message list.
            var original = S.Messages.Last(m => m["embeds"]!.AsArray().Any(e => (string)e!["title"] == "PONG!"));
            await S.Click("guest", "close-but-1");
            // The click first deletes the original response through the @original path. It then
            // sends an ephemeral follow-up through the webhooks route.
            Assert.Equal("DELETE", (await S.NextCallAsync(c => c.Path.EndsWith("/messages/@original"))).Method);
            call = await S.NextCallAsync(c => c.Method == "POST" && c.Path.StartsWith("webhooks/"));
            Assert.Equal("Embed deleted!", call.Content);
            Assert.True(call.Ephemeral);
            Assert.DoesNotContain(original, S.Messages);
        }

        [Fact]
        public async Task Slash_help()
        {
            var call = await Slash("guest", "help");
            Assert.Equal("Help", call.Title);
            // Help must be ephemeral, so only the caller sees it.
            Assert.True(call.Ephemeral);
        }

        [Fact]
        public async Task Slash_count_1_to_4()
        {
            Assert.Equal("a + b = 2 + 3 = 5", (await Slash("guest", "count-1", "a=2", "b=3")).Description);
            Assert.Equal("a - b = 2 - 3 = -1", (await Slash("guest", "count-2", "a=2", "b=3")).Description);
            Assert.Equal("a * b = 2 * 3 = 6", (await Slash("guest", "count-3", "a=2", "b=3")).Description);
            // count-4 reports both an integer and a decimal quotient, so 7/2 gives 3 and 3.5.
            Assert.Equal("a / b = 7 / 2 = 3\nOr\na / b = 7 / 2 = 3.5", (await Slash("guest", "count-4", "a=7", "b=2")).Description);
            // With b=0 the zero guard answers in content, with no embed.
            Assert.Equal("На ноль делить нельзя!", (await Slash("guest", "count-4", "a=1", "b=0")).Content);
        }

        [Fact]
        public async Task Slash_add_role_AndDel_role()
        {
            Assert.Equal("AddRole", (await Slash("kirill", "add-role", "user=newbie", "role=Moderator")).Title);
            Assert.Contains("Moderator", RolesOf("newbie"));
            Assert.Equal("DeleteRole", (await Slash("kirill", "del-role", "user=newbie", "role=Bot Testing")).Title);
            Assert.DoesNotContain("Bot Testing", RolesOf("newbie"));
            // helper may manage permissions in #general only: no guild right to manage roles
            Assert.Equal("I'm missing permissions to execute this command. Consider checking my permissions.", (await Slash("helper", "add-role", "user=helper", "role=Moderator")).Content);
            // The unchanged role list shows the refusal came before any role was changed.
            Assert.DoesNotContain("Moderator", RolesOf("helper"));
        }

        [Fact]
        public async Task Slash_love()
        {
            // With a user given, the reply text depends on which member was chosen. Without one,
            // the bot describes the caller.
            Assert.StartsWith($"<@{IdOf(Member("sample_user_one"))}> любит девушек!", (await Slash("guest", "love", "guild-user=sample_user_one")).Description);
            Assert.Equal("Mirana (SampleUser2) любит МиранаNova", (await Slash("guest", "love", "guild-user=SampleUser2")).Title);
            Assert.StartsWith("guest любит ", (await Slash("guest", "love")).Title);
        }

        [Fact]
        public async Task Slash_love_p()
        {
            var call = await Slash("guest", "love_p");
            Assert.Equal(("Ошибка!", "Укажите пользователя!", true), (call.Title, call.Description, call.Ephemeral));
            // \d\d? allows one or two digits, so the percentage is expected to be between 0 and
            // 99.
            Assert.Matches(@"^<@\d+> любит \d\d?%$", (await Slash("guest", "love_p", "guild-user1=troll")).Description);
            Assert.Matches(@"^<@\d+> любит <@\d+> на \d\d?%$", (await Slash("guest", "love_p", "guild-user1=troll", "guild-user2=guest")).Description);
        }

        [Fact]
        public async Task Slash_кто()
        {
            var call = await Slash("guest", "кто");
            // Without a question the reply is an ephemeral prompt. With one, the question comes
            // back quoted and followed by a period.
            Assert.Equal(("Напишите вопрос после команды!", true), (call.Description, call.Ephemeral));
            call = await Slash("guest", "кто", "question=съел торт");
            Assert.Equal("guest, а ответ", call.Title);
            Assert.StartsWith("``съел торт.`` ", call.Description);
        }

        [Fact]
        public async Task Slash_say()
        {
            Assert.Equal("А сообщение?", (await Slash("guest", "say")).Title);
            var call = await Slash("guest", "say", "to_say=hello world");
            Assert.Equal(("Done", $"<@{IdOf(Member("guest"))}> ->\n\nhello world"), (call.Title, call.Description));
        }

        [Fact]
        public async Task Slash_8ball()
        {
            // With no question, the bot uses a fixed placeholder description.
            Assert.Equal("Звучит как questik", (await Slash("guest", "8ball")).Description);
            Assert.Contains("will it rain", (await Slash("guest", "8ball", "question=will it rain")).Description);
        }

        [Fact]
        public async Task Slash_secret_AndGet_password()
        {
            var password = (await Slash("guest", "get-password")).Description;
            // The value get-password ends with is the same bold value that the secret command
            // accepts next.
            Assert.EndsWith("**1722**", password);
            Assert.Contains("make_your_day_better_and_live_life", (await Slash("guest", "secret", "password=1722")).Description);
            // secret accepts a second password value too, and anything else gets the
            // wrong-password reply.
            Assert.Contains("make_your_day_better_and_live_life", (await Slash("guest", "secret", "password=SASSEL")).Description);
            Assert.StartsWith("Неверный пароль!", (await Slash("guest", "secret", "password=1723")).Description);
        }

        [Fact]
        public async Task Slash_user_info()
        {
            Assert.StartsWith("**Ваше имя пользователя** -> guest\n**Ваш никнейм в профиле Discord** -> Guest", (await Slash("guest", "user-info")).Content);
            var content = (await Slash("guest", "user-info", "user=SampleUser2")).Content;
            Assert.Contains($"**Id** -> {IdOf(Member("SampleUser2"))}", content);
            Assert.StartsWith("**Имя пользователя** -> SampleUser2\n**Никнейм в профиле Discord** -> Sample Two", content);
        }

        [Fact]
        public async Task Slash_date_time_AndRandom_number()
        {
            Assert.StartsWith("**Текущее время составляет: ", (await Slash("guest", "date-time")).Content);
            var number = int.Parse(Regex.Match((await Slash("guest", "random-number")).Content, @"\d+").Value);
            // The regex takes the first run of digits in the reply, which must fall between 0 and
            // 999.
            Assert.InRange(number, 0, 999);
        }

        [Fact]
        public async Task Slash_ban()
        {
            var call = await Slash("kirill", "ban");
            Assert.Equal(("Укажите пользователя, которого надо забанить!", true), (call.Description, call.Ephemeral));
            // The id is read before the ban, because Member returns null once the member is gone.
            var id = ulong.Parse(IdOf(Member("rowdy")));
            Assert.Equal("БАНХАММЕР", (await Slash("kirill", "ban", "user=rowdy", "reason=spam")).Title);
            // Bans maps each banned user id to the reason that was given.
            Assert.Equal("spam", S.Bans[id]);
            Assert.Null(Member("rowdy"));
        }

        [Fact]
        public async Task Slash_kick()
        {
            Assert.Equal("Укажите пользователя, которого надо кикнуть!", (await Slash("kirill", "kick")).Description);
            var call = await Slash("kirill", "kick", "user=spammer", "reason=ads");
            Assert.Equal("spammer был кикнут!", call.Title);
            Assert.EndsWith("Причина -> ``ads``", call.Description);
            Assert.Null(Member("spammer"));
        }

        [Fact]
        public async Task Slash_dm_with()
        {
            Assert.Equal("Укажите пользователя!", (await Slash("kirill", "dm-with")).Content);
            Assert.Equal("Укажите текст, который хотите отправить!", (await Slash("kirill", "dm-with", "user=guest")).Content);
            // S.Slash is called directly, so the DM channel call and the DM post can be awaited
            // before the callback.
            await S.Slash("kirill", "dm-with", "user=guest", "msg=hi there");
            Assert.Equal(IdOf(Member("guest")), (string)(await S.NextCallAsync(c => c.Path == "users/@me/channels")).Body!["recipient_id"]);
            var dm = await Posted();
            Assert.Equal(("Сообщение для вас!", "**hi there**"), (dm.Title, dm.Description));
            // The confirmation callback comes only after the DM has been sent.
            Assert.Equal("Сообщение отправлено!", (await S.NextCallAsync(c => c.Path.EndsWith("/callback"))).Content);
        }

        [Fact]
        public async Task Slash_unban()
        {
            Assert.Equal("Пользователь с таким ID не найден!", (await Slash("kirill", "unban", "user-id=123")).Content);
            // An unknown id gets the not-found text. A banned id is unbanned and removed from
            // Bans.
            Assert.Equal("Пользователь <@1100000000000000019> успешно разбанен!", (await Slash("kirill", "unban", "user-id=1100000000000000019")).Content);
            Assert.False(S.Bans.ContainsKey(1100000000000000019));
        }

        [Fact]
        public async Task Slash_bot()
        {
            var call = await Slash("guest", "bot");
            Assert.Equal(("Информация о боте", "**Online**"), (call.Title, call.Description));
            Assert.Equal("Time-Toy", (string)call.Message["embeds"]![0]!["author"]!["name"]);
        }

        [Fact]
        public async Task Slash_mute_test()
        {
            Assert.Equal("Укажите пользователя, которого надо замьютить!", (await Slash("kirill", "mute-test")).Description);
            Assert.Equal("ЗАМУЧЕН", (await Slash("kirill", "mute-test", "user=noisy", "reason=flood", "hours=2")).Title);
            // communication_disabled_until holds when the timeout ends.
            var until = DateTimeOffset.Parse((string)Member("noisy")["communication_disabled_until"]);
            // A window from 1.9 to 2 hours allows for the time that passes between setting the
            // timeout and this check.
            Assert.InRange(until, DateTimeOffset.UtcNow.AddHours(1.9), DateTimeOffset.UtcNow.AddHours(2));
            // helper may mute in voice only: timeouts need Moderate Members
            Assert.Equal("I'm missing permissions to execute this command. Consider checking my permissions.", (await Slash("helper", "mute-test", "user=guest")).Content);
            // The null value shows that the refused timeout left the member untouched.
            Assert.Null(Member("guest")["communication_disabled_until"]);
        }

        [Fact]
        public async Task Slash_unmute_test()
        {
            Assert.Equal("РАЗМУЧЕН", (await Slash("kirill", "unmute-test", "user=muted")).Title);
            // Unmuting clears the timeout field on the member rather than leaving an old value.
            Assert.Null(Member("muted")["communication_disabled_until"]);
        }

        [Fact]
        public async Task Slash_test()
        {
            Assert.Equal("Доступ разрешён!", (await Slash("guest", "test")).Description);
        }

        [Fact]
        public async Task Slash_nickname()
        {
            Assert.Equal("Укажите пользователя, которому хотите поставить никнейм!", (await Slash("kirill", "nickname")).Description);
            Assert.Equal("Укажите никнейм, который хотите пользователю поставить!", (await Slash("kirill", "nickname", "user=newbie")).Description);
            Assert.Equal("Установка никнейма", (await Slash("kirill", "nickname", "user=newbie", "nickname=Noob")).Title);
            // The new nickname is read back from the member's nick field in the StandIn.
            Assert.Equal("Noob", (string)Member("newbie")["nick"]);
        }

        [Fact]
        public async Task Slash_interaction_buttons_test()
        {
            var call = await Slash("co_dev", "interaction-buttons-test", "password=1722");
            Assert.Contains("make_your_day_better_and_live_life", call.Description);
            // The successful reply also carries the close button as its first component.
            Assert.Equal("close-but-1", (string)call.Message["components"]![0]!["components"]![0]!["custom_id"]);
            // A value that differs from an accepted one only in letter case is rejected, so the
            // password check is case-sensitive.
            Assert.StartsWith("Неверный пароль!", (await Slash("co_dev", "interaction-buttons-test", "password=SASSEl")).Description);
            // A member without the needed permission gets the missing-permissions reply, even with
            // the right password.
            Assert.StartsWith("I'm missing permissions", (await Slash("guest", "interaction-buttons-test", "password=1722")).Content);
        }
    }
}
