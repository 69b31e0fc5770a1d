/*
 * Prefix text commands for a guild bot, each a public method that the command framework calls with
 * the current message context. Every command begins by asking Discord to delete the message that
 * invoked it. It then builds an embed or text and posts it to the invoking channel, the guild's
 * default channel, a direct message or newly created channels. The only shared state is the colors
 * palette and the Users and Channels lists, which are rebuilt from the context on every access.
 * Access is limited by permission attributes checked before a body runs, or by user-ID and
 * role-name tests inside it.
 */
using Discord;
using Discord.Commands;
using Discord.WebSocket;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using static System.Net.Mime.MediaTypeNames;

namespace The_GARRETRA.Modules
{
    /// <summary>
    /// Commands are found through the [Command] attributes on its public methods. Context is filled
    /// in for each invocation, so Users and Channels always describe the guild the current command
    /// came from.
    /// </summary>
    public class PrefixModule : ModuleBase<SocketCommandContext>
    {
        /// <summary>
        /// Palette for rand_num, indexed by a random 0 to 20. It holds 21 entries with DarkMagenta
        /// listed twice, so that colour comes up 2 times in 21 while each other colour comes up 1
        /// in 21. Entries can be added or removed freely, because the index is drawn from
        /// colors.Length.
        /// </summary>
        public Color[] colors = {Color.Default, Color.DarkerGrey, Color.DarkGreen, Color.DarkBlue, Color.DarkTeal, Color.DarkPurple, Color.DarkMagenta, Color.DarkGold,
            Color.DarkOrange, Color.DarkRed, Color.DarkMagenta, Color.Blue, Color.Green, Color.LightOrange, Color.Teal, Color.Purple, Color.Magenta, Color.Gold, Color.Orange, Color.Red, Color.Blurple, };

        /// <summary>
        /// A fresh List copy of the guild's members on every read. Ban_Member iterates it to find
        /// the caller's roles, and each separate read copies again.
        /// </summary>
        public List<SocketGuildUser> Users => Context.Guild.Users.ToList();

        /// <summary>
        /// Same fresh-copy pattern, over the guild's channels.
        /// </summary>
        public List<SocketGuildChannel> Channels => Context.Guild.Channels.ToList();

        

        /// <summary>
        /// Answers with one of 35 fixed sayings chosen at random, in a coloured embed with a fixed
        /// footer, posted in the invoking channel. Unlike ball, it takes no question text.
        /// </summary>
        [Command("rand_num")]
        public async Task _8Ball()
        {
            await Context.Message.DeleteAsync();
            // Next(35) returns 0 to 34, one value per case label below, so every roll sets a
            // description. Adding a saying means raising this bound and adding a matching case
            // together.
            var rand = new Random().Next(35);
            // The colour index is drawn from Next(colors.Length), 0 to 20 for the current palette,
            // so it always lands inside the array.
            var builder = new EmbedBuilder()
                            .WithTitle("Time-Toy: 8Ball")
                            .WithColor(colors[new Random().Next(colors.Length)]);
            // Each case only sets the description; title, colour and footer are the same whichever
            // answer is drawn.
            switch (rand)
            {
                case 0:
                    builder.WithDescription("- In any case, that will not be made clear to you.");
                    break;
                case 1:
                    builder.WithDescription("- It is to be that way.");
                    break;
                case 2:
                    builder.WithDescription("- Conceded.");
                    break;
                case 3:
                    builder.WithDescription("- The voices are against it!");
                    break;
                case 4:
                    builder.WithDescription("- Greatly likely.");
                    break;
                case 5:
                    builder.WithDescription("- Without a doubt.");
                    break;
                case 6:
                    builder.WithDescription("- Yes, just behind this door.");
                    break;
                case 7:
                    builder.WithDescription("- As I see it, sure.");
                    break;
                case 8:
                    builder.WithDescription("- Outlook is sharply good.");
                    break;
                case 9:
                    builder.WithDescription("- Certainly.");
                    break;
                case 10:
                    builder.WithDescription("- The voices assure you of this!");
                    break;
                case 11:
                    builder.WithDescription("- All signs point to yes.");
                    break;
                case 12:
                    builder.WithDescription("- Apparently Nexus-something.");
                    break;
                case 13:
                    builder.WithDescription("- Don't count on it.");
                    break;
                case 14:
                    builder.WithDescription("- Actually my answer is no.");
                    break;
                case 15:
                    builder.WithDescription("- Should not count on it.");
                    break;
                case 16:
                    builder.WithDescription("- The voices are against this.");
                    break;
                case 17:
                    builder.WithDescription("- My sources say \"No\".");
                    break;
                case 18:
                    builder.WithDescription("- Perspective so so.");
                    break;
                case 19:
                    builder.WithDescription("- Possibility is very small.");
                    break;
                case 20:
                    builder.WithDescription("- Very doubtful!");
                    break;
                case 21:
                    builder.WithDescription("- Reply's confuse me, please try again.");
                    break;
                case 22:
                    builder.WithDescription("- I can't predict this now.");
                    break;
                case 23:
                    builder.WithDescription("- Answer unclear try again.");
                    break;
                case 24:
                    builder.WithDescription("- The possibility was already there.");
                    break;
                case 25:
                    builder.WithDescription("- Concentrate and ask again.");
                    break;
                case 26:
                    builder.WithDescription("- The voices decided not to give me the answer.");
                    break;
                case 27:
                    builder.WithDescription("- But this is fine!");
                    break;
                case 28:
                    builder.WithDescription("- This is your fault!");
                    break;
                case 29:
                    builder.WithDescription("- That's complicated.");
                    break;
                case 30:
                    builder.WithDescription("- Like in the old days...");
                    break;
                case 31:
                    builder.WithDescription("- With elbows...");
                    break;
                case 32:
                    builder.WithDescription("- You must ask for it.");
                    break;
                case 33:
                    builder.WithDescription("- Seemingly so.");
                    break;
                case 34:
                    builder.WithDescription("- Only at nimply.");
                    break;
            }
            // The footer is added after the switch, so it appears whichever answer was chosen.
            builder.WithFooter("Time Service.");
            // Posted in the channel where the command was typed, unlike help and server_info,
            // which use the default channel.
            await Context.Channel.SendMessageAsync(embed: builder.Build());
        }



        /// <summary>
        /// Posts a fixed list of command names grouped by category. The list is plain text, so
        /// commands that are added, renamed or removed must be updated here by hand.
        /// </summary>
        [Command("help")]
        public async Task Help()
        {
            await Context.Message.DeleteAsync();
            // The title appends the guild name after a separator. The ⠀ lines are a Braille blank
            // character, which shows as an empty line between the sections. The timestamp is the
            // send time.
            var builder = new EmbedBuilder()
                            .WithTitle("❓Help" + $" ❙ {Context.Guild.Name}")
                            .WithDescription("⠀\n**・Admin**\n➜ `/del_role [user] [role]`\n➜ `/add_role [user] [role]`\n➜ `/ban [user]`\n➜ `/unban [user]`\n➜ `/kick [user]`\n⠀\n" +
                            "**・Chit-Chat**\n➜ `/check_user [user]`\n➜ `/tell [user] (text)`\n➜ `/alex [user]`\n⠀\n" +
                            "**・Entertainment**\n➜ `/dog`\n➜ `/cat`\n➜ `/rand_num`\n⠀\n" +
                            "**・Information**\n➜ `/hn2`\n➜ `/server_info`\n➜ `/ping`\n➜ `/time`\n⠀\n" +
                            "**・TEST**\n➜ `/c_usage`\n⠀")
                            .WithColor(Color.Blue)
                            .WithCurrentTimestamp();
            // Goes to the guild's default channel, so the response may appear in a different
            // channel from the one where help was typed.
            await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
        }



        /// <summary>
        /// Prints the bot host's local clock, not the caller's time zone, as day/month/year and
        /// hour:minute with no zero padding. For example, 09:07 on day 5 of month 3 shows as
        /// 5/3/&lt;year&gt; **|** 9:7.
        /// </summary>
        [Command("time")]
        public async Task Time()
        {
            await Context.Message.DeleteAsync();
            var time = DateTime.Now;
            // ReplyAsync posts the line as plain text in the invoking channel.
            await ReplyAsync($":clock1: {time.Day}/{time.Month}/{time.Year} **|** {time.Hour}:{time.Minute}");
        }



        /// <summary>
        /// Forwards the remaining text as a direct message to the named member, then posts a
        /// confirmation embed naming that member in the invoking channel.
        /// </summary>
        [Command($"dm_with")]
        public async Task DM(IGuildUser guildUser, [Remainder] string message = null)
        {
            await Context.Message.DeleteAsync();
            IRole role = Context.Guild.Roles.Where(x => x.Name.ToLower() == "Developer").FirstOrDefault();
            // RGB 51, 255, 255, the same light cyan that ball uses for its question embed.
            var color = new Color(51, 255, 255);
            var embed = new EmbedBuilder
            {
                Title = "",
                Description = $"*send message to {guildUser}*"
            };
            embed.WithColor(color);
            embed.WithCurrentTimestamp();
            var sendEmbed = embed.Build();
            // The DM is sent before the confirmation. If SendMessageAsync throws, the method stops
            // and no confirmation is posted. When nothing follows the member argument, message is
            // null.
            await guildUser.SendMessageAsync(message);
            IMessage msg = await Context.Channel.SendMessageAsync("", false, sendEmbed);
        }



        /// <summary>
        /// The framework checks RequireUserPermission before the body runs. A caller without Kick
        /// Members is turned away with the command message still in place, because deletion happens
        /// only inside the body.
        /// </summary>
        [Command("kick")]
        [RequireUserPermission(GuildPermission.KickMembers)]
        public async Task Kick_Member(IGuildUser user = null, [Remainder] string reason = null)
        {
            await Context.Message.DeleteAsync();
            // With no target, nothing is kicked. The error embed goes to the invoking channel,
            // while kicks are announced in the default channel.
            if (user == null)
            {
                var errorEmb = new EmbedBuilder();
                errorEmb.WithTitle("│**Ban**");
                errorEmb.WithDescription($"─────────\n*Need member*");
                errorEmb.Color = Color.Red;
                await Context.Channel.SendMessageAsync(embed: errorEmb.Build());
            }
            else if (reason == null)
            {
                // The kick is awaited before the announcement. A kick that throws, for instance on
                // a member ranked above the bot, leaves no announcement.
                await user.KickAsync();
                var builder = new EmbedBuilder()
                .WithTitle("│**Kick**")
                .WithDescription($"─────────\n*Member `{user.Mention}` was kicked, reason `not specified`*")
                .WithColor(Color.Blue);
                // A missing reason is shown as not specified rather than left blank.
                await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
            }
            else
            {
                // The given reason is passed to KickAsync as well as echoed in the public embed.
                await user.KickAsync(reason);
                var builder = new EmbedBuilder()
                .WithTitle("│**Kick**")
                .WithDescription($"─────────\n*Member `{user.Mention}` was kicked, reason `{reason}`*")
                .WithColor(Color.Blue);
                await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
            }
        }



        /// <summary>
        /// Two framework preconditions run before the body: the caller needs Ban Members and the
        /// bot needs Administrator. The body then adds its own gate based on a role named exactly
        /// Ban-Command.
        /// </summary>
        [Command("ban")]
        [RequireUserPermission(GuildPermission.BanMembers)]
        [RequireBotPermission(GuildPermission.Administrator)]
        public async Task Ban_Member(IGuildUser user = null, [Remainder] string banReason = null)
        {
            await Context.Message.DeleteAsync();
            // user_ok ends true when the guild has any role named exactly Ban-Command. role_ok
            // ends true when the calling member holds such a role. Both comparisons are
            // case-sensitive, so a role named ban-command does not count.
            bool user_ok = false;
            bool role_ok = false;
            foreach (SocketRole role in Context.Guild.Roles)
            {
                if (role.Name == "Ban-Command") { user_ok = true; }
            }
            // Finds the caller's roles by scanning every member's roles and matching on the
            // caller's Id. This costs members × roles comparisons per call, and it depends on the
            // caller being present in the guild's member list.
            foreach (SocketGuildUser gUser in this.Users)
            {
                foreach (SocketRole role in gUser.Roles)
                {
                    if (role.Name == "Ban-Command" && gUser.Id == Context.User.Id) { role_ok = true; }
                }
            }
            // Checks run in a fixed order: the caller holds the role, the role exists, a target
            // was given. The first check that fails chooses the error, and only when all pass is
            // anyone banned.
            if (role_ok == false)
            {
                var constructRole = new EmbedBuilder()
                    .WithTitle("│❌Member don't have role 'ban-command'")
                    .WithColor(Color.Red);
                // Both role errors go to the default channel, while the missing-target error below
                // goes to the invoking channel.
                await Context.Guild.DefaultChannel.SendMessageAsync(embed: constructRole.Build());
            }
            else
            if (user_ok == false) {
                var constructRole = new EmbedBuilder()
                    .WithTitle("│❌Role don't exist")
                    .WithDescription($"*The role `ban-command` does not exist on the server =(*" +
                    $"─────────*If you are administrator do this command `!cc`. Create `ban-comand` role and set to member with help `!ar [member_tag] [role]`.*")
                    .WithColor(Color.Red);
                await Context.Guild.DefaultChannel.SendMessageAsync(embed: constructRole.Build());
            }
            else if (user == null)
            {
                // An omitted target bans nobody. The same error embed text is used by kick.
                var errorEmb = new EmbedBuilder();
                errorEmb.WithTitle("│**Ban**");
                errorEmb.WithDescription($"─────────\n*Need member*");
                errorEmb.Color = Color.Red;
                await Context.Channel.SendMessageAsync(embed: errorEmb.Build());
            }
            else
            {
                // Each embed is built before the ban but posted after it, so if AddBanAsync
                // throws, no announcement is made.
                if (banReason == null)
                {
                    var builder = new EmbedBuilder()
                    .WithTitle("│**Ban**")
                    .WithDescription($"─────────\n*Member `{user.Mention}` was banned, reason `not specified`*")
                    .WithColor(Color.Blue)
                    .WithCurrentTimestamp();
                    // Called without a reason, so only the embed records that none was given.
                    await Context.Guild.AddBanAsync(user);
                    await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
                }
                else
                {
                    var builder = new EmbedBuilder()
                    .WithTitle("│**Ban**")
                    .WithDescription($"─────────\n*Member `{user.Mention}` was banned, reason `{banReason}`*")
                    .WithColor(Color.Blue)
                    .WithCurrentTimestamp();
                    // The reason is sent with the ban and also shown in the public embed.
                    await Context.Guild.AddBanAsync(user, reason: banReason);
                    await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
                }
            }
        }



        /// <summary>
        /// Posts guild statistics to the default channel: the owner and owner ID, and counts of
        /// emotes, roles, all channels, categories, and text, voice and stage channels.
        /// </summary>
        [Command("server_info")]
        public async Task Server_Info()
        {
            await Context.Message.DeleteAsync();
            // The value labelled Region is PreferredLocale, the guild's language setting such as
            // en-US. All counts are read from the guild object at the moment the embed is built.
            var builder = new EmbedBuilder()
            .WithDescription($"───────────\n" +
            $"*➜Information about the* **`{Context.Guild.Name}`**\n " +
            $"─────────\n" +
            $"***≫owner** → `{Context.Guild.Owner}`*\n" +
            $"***≫owner_id** → {Context.Guild.OwnerId}*\n\n" +
            $"*___________*\n" +
            $"***≫Emotes:***\n```{Context.Guild.Emotes.Count}```\n\n*____________*\n" +
            $"***≫Roles:***\n{Context.Guild.Roles.Count}\n\n" +
            $"***≫Channels:***\n{Context.Guild.Channels.Count}\n" +
            $"***≫Categories:***\n{Context.Guild.CategoryChannels.Count}\n" +
            $"***≫Text-Channels:***\n{Context.Guild.TextChannels.Count}\n" +
            $"***≫Voice-Channels:***\n{Context.Guild.VoiceChannels.Count}\n" +
            $"***≫Stage-Channels:***\n{Context.Guild.StageChannels.Count}\n*____________*\n" +
            $"***≫Region:***\n```{Context.Guild.PreferredLocale}```")
            .WithColor(Color.Green)
            .WithCurrentTimestamp();
            await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
        }

        /// <summary>
        /// Shows Context.Client.Latency, the gateway round-trip time in milliseconds, inside a code
        /// span labelled MLS.
        /// </summary>
        [Command("ping")]
        public async Task GetPing()
        {
            await Context.Message.DeleteAsync();
            var embed = new EmbedBuilder
            {
                Title = "Time-Toy",
                Description = $"- `Ping: " + Context.Client.Latency + " MLS`"
            };
            embed.WithColor(new Color(237, 79, 104));
            // ReplyAsync posts in the invoking channel. The empty text and false mean an
            // embed-only message with no text-to-speech.
            await ReplyAsync("", false, embed.Build());
        }



        [Command("user_info")] // return the passed user (or the user that used the command)
        public async Task GetUserInfo(IGuildUser user = null)
        {
            await Context.Message.DeleteAsync();
            // The as cast yields null if Context.User is not a guild user. Every user.* read below
            // assumes a non-null value: a mentioned member is used when given, and the caller
            // otherwise.
            user = user ?? Context.User as IGuildUser;
            // VoiceState goes through a SocketGuildUser cast with ?., so a user object of another
            // kind prints an empty value instead of throwing. The Owner line uses ==, which
            // compares references here, so it is True only when both are the same user object.
            // Created prints day.month.year without padding, e.g. 7.3.<year>.
            var builder = new EmbedBuilder()
            .WithDescription($"───────────\n" +
            $"*➜Information about the user* **`{user.Username}`**\n " +
            $"─────────\n" +
            $"***≫name** → `{user.Mention}`*\n" +
            $"***≫id** → {user.Id}*\n" +
            $"➤ Nickname: {user.Nickname}\n" +
            $"➤ Hierarchy: {user.Hierarchy}\n" +
            $"➤ Discriminator: {user.Discriminator}\n" +
            $"➤ DiscriminatorValue: {user.DiscriminatorValue}\n" +
            $"➤ Created server: {user.CreatedAt}\n" +
            $"➤ Joined server: {user.JoinedAt}\n" +
            $"➤ DisplayName: {user.DisplayName}\n" +
            $"➤ VoiceState: {(user as SocketGuildUser)?.VoiceState}\n" +
            $"➤ IsBot: {user.IsBot}\n" +
            $"➤ IsDeafened: {user.IsDeafened}\n" +
            $"➤ IsMuted: {user.IsMuted}\n" +
            $"➤ IsPending: {user.IsPending}\n" +
            $"➤ IsSelfDeafened: {user.IsSelfDeafened}\n" +
            $"➤ IsSelfMuted: {user.IsSelfMuted}\n" +
            $"➤ IsStreaming: {user.IsStreaming}\n" +
            $"➤ IsSuppressed: {user.IsSuppressed}\n" +
            $"➤ IsVideoing: {user.IsVideoing}\n" +
            $"─────────\n" +
            $"➤ Server: **`{Context.Guild.Name}`**\n" +
            $"➤ Owner: {user == Context.Guild.Owner}\n" +
            $"➤ ID: {Context.Guild.Id}\n" +
            $"➤ Created: {Context.Guild.CreatedAt.Day}.{Context.Guild.CreatedAt.Month}.{Context.Guild.CreatedAt.Year}\n")
            .WithColor(Color.Blue)
            .WithCurrentTimestamp();
            // Sent to the invoking channel, not the default channel used by server_info.
            await Context.Channel.SendMessageAsync(embed: builder.Build());
        }



        /// <summary>
        /// Uploads a local image file together with a red embed that greets the caller by username
        /// and shows a custom server emote in &lt;:name:id&gt; form.
        /// </summary>
        [Command($"alex")]
        public async Task Alex()
        {
            await Context.Message.DeleteAsync();
            var builder = new EmbedBuilder()
            .WithDescription($"─────────\n" +
            $"***<:elefanus_12:752731009500942350> Your response, {Context.User.Username}!***\n" +
            $"─────────" +
            $"```Alex activate [Hide Mode], where: Alex (user)!```")
            .WithColor(Color.Red);
            // The file path is relative, so it is resolved against the process working directory.
            // If the file is missing, the upload throws and nothing is posted.
            await Context.Channel.SendFileAsync("Pictures_Alex/IMG_Alex_2.jpg", embed: builder.Build());
        }



        /// <summary>
        /// The framework checks only the caller's Manage Roles permission. Whether the bot may
        /// assign the role is settled by the API call itself.
        /// </summary>
        [Command("add_role")]
        [RequireUserPermission(GuildPermission.ManageRoles)]
        public async Task AddRole(IGuildUser user = null, IRole role = null)
        {
            await Context.Message.DeleteAsync();
            // An omitted user or role shows the shared Embeds.Error embed for 5 seconds, then
            // removes it and stops.
            if (user == null || role == null)
            {
                var message_1 = await Context.Channel.SendMessageAsync(embed: Embeds.Error);
                await Task.Delay(5000);
                await message_1.DeleteAsync();
                return;
            }
            // user is already non-null here, so this test passes and the duplicate-role check
            // always runs.
            if (user is IGuildUser)
            {
                // If the member already has the role, an error message saying so in Russian stays
                // for 10 seconds and nothing is added.
                if (user.RoleIds.Contains(role.Id))
                {
                    var message_2 = await Context.Channel.SendMessageAsync("ERROR: Пользователь уже имеет выбранную роль.");
                    Context.Message.DeleteAsync();
                    await Task.Delay(10000);
                    await message_2.DeleteAsync();
                    return;
                }
            }
            // The role is added first. If AddRoleAsync throws, no notice appears.
            await user.AddRoleAsync(role);
            // A Russian notice naming the added role stays for 5 seconds, then is deleted.
            var message = await Context.Channel.SendMessageAsync($"INFO: Пользователю был присвоен выбранный вами уровень - {role.Name}.");
            Context.Message.DeleteAsync();
            await Task.Delay(5000);
            await message.DeleteAsync();
        }



        /// <summary>
        /// Two-step 8-ball. It first shows the question and asker for 3 seconds and deletes that
        /// message. It then posts a final embed from the same builder, with one of 35 answers and a
        /// thumbnail.
        /// </summary>
        [Command($"ball")]
        public async Task _8ball_Test([Remainder] string quest = null)
        {
            await Context.Message.DeleteAsync();
            var sender = Context.User;
            // The answer index is drawn from 0 to 34 before anything is shown, and each value has
            // its own case below.
            var rand = new Random().Next(35);
            

            var color = new Color(51, 255, 255); 
            // When no question is given, quest is null and interpolates as an empty string, so the
            // embed shows an empty code span.
            var embed = new EmbedBuilder
            {
                Title = "\\⚪️️︎️︎Time-Toy: 8Ball",
                Description = $"*questioned* - `{quest}`\n" +
                $"   *by* **{Context.Message.Author.Username}**"
            };
            embed.WithColor(color);
            embed.WithCurrentTimestamp();

            var sendEmbed = embed.Build();
            // Build copies the builder's current values into a separate Embed, so later changes to
            // embed affect only the second message.
            IMessage msg1 = await Context.Channel.SendMessageAsync("", false, sendEmbed);
            // The question stays visible for 3 seconds and is deleted before the answer appears.
            await Task.Delay(3000);
            await msg1.DeleteAsync();

            // Each case replaces the title, description and thumbnail. Cases 14 and 20 use a title
            // without the leading emoji, and several cases reuse the same thumbnail image.
            switch (rand)
            {
                case 0:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- In any case, that will not be made clear to you.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/3.png");
                    break;
                case 1:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- It is to be that way.```");
                    embed.WithThumbnailUrl("https://im0-tub-ru.yandex.net/i?id=9724e11561889b58a91f7f80a07f4f9a&ref=rim&n=27&w=720&h=540");
                    break;
                case 2:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Conceded.```");
                    embed.WithThumbnailUrl("https://sun9-31.userapi.com/impg/P8ZHG0h4ifrpHTkXBCwO0FjR_zpb-B4Tf-bYnw/JXnPNIkZUU4.jpg?size=384x384&quality=96&sign=e3cb3405733de93a5008bf076506b9cb&type=album");
                    break;
                case 3:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- The voices are against it!```");
                    embed.WithThumbnailUrl("https://sun6.userapi.com/impg/QsywdA0QyARBn3umXwNzdhyzol440Lz5BqkP-w/EIlQRlrD26Q.jpg?size=360x360&quality=95&sign=fab4f04b866f865bf3c522446924088c&type=album");
                    break;
                case 4:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Greatly likely.```");
                    embed.WithThumbnailUrl("https://sun9-37.userapi.com/impg/cahkszJiUTK4fGwv9u7sPvgc4BDHIyITNLs_Zw/xqq9G-Nc4He.jpg?size=408x408&quality=96&sign=4fc1a2ca7b67a7d67fd1eb98c49a8101&type=album");
                    break;
                case 5:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Without a doubt.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/0.png");
                    break;
                case 6:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Yes, just behind this door.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/3.png");
                    break;
                case 7:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- As I see it, sure.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/4.png");
                    break;
                case 8:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Outlook is sharply good.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/880978994491351063.png?size=512");
                    break;
                case 9:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Certainly.```");
                    embed.WithThumbnailUrl("https://sun6.userapi.com/impg/KTHpwCDIsxGVk3hzq5Qh8CvQa2quoavJdx7nEA/GAh8l0x3ZBw.jpg?size=480x480&quality=96&sign=102400bef2cb7af964a2d099b948dbf9&type=album");
                    break;
                case 10:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- The voices assure you of this!```");
                    embed.WithThumbnailUrl("https://sun6.userapi.com/impg/QsywdA0QyARBn3umXwNzdhyzol440Lz5BqkP-w/EIlQRlrD26Q.jpg?size=360x360&quality=95&sign=fab4f04b866f865bf3c522446924088c&type=album");
                    break;
                case 11:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- All signs point to yes.```");
                    embed.WithThumbnailUrl("https://sun9-20.userapi.com/impg/x9SYo9BbZxrZb8blulQk7xShHxCVQayHNNVZRA/zH1Y6SmC7-o.jpg?size=518x518&quality=96&sign=a12c2692d57839c87ae85d4ebaaf267b&type=album");
                    break;
                case 12:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Apparently Nexus-something.```");
                    embed.WithThumbnailUrl("https://sun9-11.userapi.com/impg/O6gc6YpyP-hLOKMH4CXphwuQVFbtefKKpac8jQ/mvzKJjwHsVk.jpg?size=494x494&quality=96&sign=19ce61557d8fa1e4b7362ffbfe4f037e&type=album");
                    break;
                case 13:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Don't count on it.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/870612854948946042.png?size=512");
                    break;
                case 14:
                    embed.WithTitle("Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Actually my answer is no.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/898828508737601606.png?size=512");
                    break;
                case 15:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Should not count on it.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/833698169720115202.png?size=512");
                    break;
                case 16:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- The voices are against this.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/870612891714166844.png?size=512");
                    break;
                case 17:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- My sources say \"No\".```");
                    embed.WithThumbnailUrl("https://sun9-62.userapi.com/impg/d4eyYUUgtaVDnf5JAFqXeYbeXCI4IkmmZAYbGw/i9bNm-m6ZrU.jpg?size=494x494&quality=96&sign=df9f3bba64351e9acac3bb6e7471093b&type=album");
                    break;
                case 18:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Perspective so so.```");
                    embed.WithThumbnailUrl("https://sun1-19.userapi.com/impg/LFZhNx4FBWMoC0Zj6M-89q7fsb8-VIhb0nagdA/NBptxADoYqE.jpg?size=605x605&quality=96&sign=b48fb642ccbfb742d6b8f5bdf5a2ba5d&type=album");
                    break;
                case 19:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Possibility is very small.```");
                    embed.WithThumbnailUrl("https://sun9-30.userapi.com/impg/5FT7befYsckHOC_sgSpYyL4215GVFemss-ubkQ/OG9tlpKHC2U.jpg?size=597x597&quality=96&sign=a5bc2f0c6262d257368c103db6003bc2&type=album");
                    break;
                case 20:
                    embed.WithTitle("Time-Toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Very doubtful!```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/870612854800150578.png?size=512");
                    break;
                case 21:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Reply's confuse me, please try again.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/4.png");
                    break;
                case 22:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- I can't predict this now.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/4.png");
                    break;
                case 23:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Answer unclear try again.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/4.png");
                    break;
                case 24:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- The possibility was already there.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/1.png");
                    break;
                case 25:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Concentrate and ask again.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/870612945654841414.png?size=512");
                    break;
                case 26:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- The voices decided not to give me the answer.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/1.png");
                    break;
                case 27:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- But this is fine!```");
                    embed.WithThumbnailUrl("https://sun9-29.userapi.com/impg/o6HBUQv13Q3fm1i4zzWvW_EwE7XLxYXVbwmXzw/_7bJYJFLJcQ.jpg?size=384x384&quality=96&sign=8febde63d6c20387fddb2b8287dc0d4c&type=album");
                    break;
                case 28:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- This is your fault!```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/898828306259505152.png?size=512");
                    break;
                case 29:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- That's complicated.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/0.png");
                    break;
                case 30:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Like in the old days...```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/0.png");
                    break;
                case 31:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- With elbows...```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/898828235355795477.png?size=512");
                    break;
                case 32:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- You must ask for it.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/1.png");
                    break;
                case 33:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Seemingly so.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/embed/avatars/2.png");
                    break;
                case 34:
                    embed.WithTitle("\\⚪️⚫️Time-toy: 8 ball");
                    embed.WithDescription($"*questioned* - `{quest}`\n" +
                                $"by **{Context.Message.Author.Username}**\n\n" +
                                $"```- Only at nimply.```");
                    embed.WithThumbnailUrl("https://cdn.discordapp.com/emojis/898828138630258738.png?size=512");
                    break;
            }

            var sendEmbed2 = embed.Build();
            // The answer is a new message sent after the question message has been removed.
            IMessage msg2 = await Context.Channel.SendMessageAsync("", false, sendEmbed2);
        }




        /// <summary>
        /// Adds two integers and shows the sum. Only the single hard-coded user ID may run it, and
        /// anyone else gets a refusal in the channel. Non-numeric input fails argument parsing
        /// before the body runs, so the command message then stays.
        /// </summary>
        [Command("+count")]
        public async Task Count_1(int first, int second)
        {
            await Context.Message.DeleteAsync();
            IRole role = Context.Guild.Roles.Where(x => x.Name.ToLower() == "Developer").FirstOrDefault();
            var sender = Context.User;
            if (Context.User.Id != 696862372463738930)
            {
                await Context.Channel.SendMessageAsync("***You don't have rights to use this command. Sorry :(***");
                return;
            }

            // int addition in the default unchecked context wraps on overflow, e.g. 2147483647 + 1
            // shows -2147483648.
            var count = first + second;
            // The title text is shared by the four arithmetic commands, except for the command
            // name it quotes.
            var embed = new EmbedBuilder
            {
                Title = "Time-Toy+: Створив `(type command \"+count *числ1* *числ2*\")` для рішення будь-якої задачі без калькулятора!",
                Description = $"***{first}+{second}=***" +
                $"```{count}```"
            };
            embed.WithColor(Color.Gold);
            embed.WithCurrentTimestamp();
            var sendEmbed = embed.Build();
            IMessage msg = await Context.Channel.SendMessageAsync("", false, sendEmbed);
        }



        /// <summary>
        /// Subtraction behind the same user-ID gate; -2147483648 - 1 wraps to 2147483647.
        /// </summary>
        [Command("-count")]
        public async Task Count__2(int one, int two)
        {
            await Context.Message.DeleteAsync();
            IRole role = Context.Guild.Roles.Where(x => x.Name.ToLower() == "Developer").FirstOrDefault();
            var sender = Context.User;
            if (Context.User.Id != 696862372463738930)
            {
                await Context.Channel.SendMessageAsync("***You don't have rights to use this command. Sorry :(***");
                return;
            }

            var count = one - two;
            var embed = new EmbedBuilder
            {
                Title = "Time-Toy+: Створив `(type command \"-count *числ1* *числ2*\")` для рішення будь-якої задачі без калькулятора!",
                Description = $"***{one}-{two}=***" +
                $"```{count}```"
            };
            embed.WithColor(Color.Gold);
            embed.WithCurrentTimestamp();
            var sendEmbed = embed.Build();
            IMessage msg = await Context.Channel.SendMessageAsync("", false, sendEmbed);
        }



        /// <summary>
        /// Multiplication behind the same gate, shown with an x between the operands. 65536 * 65536
        /// wraps to 0, because the true product is exactly 2^32.
        /// </summary>
        [Command("*count")]
        public async Task Count___3(int a, int b)
        {
            await Context.Message.DeleteAsync();
            IRole role = Context.Guild.Roles.Where(x => x.Name.ToLower() == "Developer").FirstOrDefault();
            var sender = Context.User;
            if (Context.User.Id != 696862372463738930)
            {
                await Context.Channel.SendMessageAsync("***You don't have rights to use this command. Sorry :(***");
                return;
            }

            var count = a * b;
            var embed = new EmbedBuilder
            {
                Title = "Time-Toy+: Створив `(type command \"*count *числ1* *числ2*\")` для рішення будь-якої задачі без калькулятора!",
                Description = $"***{a}x{b}=***" +
                $"```{count}```"
            };
            embed.WithColor(Color.Gold);
            embed.WithCurrentTimestamp();
            var sendEmbed = embed.Build();
            IMessage msg = await Context.Channel.SendMessageAsync("", false, sendEmbed);
        }



        /// <summary>
        /// Division behind the same gate. The user check runs before the zero check, so an
        /// unauthorised caller never sees the divide-by-zero message.
        /// </summary>
        [Command("/count")]
        public async Task Count___4(int a, int b)
        {
            await Context.Message.DeleteAsync();
            IRole role = Context.Guild.Roles.Where(x => x.Name.ToLower() == "Developer").FirstOrDefault();
            var sender = Context.User;
            if (Context.User.Id != 696862372463738930)
            {
                await Context.Channel.SendMessageAsync("***You don't have rights to use this command. Sorry :(***");
                return;
            }

            // A zero divisor is refused here, because integer division by zero throws
            // DivideByZeroException.
            if (b == 0)
            {
                await Context.Channel.SendMessageAsync("***You can't divide by zero. Sorry :(***");
                return;
            }
            // Integer division truncates toward zero and drops the remainder: 7 / 2 shows 3, and
            // -7 / 2 shows -3.
            var count = a / b;
            var embed = new EmbedBuilder
            {
                Title = "Time-Toy+: Створив `(type command \"/count *числ1* *числ2*\")` для рішення будь-якої задачі без калькулятора!",
                Description = $"***{a}/{b}=***" +
                $"```{count}```"
            };
            embed.WithColor(Color.Gold);
            embed.WithCurrentTimestamp();
            var sendEmbed = embed.Build();
            IMessage msg = await Context.Channel.SendMessageAsync("", false, sendEmbed);
        }



        /// <summary>
        /// Shows the shared Embeds.SN_Info embed for 5 seconds, then deletes it.
        /// </summary>
        [Command("sn")]
        public async Task GetSNInfo()
        {
            await Context.Message.DeleteAsync();
            var message = await Context.Channel.SendMessageAsync(embed: Embeds.SN_Info);
            Context.Message.DeleteAsync();
            await Task.Delay(5000);
            await message.DeleteAsync();
        }



        /// <summary>
        /// Posts a fixed teal announcement embed with a short Russian-language teaser in the
        /// invoking channel.
        /// </summary>
        [Command("hn2")]
        public async Task HelloNeighbor2()
        {
            await Context.Message.DeleteAsync();
            var builder = new EmbedBuilder()
            .WithTitle("**Hello Neighbor - 2**")
            .WithDescription($"─────────────\n" +
            $"***Сосед в своем репертуаре!***\n" +
            $"⠀\n" +
            $"***Поиграем-с?***\n" +
            $"─────────────\n")
            .WithColor(Color.Teal)
            .WithCurrentTimestamp();
            await Context.Channel.SendMessageAsync(embed: builder.Build());
        }



        /// <summary>
        /// Removes a role from a member. Nothing checks that the member holds it, so removal is
        /// requested regardless.
        /// </summary>
        [Command("del_role")]
        [RequireUserPermission(GuildPermission.ManageRoles)]
        public async Task DeleteRole(IGuildUser user = null, IRole role = null)
        {
            await Context.Message.DeleteAsync();
            // An omitted user or role shows Embeds.Error for 5 seconds, as in add_role.
            if (user == null || role == null)
            {
                var message_1 = await Context.Channel.SendMessageAsync(embed: Embeds.Error);
                await Task.Delay(5000);
                await message_1.DeleteAsync();
                return;
            }
            if (user is IGuildUser)
            {
                // Removal comes before the notice, so if RemoveRoleAsync throws, no notice is
                // shown.
                await user.RemoveRoleAsync(role);
                // The Russian notice naming the removed role stays for 5 seconds, then is deleted.
                var message = await Context.Channel.SendMessageAsync($"INFO: У пользователя был снят выбранный вами уровень - {role.Name}.");
                Context.Message.DeleteAsync();
                await Task.Delay(5000);
                await message.DeleteAsync();
            }
            return;
        }




        /// <summary>
        /// Posts a fixed placeholder embed in the invoking channel that labels c_usage as a test
        /// command.
        /// </summary>
        [Command("c_usage")]
        public async Task CUsage()
        {
            await Context.Message.DeleteAsync();
            var builder = new EmbedBuilder()
            .WithTitle("`TEST` ~ `C-Usage`")
            .WithDescription($"The function `c_usage` is TEST position!\n" +
            $"Its just was tried by T-T!\n\n" +
            $"There u can `code` any code.")
            .WithColor(Color.Blue)
            .WithFooter("Соси бибу ⁝⁝⁝ <3");
            await Context.Channel.SendMessageAsync(embed: builder.Build());
        }



        /// <summary>
        /// Posts a fixed description of the bot to the default channel, with a timestamp.
        /// </summary>
        [Command("bot")]
        public async Task BotInfo()
        {
            await Context.Message.DeleteAsync();
            var builder = new EmbedBuilder()
            .WithTitle("Bot Info")
            .WithDescription(
            $"─────────\n" +
            $"***➜Information about the bot:  **`Time-Toy`*  **\n" +
            $"─────────\n" +
            $"***`This bot is a pilon bot for the GARRETRA!`***```It is embedded in the system and can be subject to changes```")
            .WithColor(Color.Blue)
            .WithCurrentTimestamp();
            await Context.Guild.DefaultChannel.SendMessageAsync(embed: builder.Build());
        }



        /// <summary>
        /// Compares the whole remaining text with a fixed string using exact, case-sensitive
        /// equality. A match posts a single line. Anything else, including no text at all (password
        /// null), posts a prompt asking for a password that deletes itself after 5 seconds.
        /// </summary>
        [Command("secret")]
        public async Task SecretComm([Remainder] string password = null)
        {
            // The command message, which carries the typed text, is deleted before the comparison.
            await Context.Message.DeleteAsync();
            if (password == "PASSWORD_PLACEHOLDER") { await Context.Channel.SendMessageAsync($"International Bank Account Form\n"); }
            else
            {
                var message = await Context.Channel.SendMessageAsync("Для прочтения видимого кода введите пароль.");
                Context.Message.DeleteAsync();
                await Task.Delay(5000);
                await message.DeleteAsync();
            }
        }



        /// <summary>
        /// Posts a fixed magenta embed with a footer in the invoking channel; it takes no
        /// arguments.
        /// </summary>
        [Command("imbir")]
        public async Task Imbit_Info()
        {
            await Context.Message.DeleteAsync();
            var builder = new EmbedBuilder()
            .WithTitle("Thinking...")
            .WithDescription(
            $"─────────\n" +
            $"❌🛑*Не трудно попонять!*🛑❌\n" +
            $"← 👶🏻* Это просто долбаний*🐸*уебище*🐽*🔞💔")
            .WithColor(Color.Magenta)
            .WithFooter("сука блядь бидноле")
            .WithCurrentTimestamp();
            await Context.Channel.SendMessageAsync(embed: builder.Build());
        }

        /// <summary>
        /// Picks a percentage from 0 to 100 inclusive, since Next(101) excludes 101, and names the
        /// caller and the given member. With no member, the second name interpolates as empty.
        /// </summary>
        [Command("love")]
        public async Task Love_Command(IGuildUser guildUser = null)
        {
            await Context.Message.DeleteAsync();
            Random random = new Random();
            int love_count = random.Next(101);
            var l_emb = new EmbedBuilder()
            .WithDescription($"Я думаю, что любовь между {Context.User} и {guildUser} равняется {love_count}%")
            .WithColor(new Color(237, 79, 104)); ;
            await Context.Channel.SendMessageAsync(embed: l_emb.Build());
        }

        /// <summary>
        /// Same as love, but it names two given members; a missing one shows as empty.
        /// </summary>
        [Command("love_p")]
        public async Task Love_Per(IGuildUser guildUser1 = null, IGuildUser guildUser2 = null)
        {
            await Context.Message.DeleteAsync();
            Random random = new Random();
            int love_count = random.Next(101);
            var l_emb = new EmbedBuilder()
            .WithDescription($"Я думаю, что любовь между {guildUser1} и {guildUser2} равняется {love_count}%")
            .WithColor(new Color(237, 79, 104));
            await Context.Channel.SendMessageAsync(embed: l_emb.Build());
        }

        /// <summary>
        /// Ignores the question text and posts the same pink embed via ReplyAsync every time.
        /// </summary>
        [Command("кто")]
        public async Task Who___([Remainder] string question = null)
        {
            // This deletion is started but not awaited, so the reply below can be sent while it is
            // still pending.
            Context.Message.DeleteAsync();
            var user = Context.User;
            var users = Context.Guild.Users;
            var rand = new Random();
            var rand_user = new Random();
            var embed = new EmbedBuilder
            {
                Description = $"If you sya `(дед это)`, Time-toy skazit `(Jerry)`...\n\n"
            };
            embed.WithColor(new Color(237, 79, 104));
            await ReplyAsync("", false, embed.Build());
        }


        /// <summary>
        /// Echoes text for two hard-coded user IDs only, as two messages: a lone $ and then the
        /// text in a code block. Everyone else receives a refusal embed.
        /// </summary>
        [Command("say")]
        public async Task Say_new([Remainder] string to_say = null)
        {
            await Context.Message.DeleteAsync();
            if (Context.User.Id != 696862372463738930 && Context.User.Id != 873468541534511195)
            {
                var emb = new EmbedBuilder()
                    .WithDescription($"You don't have rights to use `say` command. 'Cause it's `developer-only` command!")
                    .WithColor(Color.Blue);
                await Context.Channel.SendMessageAsync(embed: emb.Build());
            }
            else
            {
                await ReplyAsync($"**$**");
                // With no text, to_say is null and the code block is empty.
                await ReplyAsync($"```{to_say}```");
            }
        }

        /// <summary>
        /// Each run creates three new text channels, old_sn, old_sn_1 and old_sn_2, under the first
        /// category whose lowercased name is old_sn. It posts one message in each: a text banner,
        /// an image embed and a warning embed.
        /// </summary>
        [Command("old_sn")]
        public async Task OldSN()
        {
            await Context.Message.DeleteAsync();
                ITextChannel textChannel = Context.Guild.Channels.Where(x => x.Name.ToLower() == "old_sn").FirstOrDefault() as ITextChannel;
                // ?.Id gives null when no category matches, and a null CategoryId creates the
                // channel outside any category.
                ulong? id = Context.Guild.CategoryChannels.Where(x => x.Name.ToLower() == "old_sn").FirstOrDefault()?.Id;
                // Discord allows duplicate channel names, so repeated runs add further channels
                // with the same names instead of reusing the existing ones.
                var testChannel = await Context.Guild.CreateTextChannelAsync("old_sn", ch => ch.CategoryId = id);
                await testChannel.SendMessageAsync($":shield: __**SN SECURITY SYSTEM**__ :shield:");
            // The footer's ${9*4*7} prints a literal $ followed by 252, the product computed
            // inside the braces.
            EmbedBuilder builder = new EmbedBuilder()
            .WithTitle($"real presented smart-technology!")
            .WithDescription($"Оцените, пожалуйста, технологии!")
            .WithImageUrl("https://media.discordapp.net/attachments/860546788350409307/949765686285348874/SN.jpg")
            .WithFooter($"Приятного довольствования, его милости Гнусмас и его благиме-приближеные!™${9*4*7}riubln")
            .WithCurrentTimestamp();
                IDMChannel channel = await Context.User.CreateDMChannelAsync();
                // The category is looked up again before each creation; the result is the same
                // unless categories change between calls.
                ulong? id1 = Context.Guild.CategoryChannels.Where(x => x.Name.ToLower() == "old_sn").FirstOrDefault()?.Id;
                ITextChannel testChannel1 = await Context.Guild.CreateTextChannelAsync("old_sn_1", ch => ch.CategoryId = id1);
                // An embeds array with null text sends an embed-only message.
                await testChannel1.SendMessageAsync(embeds: new[] { builder.Build() }, text: null);
                EmbedBuilder builder1 = new EmbedBuilder()
            .WithTitle($":warning:Безопасность системы превыше всего!:warning:")
            .WithDescription($"Внимание!\n" +
            $"Повышайте бдительность и информируйте администраторов о подозрительной активности,\n" +
            $"любые подозрительные действия пользователя могут привести к\n" +
            $"его **незамедлительной блокировке**!")
            .WithCurrentTimestamp();
            ulong? id2 = Context.Guild.CategoryChannels.Where(x => x.Name.ToLower() == "old_sn").FirstOrDefault()?.Id;
            ITextChannel testChannel2 = await Context.Guild.CreateTextChannelAsync("old_sn_2", ch => ch.CategoryId = id2);
            // The warning embed goes to the last of the three new channels.
            await testChannel2.SendMessageAsync(embeds: new[] { builder1.Build() }, text: null);
        }

        /// <summary>
        /// Posts a user-information embed about the caller, in the same layout as user_info, built
        /// from Context.User and its SocketGuildUser form.
        /// </summary>
        [Command($"sn_cheat")]
        public async Task FakeCheat()
        {
            await Context.Message.DeleteAsync();
            // The cast is null when the caller is not a socket guild member, and the user.* reads
            // below assume it is not.
            var user = Context.User as SocketGuildUser;
            // Owner here compares the ToString forms of the caller and the owner, rather than
            // references as user_info does.
            var builder = new EmbedBuilder()
            .WithDescription($"─────────\n" +
            $"***➜Information about the user* **`{Context.User.Username}`**\n " +
            $"─────────\n" +
            $"***≫name** → `{Context.User.Mention}`*\n" +
            $"***≫id** → {Context.User.Id}*\n" +
            $"➤ Nickname: {Context.User.Discriminator}\n" +
            $"➤ Hierarchy: {user.Hierarchy}\n" +
            $"➤ Discriminator: {Context.User.DiscriminatorValue}\n" +
            $"➤ DiscriminatorValue: {Context.User.CreatedAt}\n" +
            $"➤ Created server: {user.JoinedAt}\n" +
            $"➤ Joined server: {user.DisplayName}\n" +
            $"➤ DisplayName: {user.Nickname}\n" +
            $"➤ VoiceState: {user.VoiceState}\n" +
            $"➤ IsBot: {Context.User.IsBot}\n" +
            $"➤ IsDeafened: {user.IsDeafened}\n" +
            $"➤ IsMuted: {user.IsMuted}\n" +
            $"➤ IsPending: {user.IsPending}\n" +
            $"➤ IsSelfDeafened: {user.IsSelfDeafened}\n" +
            $"➤ IsSelfMuted: {user.IsSelfMuted}\n" +
            $"➤ IsStreaming: {user.IsStreaming}\n" +
            $"➤ IsSuppressed: {user.IsSuppressed}\n" +
            $"➤ IsVideoing: {user.IsVideoing}\n" +
            $"─────────\n" +
            $"➤ Server: **`{Context.Guild.Name}`**\n" +
            $"➤ Owner: {Context.User.ToString() == Context.Guild.Owner.ToString()}\n" +
            $"➤ ID: {Context.Guild.Id}\n" +
            $"➤ Created: {Context.Guild.CreatedAt.Day}.{Context.Guild.CreatedAt.Month}.{Context.Guild.CreatedAt.Year}\n")
            .WithColor(Color.Blue)
            .WithCurrentTimestamp();
            await Context.Channel.SendMessageAsync(embed: builder.Build());
        }
    }
}
