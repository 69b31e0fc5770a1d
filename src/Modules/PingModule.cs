/*
 * Discord slash commands and one button handler, built on the Discord.Net interaction framework.
 * The interaction service calls each method marked SlashCommand or ComponentInteraction, and
 * Context supplies the invoking user, guild and client. Each handler builds a reply, usually an
 * embed, and answers through RespondAsync, ephemerally when only the invoker should see it.
 * Moderation commands rely on RequireUserPermission, RequireBotPermission and RequireRole
 * preconditions that the framework checks before the method body runs. Ping and
 * interaction-buttons-test attach a button whose custom id routes the click to Close_But_1. The
 * colors field is the only state shared between methods, and each reader refills it just before
 * use.
 */
using Discord.Interactions;
using Discord;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Discord.WebSocket;
using System.Collections.Generic;
using Discord.Commands;

namespace The_GARRETRA.Modules
{
    /// <summary>
    /// Deriving from InteractionModuleBase over SocketInteractionContext gives every handler
    /// Context and the RespondAsync, DeferAsync, FollowupAsync and DeleteOriginalResponseAsync
    /// helpers used below. An interaction allows one initial response, so each branch that answers
    /// must go through exactly one RespondAsync or Defer path.
    /// </summary>
    public class PingModule : Discord.Interactions.InteractionModuleBase<Discord.Interactions.SocketInteractionContext>
    {
        public List<Discord.WebSocket.SocketGuildUser> Users { get; }
        public List<Discord.WebSocket.SocketGuildChannel> Channels { get; }
        public Discord.Interactions.InteractionService Commands { get; set; }

        /// <summary>
        /// Holds every public static Discord.Color field, collected by reflection. Love_Command and
        /// Love_Per fill it immediately before indexing into it, so no reader depends on a value
        /// left by an earlier command.
        /// </summary>
        public Discord.Color[] colors;

        // РЕАГИРОВАНИЕ НА СООБЩЕНИЯ
        #region MessageReactions
        [Discord.Interactions.SlashCommand("ping", "Receive a pong!")]
        public async Task Ping()
        {
            // Every field of this embed is fixed except the timestamp, which WithCurrentTimestamp
            // sets when the builder runs.
            var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("PONG!")
                .WithDescription("PONGGGGG!!!!!!")
                .WithColor(Discord.Color.Red)
                .WithFooter("by Kirill")
                .WithCurrentTimestamp();
            // The custom id passed here must match the ComponentInteraction attribute on
            // Close_But_1 exactly. A click on this button is routed there, and that handler
            // deletes the message built here.
            var button = new Discord.ComponentBuilder().WithButton("Удалить эмбед", "close-but-1", Discord.ButtonStyle.Danger);

            // The username and numeric id are written to the host console. This is the only record
            // the command leaves.
            Console.WriteLine($"A user has typed /ping - {Context.User.Username} ({Context.User.Id})");

            // The embed and the button row go out in one initial response. Sending them separately
            // would need a follow-up, because an interaction accepts only one RespondAsync.
            await RespondAsync(embed: embedBuilder.Build(), components: button.Build());
        }

        /// <summary>
        /// The command list in this text is hand-written and not generated from the registered
        /// commands. Adding, renaming or removing a command means editing this string as well.
        /// </summary>
        [Discord.Interactions.SlashCommand("help", "Get a help, how to use this bot")]
        public async Task Help()
        {
            var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("Help")
                .WithDescription("Чтобы узнать помощь по одной из команд, напишите её.\n- Модерация\n - Развлечения\n- Инфо\n- Дополнительные команды\n\n- ``/help`` \n  Узнать помощь по одной из команд\n- ``/ping`` \n  Узнать понг\n- ``/8ball <Вопрос, на который вы хотите узнать ответ>`` \n  ***ЕСЛИ ВЫ ЭТО ВИДИТЕ, ПИШИТЕ ВОПРОС БЕЗ ПОСЛЕДУЮЩЕГО СЛОВА \"ИЛИ\", ЭТО ИЗМЕНИТСЯ В БУДУЩЕМ!*** \n  Узнать ответ на вопрос\n- ``/secret <password>`` \n  ***Пароль можно узнать, воспользовавшись командой ***`/get-password`.\n  Я говорил, что сасный код - он работает быстро!\n- ``/user-info <Пользователь>``\n  Узнать содержимое профиля вашего или чужого аккаунта, написав данную команду с одним необязательным аргументом в виде пользователя на сервере.\n- ``/date-time``\n  Получить информацию о времени на момент написания любой команды. ***ВАЖНО***: ***время указано в вашем часовом поясе***!\n- ``/random-number``\n  Получить случайное число от 0 до 999\n- ``/ban <Пользователь>``\n  Забанить пользователя без причины\n- ``/kick <Пользователь>``\n  Кикнуть пользователя\n- ``/dm-with <Пользователь> <Сообщение>``\n  Написать пользователю в ЛС\n- ``/unban <Id>``\n  Разбанить пользователя\n- ``/mute <timespan>``\n  Замьютить на определённое время пользователя\n- ``/unmute``\n  Размьютить пользователя\n- ``/count-1 <a> <b>``\n  **1** Сложение\n- ``/count-2 <a> <b>``\n  **2** Вычитание\n- ``/count-3 <a> <b>``\n  **3** Умножение\n- ``/count-4 <a> <b>``\n  **4** Деление\n- ``/clear <Amount>``\n  Очистить сообщения\n- ``/nickname <user> <nickname>``\n  Установить пользователю никнейм\n- ``/add-role <user> <role>``\n  Выдать роль пользователю\n- ``/remove-role <user> <role>``\n  Забрать роль у пользователя\n- ``/love``\n  Показать, кого любит пользователь (Возможно, ввести пользователя)\n- ``/love_p``\n  Показать процент \"любви\" (Возможно, ввести до 2 пользователей)\n- ``/bot``\n  Информация о боте\n- ``/кто <question>``\n  Узнаем, кто... Возможно дополить, но до конца слов не надо.")
                .WithColor(Discord.Color.Green)
                .WithFooter("by Kirill")
                .WithCurrentTimestamp();

            Console.WriteLine($"A user has typed /help - {Context.User.Username} ({Context.User.Id})");

            // Ephemeral means only the invoking user sees the help. Nothing is posted to the
            // channel for others.
            await RespondAsync(embed: embedBuilder.Build(), ephemeral: true);
        }
        #endregion

        //========================================================================================



        // ДОПОЛНИТЕЛЬНЫЕ ФУНКЦИИ
        #region Additional functions
        [SlashCommand("count-1", "Сложение")]
        public async Task __Count_1(int a, int b)
        {
            // Addition is done in int. Unless the project enables overflow checking, 2147483647 +
            // 1 wraps to -2147483648 and that wrapped value is printed.
            int summ = a + b;
            // The description repeats both operands before the result. For a = 2 and b = 3 it
            // reads "a + b = 2 + 3 = 5".
            var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("Summ")
                .WithDescription($"a + b = {a} + {b} = {summ}")
                .WithColor(Discord.Color.Magenta)
                .WithFooter("by Kirill")
                .WithCurrentTimestamp();

            // The reply is public, unlike the help command, so the whole channel sees the
            // calculation.
            await RespondAsync(embed: embedBuilder.Build());
        }
        [SlashCommand("count-2", "Вычитание")]
        public async Task __Count_2(int a, int b)
        {
            // The difference is computed inline in the interpolation, in int, with the same
            // wrap-around behaviour as the sum.
            var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("Subtraction")
                .WithDescription($"a - b = {a} - {b} = {a - b}")
                .WithColor(Discord.Color.Magenta)
                .WithFooter("by Kirill")
                .WithCurrentTimestamp();

            await RespondAsync(embed: embedBuilder.Build());
        }
        [SlashCommand("count-3", "Умножение")]
        public async Task __Count_3(int a, int b)
        {
            // The product is computed in int. Large operands such as 50000 * 50000 exceed int
            // range and wrap unless overflow checking is enabled.
            var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("Multiplication")
                .WithDescription($"a * b = {a} * {b} = {a * b}")
                .WithColor(Discord.Color.Magenta)
                .WithFooter("by Kirill")
                .WithCurrentTimestamp();

            await RespondAsync(embed: embedBuilder.Build());
        }
        [SlashCommand("count-4", "Деление")]
        public async Task __Count_4(int a, int b)
        {
            // Integer division by zero would throw DivideByZeroException. Rejecting b = 0 first
            // keeps the handler from failing without any reply.
            if (b == 0)
            {
                // Only the invoker sees this refusal, because it is ephemeral.
                await RespondAsync("На ноль делить нельзя!", ephemeral: true);
                // The early return is needed because an interaction can be answered once. Falling
                // through would attempt a second RespondAsync.
                return;
            }
            // Two results are shown. The first is integer division, which truncates toward zero;
            // the second casts both operands to double. For a = 7 and b = 2 the lines read 3 and
            // 3.5; for a = -7 and b = 2 they read -3 and -3.5.
            var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("Divide")
                .WithDescription($"a / b = {a} / {b} = {a / b}\nOr\na / b = {a} / {b} = {((double)a / (double)b)}")
                .WithColor(Discord.Color.Magenta)
                .WithFooter("by Kirill")
                .WithCurrentTimestamp();
            await RespondAsync(embed: embedBuilder.Build());

        }
        /// <summary>
        /// The precondition checks only the invoking member's ManageRoles permission. The bot's own
        /// permission is tested inside the method instead of by a RequireBotPermission attribute.
        /// </summary>
        [SlashCommand("add-role", "Добавить роль пользователю")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.ManageRoles)]
        public async Task AddRole(IGuildUser user, IRole role)
        {
            // Context.Guild.CurrentUser is the bot's member in this guild. If the bot lacks
            // ManageRoles, the else branch answers ephemerally and no role change is attempted.
            if (Context.Guild.CurrentUser.GuildPermissions.ManageRoles)
            {
                var embedBuilder = new Discord.EmbedBuilder()
                .WithTitle("AddRole")
                .WithColor(Discord.Color.Gold)
                .WithCurrentTimestamp();

                // Mentions are used so that Discord renders clickable user and role references in
                // the embed.
                embedBuilder.Description = $"Пользователю {user.Mention} была добавлена роль {role.Mention}";
                // The author line shows who ran the command, not the member whose roles change.
                embedBuilder.Author = new EmbedAuthorBuilder()
                    .WithName($"{Context.User.Username}")
                    .WithIconUrl(Context.User.GetAvatarUrl());
                // The role is added before the reply is sent. If AddRoleAsync throws, the
                // exception leaves the method and the success embed is never posted.
                await user.AddRoleAsync(role);
                await RespondAsync(embed: embedBuilder.Build());
            }
            else
            {
                // The refusal is ephemeral so the missing bot permission is reported only to the
                // invoker.
                await RespondAsync($"Для начала дай мне право на управление ролями, прежде чем использовать эту команду!", ephemeral: true);
            }
        }

        /// <summary>
        /// Mirrors AddRole with the same two permission checks: the invoker's via the attribute and
        /// the bot's inside the method.
        /// </summary>
        [SlashCommand("del-role", "Удалить роль у участника")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.ManageRoles)]
        public async Task DeleteRole(IGuildUser user, IRole role)
        {
            if (Context.Guild.CurrentUser.GuildPermissions.ManageRoles)
            {
                var embedBuilder = new EmbedBuilder()
                    .WithTitle("DeleteRole")
                    .WithColor(Color.Gold)
                    .WithCurrentTimestamp();

                embedBuilder.Description = $"У пользователя {user.Mention} была удалена роль {role.Mention}";
                embedBuilder.Author = new EmbedAuthorBuilder()
                    .WithName($"{Context.User.Username}")
                    .WithIconUrl(Context.User.GetAvatarUrl());

                // Removal happens before the confirmation, so a failing RemoveRoleAsync prevents
                // the success message.
                await user.RemoveRoleAsync(role);
                await RespondAsync(embed: embedBuilder.Build());
            }
            else
            {
                await RespondAsync($"Для начала дай мне право на управление ролями, прежде чем использовать эту команду!", ephemeral: true);
            }
        }

        /// <summary>
        /// The target member is optional. Without one the command describes the invoker.
        /// </summary>
        [SlashCommand("love", "Покажет того, кого любит пользователь")]
        public async Task Love_Command(IGuildUser guildUser = null)
        {
            // If no member was given, or it is not a SocketGuildUser, the null-coalescing falls
            // back to the invoker cast to SocketGuildUser.
            var user = (guildUser as SocketGuildUser) ?? (Context.User as SocketGuildUser);

            // Reflection gathers all public static fields of Discord.Color, keeps those whose type
            // is Color, and reads each value. The result is the palette that later indexing draws
            // from.
            colors = typeof(Discord.Color).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Discord.Color)).Select(f => (Discord.Color)f.GetValue(null)).ToArray();

            // When no member is passed this logs the invoker, because user has already fallen back
            // to Context.User.
            Console.WriteLine($"A user has typed /love {user} - {Context.User.Username} ({Context.User.Id})");

            // The reply has three outcomes, chosen by exact, case-sensitive comparison of the
            // username with two hard-coded names. Any other username takes the random branch.
            if (user.Username == "sample_user_one")
            {
                var embedbuilder = new Discord.EmbedBuilder()
                        .WithTitle("Love")
                        .WithDescription($"{user.Mention} любит девушек!\nВсе знают, что он только об этом и думает.")
                        .WithFooter("by Kirill")
                        .WithCurrentTimestamp();
                embedbuilder.Author = new Discord.EmbedAuthorBuilder
                {
                    Name = user.Username,
                    IconUrl = user.GetAvatarUrl(),
                    Url = "https://zerobin.net/?PLACEHOLDER"
                };

                if (user.Nickname == null)
                {
                    embedbuilder.Author = new EmbedAuthorBuilder
                    {
                        Name = user.Username,
                        IconUrl = user.GetAvatarUrl(),
                        Url = $"https://discordapp.com/users/{user.Id}"
                    };
                }
                else
                {
                    embedbuilder.Author = new EmbedAuthorBuilder
                    {
                        Name = user.Username,
                        IconUrl = user.GetAvatarUrl(),
                        Url = $"https://discordapp.com/users/{user.Id}"
                    };
                }

                // This branch always uses Magenta and never reads the reflected palette.
                embedbuilder.Color = Discord.Color.Magenta;

                await RespondAsync(embed: embedbuilder.Build());


            }
            else if (user.Username == "SampleUser2")
            {
                var embedBuilder = new Discord.EmbedBuilder { };
                embedBuilder.Author = new Discord.EmbedAuthorBuilder
                {
                    Name = user.Username,
                    IconUrl = user.GetAvatarUrl(),
                    Url = "https://zerobin.net/?PLACEHOLDER"
                };

                if (user.Nickname == null)
                {
                    embedBuilder.Author = new EmbedAuthorBuilder
                    {
                        Name = user.Username,
                        IconUrl = user.GetAvatarUrl(),
                        Url = $"https://discordapp.com/users/{user.Id}"
                    };
                    // Without a nickname, only the username appears in the title.
                    embedBuilder.Title = $"{user.Username} любит МиранаNova";
                }
                else
                {
                    embedBuilder.Author = new EmbedAuthorBuilder
                    {
                        Name = user.Nickname,
                        IconUrl = user.GetAvatarUrl(),
                        Url = $"https://discordapp.com/users/{user.Id}"
                    };
                    // With a nickname, the title shows the nickname followed by the username in
                    // parentheses.
                    embedBuilder.Title = $"{user.Nickname} ({user.Username}) любит МиранаNova";
                }
                // Index 12 of the reflected array is used here. Which colour that is depends on
                // the field order reflection returns for Discord.Color.
                embedBuilder.Color = colors[12];
                // When the member has no nickname, interpolating the null Nickname inserts an
                // empty string, so the text begins with a blank before the parenthesised username.
                embedBuilder.Description = $"В общем, {user.Nickname} ({user.Username}) любит того, кого ему завещала Мать и Отец. Миранцы очень любят своего создателя, а точнее {user.Mention}, который просто <3";
                // The footer is set as a builder object, so this branch has footer text while the
                // embed carries no timestamp.
                embedBuilder.Footer = new Discord.EmbedFooterBuilder
                {
                    Text = $"Увидили {user.Username}, помяните его 1 слово"
                };

                await RespondAsync(embed: embedBuilder.Build());
            }
            else
            {
                // The fallback branch picks one random phrase and one random colour for any other
                // member.
                var embedBuilder = new Discord.EmbedBuilder { };
                embedBuilder.Author = new Discord.EmbedAuthorBuilder
                {
                    Name = user.Username,
                    IconUrl = user.GetAvatarUrl(),
                    Url = "https://zerobin.net/?PLACEHOLDER"
                };
                // A new Random is created on each call. Every invocation gets its own generator
                // and no state carries over between commands.
                Random random = new Random();
                // The array is rebuilt on each call because several entries interpolate the
                // target's mention or username. The member's name therefore appears inside the
                // chosen phrase itself.
                string[] random_loves = new string[] {
                    "Морковку", "Хлеб", "Булочку с сахаром", "Кошку",
                    "Собаку", "Минет", "Стену", "Потолок", "Мороженое",
                    "Фрукты", "Овощи", "Грибы", "Шоколад", "Конфеты",
                    "Орехи", "Помощь", "На Нор Дкуахонов(Останки ГГК)",
                    "На Огнива официанткой", $"На {user.Mention} его кассиром",
                    $"{user.Username} любит себя", "Забиться в угол и ненавидеть всех "+
                    "<т.е буквально любит пассивное ненавидение всего и вся>",
                    "Быть драконом Клифом с Reborn", "протектором Ктии 2,3","Sample_Handle",
                    "СВО", "ВПОДСУДНОСТИ", $"Любит когда {user.Mention} пишет этот бот",
                    "Диктовать свои правила", "Диктовать свои ноты", "Голосовуху с Foxel", "Ностальгию",
                    "Быть культистом", "Быть крутым сасным человеком", "Ковыряться в носу", $"Принять {user.Mention} обратно"
                };
                // Random.Next excludes its upper bound, so select_lv runs from 0 to Length - 1 and
                // always indexes inside random_loves.
                int select_lv = random.Next(0, random_loves.Length);


                // The nickname check decides both the author name and the title format. The same
                // random phrase is used either way.
                if (user.Nickname == null)
                {
                    embedBuilder.Author = new EmbedAuthorBuilder
                    {
                        Name = user.Username,
                        IconUrl = user.GetAvatarUrl(),
                        Url = $"https://discordapp.com/users/{user.Id}"
                    };
                    embedBuilder.Title = $"{user.Username} любит {random_loves[select_lv]}!";
                }
                else
                {
                    embedBuilder.Author = new EmbedAuthorBuilder
                    {
                        Name = user.Nickname,
                        IconUrl = user.GetAvatarUrl(),
                        Url = $"https://discordapp.com/users/{user.Id}"
                    };
                    // With a nickname the title reads Nickname(Username) with no space before the
                    // parenthesis, unlike the fixed-name branch above.
                    embedBuilder.Title = $"{user.Nickname}({user.Username}) любит {random_loves[select_lv]}!";
                }

                // A second generator is created only to pick the colour. Its index is also bounded
                // by the array length, so any palette size works.
                Random random1 = new Random();
                int random_color = random1.Next(0, colors.Length);

                // The palette must be non-empty here. It was filled at the top of this method from
                // Discord.Color's static fields.
                embedBuilder.Color = colors[random_color];

                await RespondAsync(embed: embedBuilder.Build());
            }
        }

        /// <summary>
        /// Both members are optional in the command signature, but the first is required in
        /// practice: omitting it produces only an error embed.
        /// </summary>
        [SlashCommand("love_p", "Покажет процент \"любви\"")]
        public async Task Love_Per(IGuildUser guildUser1 = null, IGuildUser guildUser2 = null)
        {
            // A member that is not a SocketGuildUser becomes null through the as cast and is
            // treated the same as no member at all.
            var user = guildUser1 as SocketGuildUser;
            if (user == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка!",
                    Description = "Укажите пользователя!",
                    Color = Color.Red,
                    Footer = new Discord.EmbedFooterBuilder
                    {
                        Text = "by Kirill"
                    }
                };

                // The error is ephemeral, so a call without a target leaves nothing in the
                // channel.
                await RespondAsync(embed: embedBuilder.Build(), ephemeral: true);
            }
            else
            {
                Random random1 = new Random();
                // Next(0, 100) yields 0 through 99. The percentage shown therefore never reaches
                // 100.
                int randomPercent = random1.Next(0, 100);
                var embedbuilder = new Discord.EmbedBuilder { };
                embedbuilder.Author = new Discord.EmbedAuthorBuilder
                {
                    Name = user.Username,
                    IconUrl = user.GetAvatarUrl(),
                    Url = $"https://discordapp.com/users/{user.Id}"
                };
                // With one member the text states a bare percentage; with two, it pairs the first
                // member with the second.
                if (guildUser2 == null)
                {
                    embedbuilder.Description = $"{user.Mention} любит {randomPercent}%";
                }
                else
                {
                    // The second member is cast the same way as the first. Its Mention is read
                    // directly on the next line.
                    var user1 = guildUser2 as SocketGuildUser;
                    embedbuilder.Description = $"{user.Mention} любит {user1.Mention} на {randomPercent}%";
                }
                // The footer is attached after the description, which is fine because the builder
                // is only turned into an embed at RespondAsync.
                embedbuilder.Footer = new Discord.EmbedFooterBuilder
                {
                    Text = "by Kirill"
                };
                // The palette is rebuilt from reflection right before use, the same way
                // Love_Command does it.
                colors = typeof(Discord.Color).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Discord.Color)).Select(f => (Discord.Color)f.GetValue(null)).ToArray();
                // The same random1 instance that produced the percentage also picks the colour
                // index, from 0 to colors.Length - 1.
                embedbuilder.Color = colors[random1.Next(0, colors.Length)];

                await RespondAsync(embed: embedbuilder.Build());
            }
        }

        [SlashCommand("кто", "???")]
        public async Task Who___([Remainder] string question = null)
        {
            // A missing question gets an ephemeral error, and the random branch is skipped
            // entirely.
            if (question == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка!",
                    Description = "Напишите вопрос после команды!",
                    Color = Color.Red,
                    Footer = new Discord.EmbedFooterBuilder
                    {
                        Text = "by Kirill"
                    }
                };

                await RespondAsync(embed: embedBuilder.Build(), ephemeral: true);
            }
            else
            {
                // The title names the invoker, and the description filled below carries the echoed
                // question and the answer.
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = $"{Context.User.Username}, а ответ",
                    Color = Discord.Color.LighterGrey
                };
                Random random = new Random();
                // __Random falls in 0 to 99. The switch splits that range into five bands of 20,
                // so each answer has an equal one-in-five chance.
                int __Random = random.Next(0, 100);

                // A period is appended before the question is wrapped in double backticks. "кто
                // здесь" is shown as that text plus ".".
                question += ".";

                switch (__Random)
                {
                    // Each when guard matches a half-open band. A roll of 47 fails the first two
                    // guards and matches the 40-to-59 case.
                    case var __random when __random >= 0 && __random < 20:
                        embedBuilder.Description = "``" + question + "`` Никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто, никто.";
                        break;
                    case var __random when __random >= 20 && __random < 40:
                        embedBuilder.Description = "``" + question + "`` Все.";
                        break;
                    case var __random when __random >= 40 && __random < 60:
                        embedBuilder.Description = "``" + question + "`` НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО НИКТО.";
                        break;
                    case var __random when __random >= 60 && __random < 80:
                        embedBuilder.Description = "``" + question + "`` Каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый, каждый.";
                        break;
                    // Rolls 80 through 99 land in default. The preceding guards cover 0 through 79
                    // exactly, with no overlap or gap.
                    default:
                        embedBuilder.Description = "``" + question + "`` ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ ВСЕ.";
                        break;
                }

                // The log line records only who asked, not the question text.
                Console.WriteLine($"A user typed /кто - {Context.User.Username} ({Context.User.Id})");

                await RespondAsync(embed: embedBuilder.Build());
            }
        }

        /// <summary>
        /// With no text, the reply is a visible prompt embed instead of an ephemeral error, unlike
        /// most commands here.
        /// </summary>
        [SlashCommand("say", "Повторит что-нибудь")]
        public async Task Say_new([Remainder] string to_say = null)
        {
            var embedbuilder = new Discord.EmbedBuilder();

            // Both branches fill the same builder, so the single RespondAsync at the end answers
            // in either case.
            if (to_say == null)
            {
                embedbuilder.Title = "А сообщение?";
                embedbuilder.Author = new EmbedAuthorBuilder().WithName($"{Context.User.Username}").WithIconUrl(Context.User.GetAvatarUrl());
                embedbuilder.Color = Discord.Color.Teal;
                // Only the empty-input branch sets a footer. The echo branch carries no footer.
                embedbuilder.Footer = new Discord.EmbedFooterBuilder
                {
                    Text = "by Kirill HP"
                };
            }
            else
            {
                embedbuilder.Title = "Done";
                embedbuilder.Author = new EmbedAuthorBuilder().WithName($"{Context.User.Username}").WithIconUrl(Context.User.GetAvatarUrl());
                embedbuilder.Color = Discord.Color.LightOrange;
                // The invoker's mention, an arrow and a blank line precede the echoed text. The
                // message always shows who asked for it.
                embedbuilder.Description = $"{Context.User.Mention} ->\n\n{to_say}";
            }

            await RespondAsync(embed: embedbuilder.Build());
        }

        [Discord.Interactions.SlashCommand("8ball", "Мэджик шарик")]
        public async Task _8Ball([Remainder] string question = null)
        {
            // Title, author and colour are set before the null check, so even the no-question
            // reply carries them.
            var embedBuilder = new Discord.EmbedBuilder();
            embedBuilder.Title = "8Ball";
            embedBuilder.Author = new EmbedAuthorBuilder().WithName($"{Context.User.Username}").WithIconUrl(Context.User.GetAvatarUrl());
            embedBuilder.Color = Discord.Color.Gold;

            Random __r = new Random();
            // The roll is drawn from 0 to 51 even when no question was given. In that case it is
            // simply not used.
            int randomizer = __r.Next(0, 52);

            // Without a question the reply is a fixed line and the switch is skipped.
            if (question == null)
            {
                embedBuilder.Description = "Звучит как questik";
                await RespondAsync(embed: embedBuilder.Build());
            }
            else
            {
                // Cases 0 to 40 each map to one fixed answer. Rolls 41 to 51 share a single
                // answer, so that outcome has 11 chances in 52, about 21 percent, while each other
                // answer has 1 in 52.
                switch (randomizer)
                {
                    case 0:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_А собственно, какие могут быть вопросы._***";
                        break;
                    case 1:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Открой меню для вопросов, то бишь беседу. Найдёшь ответ._***";
                        break;
                    case 2:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_У нас мяска набор отдельный_***";
                        break;
                    case 3:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Иногда да, а может нет._***";
                        break;
                    case 4:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_АААаААА ТВОЯ СЕМЬЯ!!!_***";
                        break;
                    case 5:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_БИГ ПОЗОРРРРРР УРОДДДД_***";
                        break;
                    case 6:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_ПОШЁЛ НАХУЙ_***";
                        break;
                    case 7:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_God помоги нам всем_***";
                        break;
                    case 8:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Спроси свой пердак_***";
                        break;
                    case 9:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Открой свой мозг и вылей его на пол_***";
                        break;
                    case 10:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Что-то скучно на сегодня вопросов_***";
                        break;
                    case 11:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Предыдущий пикми был лучше_***";
                        break;
                    case 12:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Спидран по лоли стартует в 9 вечера_***";
                        break;
                    case 13:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_А грейпфрут ты любишь_***";
                        break;
                    case 14:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Вопросы вопросами и остаются_***";
                        break;
                    case 15:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_А вопросы внутри и есть_***";
                        break;
                    case 16:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Во всех тех вопросах, что ты задашь, я помогу тебе!_***";
                        break;
                    case 17:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Люблю вопросы, пиши ещё!_***";
                        break;
                    case 18:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_hoh hoh hoh hoh hoh hoh hoh. TEAM DEATH MATCH STONEEEEEEE :)_***";
                        break;
                    case 19:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Спроси у мамы и решай сам_***";
                        break;
                    case 20:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Винчи спроси_***";
                        break;
                    case 21:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Какой вопрос такое явление_***";
                        break;
                    case 22:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Давай буду честен - НЕТ_***";
                        break;
                    case 23:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_YY пРоСтИ НЕТ пЖ_***";
                        break;
                    case 24:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Иногда звёзды говорят - Нет_***";
                        break;
                    case 25:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_NEW_***";
                        break;
                    case 26:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Вообще много, но нет._***";
                        break;
                    case 27:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Немного, но да._***";
                        break;
                    case 28:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Z-Builder понравится_***";
                        break;
                    case 29:
                        // This answer interpolates the invoker's username in addition to the
                        // question.
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_{Context.User.Username}, наверное неповезло тебе._***";
                        break;
                    case 30:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Может там конфетка намёк?_***";
                        break;
                    case 31:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_АААААААААААААААААААААААААААААААААААААААААААААААААААААААААА_***";
                        break;
                    case 32:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_-_***";
                        break;
                    case 33:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Return back to your breathing._***";
                        break;
                    case 34:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Момент дня 21.02 в 12 по мск_***";
                        break;
                    case 35:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Это история удивительных совпадений..._***";
                        break;
                    case 36:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Спроси у Tobby, Lynx_***";
                        break;
                    case 37:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Насчёт той темы уже поговорили, как насчёт этой?_***";
                        break;
                    case 38:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Спроси у синей линой_***";
                        break;
                    case 39:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Должно быть, все в порядке_***";
                        break;
                    case 40:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_ЩАС 12 БУДЕТ БОРТОВО_***";
                        break;
                    // The pattern case catches the remaining band 41 to 51. It replaces the title
                    // as well, which the numbered cases leave as "8Ball".
                    case var @n when @n >= 41 && @n < 52:
                        embedBuilder.Title = $"Можешь, но лучше не надо, Т.К ВСЕ УМРУТ";
                        embedBuilder.Description = $"{Context.User.Username} -> ``{question}``\n\n**!ВСЕ - ВСЕ УМРУТ!**\n**||У меня нет другого позитивного варианта, я не мог ещё добавить 20 вариантов... ||**\n||Всё - в порядке.||";
                        break;
                    default:
                        embedBuilder.Description = $"Ваш вопрос: **{question}**\n\n***_Спидран по лоли стартует в 9 вечера_***";
                        break;
                };

                // A single RespondAsync after the switch sends whichever description and title the
                // matching case set.
                await RespondAsync(embed: embedBuilder.Build());
            }
        }

        /// <summary>
        /// The password argument is optional. A missing value falls through to the wrong-password
        /// text, since null equals neither accepted string.
        /// </summary>
        [Discord.Interactions.SlashCommand("secret", "А вот секрет")]
        public async Task SecretComm([Remainder] string password = null)
        {
            var embedBuilder = new Discord.EmbedBuilder
            {
                Title = "Секрет!"
            };
            // The comparison is exact and case-sensitive against two fixed strings. The first of
            // them is what GetPassword prints.
            if (password == "1722" || password == "SASSEL")
            {
                embedBuilder.Description = $"Вау, да ты сасный человек всё-таки!\nВот за это я отблагодарю тебя:\n||**make_your_day_better_and_live_life**||\nА таким ты не был...";
            }
            else
            {
                embedBuilder.Description = "Неверный пароль!\n||Его можно узнать, воспользовавшись командой `/get-password` ||";
            }

            // Footer and colour are set after the branch, so both outcomes share them.
            embedBuilder.Footer = new Discord.EmbedFooterBuilder
            {
                Text = "by Kirill"
            };
            embedBuilder.Color = Discord.Color.Purple;

            // The reply is public, so the revealed text, hidden under a spoiler, is visible to the
            // channel whichever password is tried.
            await RespondAsync(embed: embedBuilder.Build());
        }

        /// <summary>
        /// The response is not ephemeral. The value it prints is posted to everyone in the channel,
        /// mentioned to the invoker.
        /// </summary>
        [SlashCommand("get-password", "Сасный код")]
        public async Task GetPassword()
        {
            var embedBuilder = new Discord.EmbedBuilder
            {
                Title = "Получить пароль",
                Description = $"{Context.User.Mention} ->\n**1722**",
                Footer = new Discord.EmbedFooterBuilder
                {
                    Text = "by Kirill"
                },
                Color = Discord.Color.DarkerGrey
            };
            await RespondAsync(embed: embedBuilder.Build());
        }

        /// <summary>
        /// Without a member argument the reply describes the invoker from Context.User; otherwise
        /// it describes the given member.
        /// </summary>
        [SlashCommand("user-info", "Информация о себе или о другом пользователе")]
        public async Task UserInfo(IGuildUser user = null)
        {
            if (user == null)
            {
                // GlobalName can be null when the account has no display name, and interpolation
                // then leaves that field empty. CreatedAt is a DateTimeOffset printed with the
                // host's current culture format.
                await RespondAsync($"**Ваше имя пользователя** -> {Context.User.Username}\n**Ваш никнейм в профиле Discord** -> {Context.User.GlobalName}\n**Ваше имя в профиле Discord** -> {Context.User.Username}\n**Ваш id** -> {Context.User.Id}\n**Ваш созданный аккаунт зарегистрирован** -> {Context.User.CreatedAt}");
            }
            else
            {
                // Username is printed twice under two labels, and the values come from the
                // IGuildUser argument instead of from Context.
                await RespondAsync($"**Имя пользователя** -> {user.Username}\n**Никнейм в профиле Discord** -> {user.GlobalName}\n**Имя в профиле Discord** -> {user.Username}\n**Id** -> {user.Id}\n**Аккаунт зарегистрирован** -> {user.CreatedAt}");
            }
        }

        [SlashCommand("date-time", "Текущее время")]
        public async Task TimeNow()
        {
            // DateTime.Now reads the clock and time zone of the machine running the bot, formatted
            // with its current culture. The value does not come from the invoking user.
            await RespondAsync($"**Текущее время составляет: {DateTime.Now}**");
        }

        [SlashCommand("random-number", "Рандомное число от 0 до 1000")]
        public async Task RandomNum()
        {
            Random random = new Random();
            // The upper bound 1000 is exclusive, so the number is from 0 to 999.
            int __rn = random.Next(0, 1000);

            await RespondAsync($"**Ваше число: {__rn}**");
        }
        #endregion

        //========================================================================================



        // ФУНКЦИИ, ОТНОСЯЩИЕСЯ К МОДЕРАЦИИ СЕРВЕРОМ
        #region Moderation Functions
        [Discord.Interactions.SlashCommand("ban", "Забанить участника")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.BanMembers), Discord.Interactions.RequireBotPermission(GuildPermission.BanMembers)]
        public async Task Ban(IGuildUser user = null, [Remainder] string reason = null)
        {
            // The target member is declared optional, so an absent one is answered with an
            // ephemeral error instead of a failed ban call.
            if (user == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка",
                    Description = "Укажите пользователя, которого надо забанить!",
                    Color = Color.Red,
                    Author = new EmbedAuthorBuilder
                    {
                        Name = Context.User.Username,
                        IconUrl = Context.User.GetAvatarUrl(),
                    }
                };

                await RespondAsync(embed: embedBuilder.Build(), ephemeral: true);
                // Returning here avoids a second response and a ban call on a null member.
                return;
            }

            // The default description says no reason was given. It is replaced below when a reason
            // exists.
            var embedB_an = new Discord.EmbedBuilder
            {
                Title = "БАНХАММЕР",
                Description = $"{Context.User.Mention} -> забанил пользователя {user.Mention} без причины!",
                Color = Color.DarkMagenta,
                Author = new EmbedAuthorBuilder
                {
                    Name = Context.User.Username,
                    IconUrl = Context.User.GetAvatarUrl(),
                }
            };

            if (reason != null)
            {
                // The reason is shown in backticks in the embed and is also passed to AddBanAsync.
                embedB_an.Description = $"{Context.User.Mention} -> забанил пользователя {user.Mention}\nПричина -> ``{reason}``";

                // The ban is issued before the reply. If AddBanAsync throws, for example because
                // the bot ranks below the target, no confirmation is posted.
                await Context.Guild.AddBanAsync(user, reason: reason);
                await RespondAsync(embed: embedB_an.Build());
            }
            else
            {
                // Without a reason the overload without one is used, and the embed keeps its
                // no-reason wording.
                await Context.Guild.AddBanAsync(user);
                await RespondAsync(embed: embedB_an.Build());
            }
        }

        /// <summary>
        /// The precondition attributes require KickMembers for both the invoker and the bot before
        /// the body runs.
        /// </summary>
        [Discord.Interactions.SlashCommand("kick", "Кикнуть участника")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.KickMembers), Discord.Interactions.RequireBotPermission(GuildPermission.KickMembers)]
        public async Task KickMember(IGuildUser user = null, [Remainder] string reason = null)
        {
            if (user == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка",
                    Description = "Укажите пользователя, которого надо кикнуть!",
                    Color = Color.Red,
                    Author = new EmbedAuthorBuilder
                    {
                        Name = Context.User.Username,
                        IconUrl = Context.User.GetAvatarUrl(),
                    }
                };

                await RespondAsync(embed: embedBuilder.Build(), ephemeral: true);
                // The early return keeps the method from kicking a null member or answering twice.
                return;
            }
            //==============================================================================================================
            //==============================================================================================================
            if (reason == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = $"{user.Username} был кикнут!",
                    Description = $"{Context.User.Mention} -> кикнул {user.Mention}!",
                    Color = Color.Red,
                    Author = new EmbedAuthorBuilder
                    {
                        Name = Context.User.Username,
                        IconUrl = Context.User.GetAvatarUrl(),
                    }
                };
                // The kick happens before the response, so a failure leaves the command without a
                // confirmation.
                await user.KickAsync();
                await RespondAsync(embed: embedBuilder.Build());
            }
            else
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = $"{user.Username} был кикнут!",
                    Description = $"{Context.User.Mention} -> кикнул {user.Mention}!\n\nПричина -> ``{reason}``",
                    Color = Color.Red,
                    Author = new EmbedAuthorBuilder
                    {
                        Name = Context.User.Username,
                        IconUrl = Context.User.GetAvatarUrl(),
                    }
                };
                // Passing the reason to KickAsync records it with the kick action in addition to
                // showing it in the embed.
                await user.KickAsync(reason: reason);
                await RespondAsync(embed: embedBuilder.Build());
            }
        }

        /// <summary>
        /// No permission precondition is declared, so any member who can run the command may send a
        /// DM through the bot.
        /// </summary>
        [Discord.Interactions.SlashCommand("dm-with", "Начать диалог с пользователем в личке")]
        public async Task DMWith(IGuildUser user = null, [Remainder] string msg = null)
        {
            if (user == null)
            {
                await RespondAsync("Укажите пользователя!", ephemeral: true);
                return;
            }

            // There is no return here. The combined check below is what keeps the method from
            // sending the DM and answering a second time.
            if (msg == null)
            {
                await RespondAsync("Укажите текст, который хотите отправить!", ephemeral: true);
            }

            // This runs only when both arguments are present. With a missing message the earlier
            // reply is the sole response.
            if ((msg != null) && (user != null))
            {
                // Both usernames and the full message text are written to the host console.
                Console.WriteLine($"User {Context.User.Username} -> {user.Username}\n  You say -> {msg}");
                
                // The embed names the sender as its author, so the recipient sees who used the
                // command.
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Сообщение для вас!",
                    Description = $"**{msg}**",
                    Color = Color.Blue,
                    Author = new EmbedAuthorBuilder
                    {
                        Name = Context.User.Username,
                        IconUrl = Context.User.GetAvatarUrl(),
                    },
                    Footer = new EmbedFooterBuilder
                    {
                        Text = $"Не отвечайте, вам пишет Бот! - Директор Киберджунглей Кирилл"
                    }
                };

                // The DM is sent before the ephemeral confirmation. If SendMessageAsync throws,
                // for instance when the recipient does not accept DMs, the exception leaves the
                // method and the confirmation is never sent.
                await user.SendMessageAsync(embed: embedBuilder.Build());
                await RespondAsync("Сообщение отправлено!", ephemeral: true);
            }
        }

        /// <summary>
        /// Only the invoker's Administrator permission is checked. No bot-permission precondition
        /// is declared for this command.
        /// </summary>
        [Discord.Interactions.SlashCommand("unban", "Разбанить пользователя")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.Administrator)]
        public async Task Unban(ulong userId)
        {
            // The id is resolved to a user through the client first, because RemoveBanAsync here
            // is given a user object.
            var user = await Context.Client.GetUserAsync(userId);
            // A null result means no user came back for that id. The reply is then public, and no
            // unban is attempted.
            if (user == null)
            {
                await RespondAsync("Пользователь с таким ID не найден!");
                return;
            }

            // The ban is lifted before the success message, so a failing RemoveBanAsync prevents
            // the confirmation.
            await Context.Guild.RemoveBanAsync(user);
            await RespondAsync($"Пользователь {user.Mention} успешно разбанен!");
        }
        #endregion

        //========================================================================================

        [Discord.Interactions.SlashCommand("bot", "Информация о боте")]
        public async Task BotInfo()
        {
            // Context.Client.Status is the client's own presence status, printed as its enum name
            // in bold.
            var embedBuilder = new Discord.EmbedBuilder
            {
                Title = "Информация о боте",
                Description = $"**{Context.Client.Status}**",
                Color = Color.Gold,
                Footer = new EmbedFooterBuilder
                {
                    Text = "by Kirill",
                },
                Author = new EmbedAuthorBuilder
                {
                    Name = $"{Context.Client.CurrentUser.Username}",
                    IconUrl = Context.Client.CurrentUser.GetAvatarUrl()
                }
            };

            await RespondAsync(embed: embedBuilder.Build());
        }

        /// <summary>
        /// Both the invoker and the bot must hold ModerateMembers. The hours parameter defaults to
        /// 1 when omitted.
        /// </summary>
        [Discord.Interactions.SlashCommand("mute-test", "Замьютить участника (1 час по умолчанию)")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.ModerateMembers), Discord.Interactions.RequireBotPermission(GuildPermission.ModerateMembers)]
        public async Task Lol(IGuildUser user = null, [Remainder] string reason = null, double hours = 1)
        {
            if (user == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка",
                    Description = "Укажите пользователя, которого надо замьютить!",
                    Color = Color.Red,
                    Author = new EmbedAuthorBuilder
                    {
                        Name = Context.User.Username,
                        IconUrl = Context.User.GetAvatarUrl(),
                    }
                };

                await RespondAsync(embed: embedBuilder.Build(), ephemeral: true);
                return;
            }
            //==============================================================================================================
            //==============================================================================================================
            await user.SetTimeOutAsync(TimeSpan.FromHours(hours), new RequestOptions { AuditLogReason = $"{reason} (установлено {Context.User.Username})" });

            // The reason is interpolated as given, so a missing one appears as nothing after
            // "for".
            Console.WriteLine($"{user.Username} has been muted by {Context.User.Username} for {reason}");

            // The embed is built after the timeout call. It is only sent once SetTimeOutAsync has
            // completed without throwing.
            var embedBuilder1 = new Discord.EmbedBuilder
            {
                Title = "ЗАМУЧЕН",
                Description = $"{Context.User.Mention} -> замьютил {user.Mention}!\n\n**Общая причина:** ***{reason}***",
                Color = Color.DarkRed,
                Author = new EmbedAuthorBuilder
                {
                    Name = Context.User.Username,
                    IconUrl = Context.User.GetAvatarUrl(),
                    Url = $"https://discordapp.com/users/{Context.User.Id}"
                }
            };
            await RespondAsync(embed: embedBuilder1.Build());
        }

        /// <summary>
        /// Both the invoker and the bot must hold Administrator, which is a stricter requirement
        /// than the ModerateMembers needed to apply a timeout.
        /// </summary>
        [SlashCommand("unmute-test", "Замьютить участника (1 час по умолчанию)")]
        [Discord.Interactions.RequireUserPermission(GuildPermission.Administrator), Discord.Interactions.RequireBotPermission(GuildPermission.Administrator)]
        public async Task UnMute(IGuildUser user = null)
        {
            if (user == null)
            {
                await RespondAsync("Укажите пользователя!", ephemeral: true);
                return;
            }
            // The timeout is removed with default request options, so no audit-log reason is
            // attached.
            await user.RemoveTimeOutAsync(new RequestOptions());

            var embedBuilder1 = new Discord.EmbedBuilder
            {
                Title = "РАЗМУЧЕН",
                Description = $"{Context.User.Mention} -> размьютил {user.Mention}!",
                Color = Color.Magenta,
                Author = new EmbedAuthorBuilder
                {
                    Name = Context.User.Username,
                    IconUrl = Context.User.GetAvatarUrl(),
                    Url = $"https://discordapp.com/users/{Context.User.Id}"
                }
            };
            await RespondAsync(embed: embedBuilder1.Build());
        }

        /// <summary>
        /// The command takes no arguments and performs no checks; it always replies with the same
        /// fixed embed.
        /// </summary>
        [SlashCommand("test", "DONT USE IT!!!!!!!!!!!!!!!!!!!")]
        public async Task Test()
        {
            var embedBuilder1 = new Discord.EmbedBuilder
            {
                Title = "asldkfhjalshdfkjsahfdjkghklhjdklsfhasldkjfhdlkjfhdslkjfds!",
                Description = "Доступ разрешён!",
                Color = Color.Red,
                Footer = new EmbedFooterBuilder
                {
                    Text = "Помогите まo(ರ_ರまo)"
                }
            };
            await RespondAsync(embed: embedBuilder1.Build());
        }

        /// <summary>
        /// Both the bot and the invoker need ManageNicknames. The user parameter is typed as
        /// SocketGuildUser, unlike the IGuildUser used elsewhere.
        /// </summary>
        [SlashCommand("nickname", "Поставить никнейм пользователю")]
        [Discord.Interactions.RequireBotPermission(GuildPermission.ManageNicknames), Discord.Interactions.RequireUserPermission(GuildPermission.ManageNicknames)]
        public async Task ManageNickname(SocketGuildUser user = null, [Remainder] string nickname = null)
        {
            if (user == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка!",
                    Description = "Укажите пользователя, которому хотите поставить никнейм!",
                    Color = Color.Red,
                    Footer = new EmbedFooterBuilder
                    {
                        Text = "by Kirill / \"GARRETRA\" Mirvale Server"
                    }
                };
                // This error reply is public, unlike the ephemeral errors used by ban and kick.
                await RespondAsync(embed: embedBuilder.Build());
                return;
            }

            // A missing nickname gets its own public error, and the method returns before
            // ModifyAsync is reached.
            if (nickname == null)
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Ошибка!",
                    Description = "Укажите никнейм, который хотите пользователю поставить!",
                    Color = Color.Red,
                    Footer = new EmbedFooterBuilder
                    {
                        Text = "by Kirill / \"GARRETRA\" Mirvale Server"
                    }
                };
                await RespondAsync(embed: embedBuilder.Build());
                return;
            }
            else
            {
                var embedBuilder = new Discord.EmbedBuilder
                {
                    Title = "Установка никнейма",
                    Description = $"{Context.User.Mention} -> установил никнейм ``{nickname}`` пользователю {user.Mention}",
                    Color = Color.Teal,
                    Footer = new EmbedFooterBuilder
                    {
                        Text = "by Kirill"
                    }
                };
                // ModifyAsync applies the nickname through the delegate before the confirmation is
                // sent. If the call throws, no embed is posted.
                await user.ModifyAsync(x => x.Nickname = nickname);
                await RespondAsync(embed: embedBuilder.Build());
            }
        }

        /// <summary>
        /// RequireRole compares against the role name "Bot Testing", so renaming that role in the
        /// guild blocks the command for everyone.
        /// </summary>
        [Discord.Interactions.SlashCommand("interaction-buttons-test", "Test-Only")]
        [Discord.Interactions.RequireRole("Bot Testing")]
        public async Task IDK([Remainder] string password)
        {
            var embedBuilder = new Discord.EmbedBuilder
            {
                Title = "Секрет!"
            };
            // The same exact, case-sensitive comparison as SecretComm. Here the password parameter
            // has no default.
            if (password == "1722" || password == "SASSEL")
            {
                embedBuilder.Description = $"Вау, да ты сасный человек всё-таки!\nВот за это я отблагодарю тебя:\n||**make_your_day_better_and_live_life**||\nА таким ты не был...";
            }
            else
            {
                embedBuilder.Description = "Неверный пароль!\n||Его можно узнать, воспользовавшись командой `/get-password` ||";
            }

            embedBuilder.Footer = new Discord.EmbedFooterBuilder
            {
                Text = "by Kirill"
            };
            embedBuilder.Color = Discord.Color.Purple;

            // The button reuses the custom id "close-but-1", so a click is handled by the same
            // Close_But_1 method as the ping button.
            var btnBuilder = new Discord.ComponentBuilder().WithButton("Close Embed", "close-but-1", Discord.ButtonStyle.Danger);
            await RespondAsync(embed: embedBuilder.Build(), components: btnBuilder.Build());
        }

        // Interactions Buttons Components

        [Discord.Interactions.ComponentInteraction("close-but-1")]
        public async Task Close_But_1()
        {
            // Acknowledges the click first: until then the interaction has no original response.
            // For a component that is the message carrying the button, which is deleted; the
            // ephemeral confirmation that only the clicking user sees is then a follow-up.
            await DeferAsync();
            // A click on a button from either /ping or interaction-buttons-test arrives here, and
            // the message that carried that button is the one removed.
            await DeleteOriginalResponseAsync();
            await FollowupAsync($"Embed deleted!", ephemeral: true);
        }
    }
}
