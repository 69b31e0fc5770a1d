// A stand-in for Discord's gateway and REST API, not Discord: one guild read from guild.json, the
// gateway events and REST routes that the bot's code reaches, and a driver that acts as guild members
// (Msg, Slash, Click). Every call the bot makes is printed as one line and kept for NextCallAsync.
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace DiscordStandIn
{
    /// <summary>One REST call the bot made and the stand-in's answer; Message is the message it sends, in a callback its data.</summary>
    public record BotCall(string Method, string Path, JsonNode Body, List<string> Files, JsonNode Result, string Line)
    {
        public JsonNode Message => (Body as JsonObject)?["data"] ?? Body;
        public string Content => (string)Message?["content"];
        public string Title => (string)Message?["embeds"]?[0]?["title"];
        public string Description => (string)Message?["embeds"]?[0]?["description"];
        public bool Ephemeral => ((int?)Message?["flags"] & 64) == 64;
    }

    public class StandIn
    {
        const ulong AllPermissions = (1UL << 51) - 1;
        static readonly long DiscordEpoch = 1420070400000;
        static readonly JsonSerializerOptions Readable = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public string Token { get; }
        public string BaseUrl { get; private set; }
        public string GatewayHost => BaseUrl.Replace("http", "ws") + "/gateway";
        public string ApiUrl => BaseUrl + "/api/v10/";
        public string[] BotArgs => new[] { "--Token=" + Token, "--GatewayHost=" + GatewayHost, "--ApiUrl=" + ApiUrl };
        /// <summary>Fires when the web host is told to stop, as by Ctrl+C or SIGTERM.</summary>
        public CancellationToken Stopping { get; private set; }

        public ulong GuildId { get; }
        public ulong OwnerId { get; }
        public JsonObject Bot { get; }
        public List<JsonObject> Roles { get; } = new();
        public Dictionary<ulong, JsonObject> Users { get; } = new();
        public Dictionary<ulong, JsonObject> Members { get; } = new();
        public Dictionary<ulong, string> Bans { get; } = new();
        public List<JsonObject> Channels { get; } = new();
        public List<JsonObject> Messages { get; } = new();
        public JsonArray Commands { get; } = new();
        public Task CommandsRegistered => _commandsRegistered.Task;

        readonly JsonObject _guild;
        readonly List<JsonObject> _dmChannels = new();
        readonly Dictionary<string, Interaction> _interactions = new();
        readonly List<Connection> _connections = new();
        readonly List<BotCall> _calls = new();
        readonly SemaphoreSlim _newCall = new(0);
        readonly TaskCompletionSource _commandsRegistered = new(TaskCreationOptions.RunContinuationsAsynchronously);
        readonly List<(string Method, Regex Path, Func<Request, Task<JsonNode>> Handle)> _routes = new();
        int _cursor;
        long _increment;

        class Interaction { public ulong Id; public ulong ChannelId; public JsonObject Original; public bool Answered; }
        record Request(string[] Ids, JsonNode Body, List<(string Name, long Size)> Files, string Reason);
        class NotFound : Exception { public NotFound(string what) : base(what) { } }

        class Connection
        {
            public WebSocket Socket;
            public int Sequence;
            public readonly SemaphoreSlim Lock = new(1);

            public async Task SendAsync(JsonObject frame)
            {
                await Lock.WaitAsync();
                try
                {
                    if (frame["op"]!.GetValue<int>() == 0)
                        frame["s"] = ++Sequence;
                    await Socket.SendAsync(Encoding.UTF8.GetBytes(frame.ToJsonString()), WebSocketMessageType.Text, true, default);
                }
                catch (WebSocketException) { }
                finally { Lock.Release(); }
            }
        }

        public StandIn(string seedPath)
        {
            var seed = JsonNode.Parse(File.ReadAllText(seedPath))!.AsObject();
            Token = (string)seed["token"];
            _guild = seed["guild"]!.AsObject();
            GuildId = ulong.Parse((string)_guild["id"]);
            OwnerId = ulong.Parse((string)_guild["owner_id"]);
            // Only id, name, permissions and position come from the seed. Every role gets colour
            // 0, no hoist, not managed and mentionable, where Discord reports each role's own
            // settings.
            foreach (var role in seed["roles"]!.AsArray())
                Roles.Add(new JsonObject { ["id"] = role!["id"]!.DeepClone(), ["name"] = role["name"]!.DeepClone(), ["permissions"] = role["permissions"]!.DeepClone(), ["position"] = role["position"]!.DeepClone(), ["color"] = 0, ["hoist"] = false, ["managed"] = false, ["mentionable"] = true, ["flags"] = 0 });
            Bot = AddUser(seed["bot"]!, true);
            AddMember(seed["bot"]!);
            foreach (var member in seed["members"]!.AsArray())
                AddMember(member!);
            foreach (var ban in seed["bans"]!.AsArray())
                Bans[Id(AddUser(ban!, false))] = (string)ban!["reason"];
            foreach (var channel in seed["channels"]!.AsArray())
            {
                Channels.Add(GuildChannel(ulong.Parse((string)channel!["id"]), (string)channel["name"], (int)channel["type"], (int)channel["position"], null));
                Channels[^1]["permission_overwrites"] = channel["permission_overwrites"]?.DeepClone() ?? new JsonArray();
            }
            AddRoutes();
        }

        /// <summary>Starts the stand-in on url (port 0 takes a free port) with the seed guild.json beside it.</summary>
        public static async Task<StandIn> StartAsync(string url = "http://127.0.0.1:0")
        {
            var standIn = new StandIn(Path.Combine(AppContext.BaseDirectory, "guild.json"));
            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            app.UseWebSockets();
            app.Map("/gateway", standIn.GatewayAsync);
            app.Map("/api/v10/{**path}", standIn.RestAsync);
            await app.StartAsync();
            standIn.BaseUrl = app.Urls.First();
            standIn.Stopping = app.Lifetime.ApplicationStopping;
            return standIn;
        }

        // ---------------------------------------------------------------- state

        ulong NewId() => ((ulong)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - DiscordEpoch) << 22) | (ulong)(Interlocked.Increment(ref _increment) & 0xFFF);
        static ulong Id(JsonNode node) => ulong.Parse((string)node!["id"]);
        static string Now() => DateTimeOffset.UtcNow.ToString("o");

        JsonObject AddUser(JsonNode seed, bool bot)
        {
            var user = new JsonObject { ["id"] = (string)seed["id"], ["username"] = (string)seed["username"], ["global_name"] = (string)seed["global_name"], ["discriminator"] = "0", ["avatar"] = null, ["bot"] = bot, ["public_flags"] = 0 };
            Users[Id(user)] = user;
            return user;
        }

        void AddMember(JsonNode seed)
        {
            var user = Users.GetValueOrDefault(ulong.Parse((string)seed["id"])) ?? AddUser(seed, false);
            var roles = new JsonArray(seed["roles"]!.AsArray().Select(name => (JsonNode)(string)Roles.First(r => (string)r["name"] == (string)name)["id"]).ToArray());
            Members[Id(user)] = new JsonObject { ["user"] = user.DeepClone(), ["nick"] = (string)seed["nick"], ["roles"] = roles, ["joined_at"] = Now(), ["deaf"] = false, ["mute"] = false, ["pending"] = false, ["flags"] = 0, ["communication_disabled_until"] = (string)seed["communication_disabled_until"], ["avatar"] = null, ["premium_since"] = null };
        }

        JsonObject GuildChannel(ulong id, string name, int type, int position, string parentId) => new JsonObject
        {
            ["id"] = id.ToString(), ["type"] = type, ["guild_id"] = GuildId.ToString(), ["name"] = name, ["position"] = position, ["parent_id"] = parentId,
            ["permission_overwrites"] = new JsonArray(), ["nsfw"] = false, ["topic"] = null, ["rate_limit_per_user"] = 0, ["last_message_id"] = null, ["bitrate"] = 64000, ["user_limit"] = 0, ["flags"] = 0
        };

        public JsonObject DefaultChannel => Channels.Where(c => (int)c["type"] == 0).OrderBy(c => (int)c["position"]).First();

        /// <summary>A member by id, username, global name or nickname.</summary>
        public JsonObject FindMember(string who) =>
            Members.Values.FirstOrDefault(m => new[] { (string)m["user"]!["id"], (string)m["user"]!["username"], (string)m["user"]!["global_name"], (string)m["nick"] }.Contains(who, StringComparer.OrdinalIgnoreCase))
            ?? throw new ArgumentException($"no member '{who}'");

        JsonObject FindRole(string which) =>
            Roles.FirstOrDefault(r => string.Equals((string)r["id"], which) || string.Equals((string)r["name"], which, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException($"no role '{which}'");

        public ulong Permissions(ulong userId)
        {
            if (userId == OwnerId)
                return AllPermissions;
            var permissions = ulong.Parse((string)Roles.First(r => Id(r) == GuildId)["permissions"]);
            foreach (var roleId in Members[userId]["roles"]!.AsArray())
                permissions |= ulong.Parse((string)Roles.First(r => (string)r["id"] == (string)roleId)["permissions"]);
            return (permissions & 8) != 0 ? AllPermissions : permissions;
        }

        JsonObject MemberPayload(ulong userId, bool withUser = true, bool withPermissions = false)
        {
            var member = Members[userId].DeepClone().AsObject();
            if (!withUser)
                member.Remove("user");
            if (withPermissions)
                member["permissions"] = Permissions(userId).ToString();
            return member;
        }

        /// <summary>
        /// Content is not scanned for mentions, so mentions and mention_roles are always empty,
        /// where Discord lists the users and roles that a message mentions.
        /// </summary>
        JsonObject MessageObject(ulong channelId, JsonObject author, JsonNode data, JsonArray attachments)
        {
            var message = new JsonObject
            {
                ["id"] = NewId().ToString(), ["type"] = 0, ["channel_id"] = channelId.ToString(), ["author"] = author.DeepClone(),
                ["content"] = (string)data?["content"] ?? "", ["embeds"] = data?["embeds"]?.DeepClone() ?? new JsonArray(),
                ["components"] = data?["components"]?.DeepClone() ?? new JsonArray(), ["attachments"] = attachments ?? new JsonArray(),
                ["timestamp"] = Now(), ["edited_timestamp"] = null, ["tts"] = false, ["mention_everyone"] = false, ["mentions"] = new JsonArray(),
                ["mention_roles"] = new JsonArray(), ["pinned"] = false, ["flags"] = (int?)data?["flags"] ?? 0
            };
            if (Channels.Any(c => Id(c) == channelId))
            {
                message["guild_id"] = GuildId.ToString();
                if (Members.ContainsKey(Id(author)))
                    message["member"] = MemberPayload(Id(author), withUser: false);
            }
            return message;
        }

        async Task<JsonObject> PostMessageAsync(ulong channelId, JsonObject author, JsonNode data, JsonArray attachments = null)
        {
            JsonObject message;
            lock (this)
            {
                if (!Channels.Concat(_dmChannels).Any(c => Id(c) == channelId))
                    throw new NotFound("Unknown Channel");
                message = MessageObject(channelId, author, data, attachments);
                Messages.Add(message);
            }
            if (message.ContainsKey("guild_id") && ((int)message["flags"] & 64) == 0)
                await DispatchAsync("MESSAGE_CREATE", message.DeepClone().AsObject());
            return message;
        }

        async Task DeleteMessageAsync(JsonObject message)
        {
            lock (this)
                Messages.Remove(message);
            if (message.ContainsKey("guild_id"))
                await DispatchAsync("MESSAGE_DELETE", new JsonObject { ["id"] = (string)message["id"], ["channel_id"] = (string)message["channel_id"], ["guild_id"] = GuildId.ToString() });
        }

        async Task MemberUpdatedAsync(ulong userId)
        {
            var payload = MemberPayload(userId);
            payload["guild_id"] = GuildId.ToString();
            await DispatchAsync("GUILD_MEMBER_UPDATE", payload);
        }

        async Task MemberRemovedAsync(ulong userId)
        {
            lock (this)
                Members.Remove(userId);
            await DispatchAsync("GUILD_MEMBER_REMOVE", new JsonObject { ["guild_id"] = GuildId.ToString(), ["user"] = Users[userId].DeepClone() });
        }

        /// <summary>Members (nickname, roles, timeout), bans and channels, as lines.</summary>
        public string State()
        {
            var text = new StringBuilder("members:\n");
            lock (this)
            {
                foreach (var member in Members.Values)
                    text.AppendLine($"  {member["user"]!["username"]} ({member["user"]!["id"]}) nick={member["nick"]} roles=[{string.Join(", ", member["roles"]!.AsArray().Select(id => (string)FindRole((string)id)["name"]))}] timeout={member["communication_disabled_until"]}");
                text.AppendLine("bans:");
                foreach (var (id, reason) in Bans)
                    text.AppendLine($"  {Users[id]["username"]} ({id}) reason={reason}");
                text.AppendLine("channels:");
                foreach (var channel in Channels)
                    text.AppendLine($"  #{channel["name"]} ({channel["id"]}) type={channel["type"]} parent={channel["parent_id"]}");
            }
            return text.ToString();
        }

        // ---------------------------------------------------------------- calls

        void Record(string method, string path, JsonNode body, List<string> files, JsonNode result)
        {
            var line = new StringBuilder($"bot -> {method} {path}");
            var message = (body as JsonObject)?["data"] as JsonObject ?? body as JsonObject;
            if (message != null && (message.ContainsKey("content") || message.ContainsKey("embeds") || message.ContainsKey("components")))
            {
                if (!string.IsNullOrEmpty((string)message["content"]))
                    line.Append($" | content: {message["content"]}");
                foreach (var embed in message["embeds"] as JsonArray ?? new JsonArray())
                    line.Append($" | embed: title={embed!["title"]}; description={embed["description"]}; author={embed["author"]?["name"]}; footer={embed["footer"]?["text"]}; colour={embed["color"]}");
                foreach (var row in message["components"] as JsonArray ?? new JsonArray())
                    foreach (var button in row!["components"] as JsonArray ?? new JsonArray())
                        line.Append($" | button: {button!["label"]} ({button["custom_id"]})");
                if (((int?)message["flags"] & 64) == 64)
                    line.Append(" | ephemeral");
            }
            else if (body is JsonArray items)
                line.Append($" | {string.Join(", ", items.Select(item => item?["name"]))}");
            else if (body != null)
                line.Append($" | {body.ToJsonString(Readable)}");
            if (files.Count > 0)
                line.Append($" | files: {string.Join(", ", files)}");
            Console.WriteLine(line);
            lock (_calls)
                _calls.Add(new BotCall(method, path, body, files, result, line.ToString()));
            _newCall.Release();
        }

        /// <summary>
        /// Waits for the bot's next call since the last member action (or the last call returned here)
        /// that matches, and returns it.
        /// </summary>
        public async Task<BotCall> NextCallAsync(Func<BotCall, bool> match = null, int timeoutMs = 20000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                lock (_calls)
                    for (; _cursor < _calls.Count; _cursor++)
                        if (match == null || match(_calls[_cursor]))
                            return _calls[_cursor++];
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !await _newCall.WaitAsync(left))
                    throw new TimeoutException("the bot made no such call");
            }
        }

        void MarkAction()
        {
            lock (_calls)
                _cursor = _calls.Count;
        }

        // ---------------------------------------------------------------- driver

        /// <summary>The member posts text in the default channel.</summary>
        public async Task<JsonObject> Msg(string member, string text)
        {
            MarkAction();
            var author = FindMember(member)["user"]!.AsObject();
            return await PostMessageAsync(Id(DefaultChannel), author, new JsonObject { ["content"] = text });
        }

        /// <summary>The member runs a registered slash command; options are "name=value".</summary>
        public async Task<JsonObject> Slash(string member, string command, params string[] options)
        {
            MarkAction();
            var definition = Commands.FirstOrDefault(c => (string)c!["name"] == command) ?? throw new ArgumentException($"no command '{command}'");
            var resolved = new JsonObject { ["users"] = new JsonObject(), ["members"] = new JsonObject(), ["roles"] = new JsonObject() };
            var values = new JsonArray();
            foreach (var option in options)
            {
                var (name, value) = (option[..option.IndexOf('=')], option[(option.IndexOf('=') + 1)..]);
                var optionDefinition = (definition["options"] as JsonArray)?.FirstOrDefault(o => (string)o!["name"] == name) ?? throw new ArgumentException($"/{command} has no option '{name}'");
                int type = (int)optionDefinition["type"];
                JsonNode typed = type switch
                {
                    3 => value,
                    4 or 5 or 10 => JsonNode.Parse(value),
                    6 => ResolveUser(value, resolved),
                    8 => ResolveRole(value, resolved),
                    _ => throw new ArgumentException($"option type {type} is not served by the stand-in")
                };
                values.Add(new JsonObject { ["name"] = name, ["type"] = type, ["value"] = typed });
            }
            var data = new JsonObject { ["id"] = (string)definition["id"], ["name"] = command, ["type"] = 1, ["options"] = values, ["resolved"] = resolved };
            return await InteractAsync(2, FindMember(member), Id(DefaultChannel), data, null);
        }

        /// <summary>The member clicks the button with this custom id on the newest message that carries it.</summary>
        public async Task<JsonObject> Click(string member, string customId)
        {
            MarkAction();
            JsonObject message;
            lock (this)
                message = Messages.LastOrDefault(m => m["components"]!.AsArray().Any(row => row!["components"]!.AsArray().Any(c => (string)c!["custom_id"] == customId)))
                    ?? throw new ArgumentException($"no message has a button '{customId}'");
            var data = new JsonObject { ["custom_id"] = customId, ["component_type"] = 2 };
            return await InteractAsync(3, FindMember(member), ulong.Parse((string)message["channel_id"]), data, message);
        }

        string ResolveUser(string who, JsonObject resolved)
        {
            var userId = Id(FindMember(who)["user"]!);
            resolved["users"]![userId.ToString()] = Users[userId].DeepClone();
            resolved["members"]![userId.ToString()] = MemberPayload(userId, withUser: false, withPermissions: true);
            return userId.ToString();
        }

        string ResolveRole(string which, JsonObject resolved)
        {
            var role = FindRole(which);
            resolved["roles"]![(string)role["id"]] = role.DeepClone();
            return (string)role["id"];
        }

        async Task<JsonObject> InteractAsync(int type, JsonObject member, ulong channelId, JsonObject data, JsonObject message)
        {
            var interaction = new Interaction { Id = NewId(), ChannelId = channelId, Original = message };
            var token = "interaction-" + Guid.NewGuid().ToString("N");
            lock (this)
                _interactions[token] = interaction;
            var userId = Id(member["user"]!);
            var payload = new JsonObject
            {
                ["id"] = interaction.Id.ToString(), ["application_id"] = (string)Bot["id"], ["type"] = type, ["token"] = token, ["version"] = 1,
                ["guild_id"] = GuildId.ToString(), ["channel_id"] = channelId.ToString(), ["channel"] = Channels.First(c => Id(c) == channelId).DeepClone(),
                ["member"] = MemberPayload(userId, withPermissions: true), ["locale"] = (string)_guild["preferred_locale"], ["guild_locale"] = (string)_guild["preferred_locale"],
                ["app_permissions"] = Permissions(Id(Bot)).ToString(), ["entitlements"] = new JsonArray(), ["authorizing_integration_owners"] = new JsonObject { ["0"] = GuildId.ToString() },
                ["context"] = 0, ["data"] = data
            };
            if (message != null)
                payload["message"] = message.DeepClone();
            await DispatchAsync("INTERACTION_CREATE", payload);
            return payload;
        }

        // ---------------------------------------------------------------- gateway

        async Task DispatchAsync(string type, JsonObject data)
        {
            // The intents sent in IDENTIFY are never read, so each identified connection receives
            // every event. Discord withholds the events of intents that were not requested.
            Connection[] connections;
            lock (_connections)
                connections = _connections.ToArray();
            foreach (var connection in connections)
                await connection.SendAsync(new JsonObject { ["op"] = 0, ["t"] = type, ["d"] = data.DeepClone() });
        }

        async Task GatewayAsync(HttpContext context)
        {
            if (!context.WebSockets.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                return;
            }
            var connection = new Connection { Socket = await context.WebSockets.AcceptWebSocketAsync() };
            // Heartbeats are answered when they come but never required: a silent connection stays
            // open, where Discord closes one that misses its heartbeats.
            await connection.SendAsync(new JsonObject { ["op"] = 10, ["d"] = new JsonObject { ["heartbeat_interval"] = 41250 } });
            var buffer = new byte[1 << 16];
            var frame = new MemoryStream();
            try
            {
                while (connection.Socket.State == WebSocketState.Open)
                {
                    var result = await connection.Socket.ReceiveAsync(buffer, default);
                    if (result.MessageType == WebSocketMessageType.Close)
                        break;
                    frame.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                        continue;
                    var received = JsonNode.Parse(frame.ToArray())!;
                    frame.SetLength(0);
                    // Other opcodes, such as a request for guild members (8), get no answer here,
                    // where Discord replies to that request with member chunks.
                    switch ((int)received["op"])
                    {
                        case 1:
                            await connection.SendAsync(new JsonObject { ["op"] = 11 });
                            break;
                        case 2:
                            // Only the token is checked: the intents and shard in IDENTIFY are not
                            // read, and READY reports shard 0 of 1 whatever was asked.
                            if ((string)received["d"]!["token"] != Token)
                            {
                                Console.WriteLine("gateway: IDENTIFY with a wrong token, closing with 4004");
                                await connection.Socket.CloseAsync((WebSocketCloseStatus)4004, "Authentication failed.", default);
                                return;
                            }
                            await connection.SendAsync(new JsonObject { ["op"] = 0, ["t"] = "READY", ["d"] = ReadyPayload() });
                            await connection.SendAsync(new JsonObject { ["op"] = 0, ["t"] = "GUILD_CREATE", ["d"] = GuildPayload() });
                            lock (_connections)
                                _connections.Add(connection);
                            Console.WriteLine("gateway: the bot identified; READY and GUILD_CREATE sent");
                            break;
                        // Every RESUME is refused with a non-resumable invalid session, so a
                        // reconnecting client must identify again. Discord resumes a valid session
                        // and replays the missed events.
                        case 6:
                            await connection.SendAsync(new JsonObject { ["op"] = 9, ["d"] = false });
                            break;
                    }
                }
            }
            catch (WebSocketException) { }
            finally
            {
                lock (_connections)
                    _connections.Remove(connection);
            }
        }

        JsonObject ReadyPayload() => new JsonObject
        {
            ["v"] = 10, ["user"] = Bot.DeepClone(), ["session_id"] = Guid.NewGuid().ToString("N"), ["resume_gateway_url"] = GatewayHost,
            ["guilds"] = new JsonArray(new JsonObject { ["id"] = GuildId.ToString(), ["unavailable"] = true }),
            ["private_channels"] = new JsonArray(), ["relationships"] = new JsonArray(), ["read_state"] = new JsonArray(),
            ["application"] = new JsonObject { ["id"] = (string)Bot["id"], ["flags"] = 0 }, ["shard"] = new JsonArray(0, 1)
        };

        JsonObject GuildPayload()
        {
            lock (this)
                return new JsonObject
                {
                    ["id"] = GuildId.ToString(), ["name"] = (string)_guild["name"], ["icon"] = null, ["splash"] = null, ["discovery_splash"] = null, ["banner"] = null, ["description"] = null,
                    ["owner_id"] = OwnerId.ToString(), ["afk_channel_id"] = null, ["afk_timeout"] = 300, ["verification_level"] = 0, ["default_message_notifications"] = 0,
                    ["explicit_content_filter"] = 0, ["mfa_level"] = 0, ["nsfw_level"] = 0, ["premium_tier"] = 0, ["premium_subscription_count"] = 0, ["application_id"] = null,
                    ["system_channel_id"] = (string)DefaultChannel["id"], ["system_channel_flags"] = 0, ["rules_channel_id"] = null, ["public_updates_channel_id"] = null,
                    ["vanity_url_code"] = null, ["preferred_locale"] = (string)_guild["preferred_locale"], ["features"] = new JsonArray(), ["emojis"] = new JsonArray(), ["stickers"] = new JsonArray(),
                    ["roles"] = new JsonArray(Roles.Select(r => (JsonNode)r.DeepClone()).ToArray()),
                    ["unavailable"] = false, ["member_count"] = Members.Count, ["large"] = false, ["joined_at"] = Now(),
                    ["members"] = new JsonArray(Members.Keys.Select(id => (JsonNode)MemberPayload(id)).ToArray()),
                    ["channels"] = new JsonArray(Channels.Select(c => (JsonNode)c.DeepClone()).ToArray()),
                    ["presences"] = new JsonArray(), ["voice_states"] = new JsonArray(), ["threads"] = new JsonArray(), ["stage_instances"] = new JsonArray(), ["guild_scheduled_events"] = new JsonArray()
                };
        }

        // ---------------------------------------------------------------- REST

        async Task RestAsync(HttpContext context)
        {
            var request = context.Request;
            var path = (string)request.RouteValues["path"];
            if (request.Headers.Authorization != "Bot " + Token)
            {
                Console.WriteLine($"401 {request.Method} {path}: the Authorization header does not carry the seed token");
                context.Response.StatusCode = 401;
                await context.Response.WriteAsJsonAsync(new { message = "401: Unauthorized", code = 0 });
                return;
            }
            JsonNode body = null;
            var files = new List<(string Name, long Size)>();
            if (request.HasFormContentType)
            {
                var form = await request.ReadFormAsync();
                body = JsonNode.Parse((string)form["payload_json"] ?? "{}");
                files.AddRange(form.Files.Select(f => (f.FileName, f.Length)));
            }
            else if (request.ContentLength > 0 || request.Headers.TransferEncoding.Count > 0)
            {
                var text = await new StreamReader(request.Body).ReadToEndAsync();
                body = text.Length > 0 ? JsonNode.Parse(text) : null;
            }
            var reason = request.Headers.TryGetValue("X-Audit-Log-Reason", out var header) ? Uri.UnescapeDataString(header.ToString()) : null;

            // Responses carry no rate-limit headers and no request is ever limited. No route
            // checks the bot's permissions or role position either, where Discord answers 403 to
            // an action the bot may not take.
            foreach (var route in _routes)
            {
                var match = route.Path.Match(path);
                if (route.Method != request.Method || !match.Success)
                    continue;
                JsonNode result = null;
                string notFound = null;
                try
                {
                    result = await route.Handle(new Request(match.Groups.Values.Skip(1).Select(g => g.Value).ToArray(), body, files, reason));
                }
                catch (NotFound unknown)
                {
                    notFound = unknown.Message;
                }
                Record(request.Method, path + request.QueryString, body, files.Select(f => f.Name).ToList(), result);
                if (notFound != null)
                {
                    Console.WriteLine($"404 {request.Method} {path}: {notFound}");
                    context.Response.StatusCode = 404;
                    // Every unknown resource gets code 10000 here, while Discord gives each kind
                    // its own code, such as 10008 for an unknown message or 10007 for an unknown
                    // member.
                    await context.Response.WriteAsJsonAsync(new { message = notFound, code = 10000 });
                }
                else if (result == null)
                    context.Response.StatusCode = 204;
                else
                {
                    context.Response.ContentType = "application/json";
                    await context.Response.WriteAsync(result.ToJsonString());
                }
                return;
            }
            Console.WriteLine($"404 {request.Method} {path}: the stand-in has no such route");
            context.Response.StatusCode = 404;
            await context.Response.WriteAsJsonAsync(new { message = "404: Not Found", code = 0 });
        }

        void Route(string method, string path, Func<Request, Task<JsonNode>> handle) =>
            _routes.Add((method, new Regex("^" + path.Replace("{id}", @"(\d+)").Replace("{token}", "([^/]+)") + "$"), handle));

        JsonObject Member(string userId) => Members.GetValueOrDefault(ulong.Parse(userId)) ?? throw new NotFound("Unknown Member");

        /// <summary>
        /// Edits change only content, embeds and components. edited_timestamp stays null and no
        /// MESSAGE_UPDATE is dispatched, where Discord sets the time and sends the event.
        /// </summary>
        static void EditMessage(JsonObject message, JsonNode data)
        {
            foreach (var field in new[] { "content", "embeds", "components" })
                if (data?[field] != null)
                    message[field] = data[field]!.DeepClone();
        }

        Interaction InteractionOf(string token) => _interactions.GetValueOrDefault(token) ?? throw new NotFound("Unknown Interaction");

        // As on Discord, an interaction's webhook (its @original and follow-ups) exists only once the interaction is answered.
        Interaction WebhookOf(string token) => InteractionOf(token) is { Answered: true } interaction ? interaction : throw new NotFound("Unknown Webhook");

        JsonArray Attachments(Request request) => new JsonArray(request.Files.Select(f => (JsonNode)new JsonObject
        {
            ["id"] = NewId().ToString(), ["filename"] = f.Name, ["size"] = f.Size, ["url"] = $"{BaseUrl}/attachments/{f.Name}", ["proxy_url"] = $"{BaseUrl}/attachments/{f.Name}"
        }).ToArray());

        void AddRoutes()
        {
            Func<Request, Task<JsonNode>> registerCommands = request =>
            {
                lock (this)
                {
                    Commands.Clear();
                    foreach (var command in request.Body!.AsArray())
                    {
                        var registered = command!.DeepClone().AsObject();
                        registered["id"] = NewId().ToString();
                        registered["application_id"] = (string)Bot["id"];
                        registered["version"] = NewId().ToString();
                        registered["type"] ??= 1;
                        Commands.Add(registered);
                    }
                }
                _commandsRegistered.TrySetResult();
                return Task.FromResult<JsonNode>(Commands.DeepClone());
            };
            // Global and guild registration write one shared list, so each replaces the other's
            // commands; Discord keeps a guild's commands apart from the global ones.
            Route("PUT", "applications/{id}/commands", registerCommands);
            Route("PUT", "applications/{id}/guilds/{id}/commands", registerCommands);
            Route("GET", "applications/{id}/commands", _ => Task.FromResult<JsonNode>(Commands.DeepClone()));

            Route("POST", "interactions/{id}/{token}/callback", async request =>
            {
                // A repeated callback is accepted and no deadline is kept. Discord refuses a
                // second callback with code 40060 and drops an interaction that is not answered
                // within three seconds.
                var interaction = InteractionOf(request.Ids[1]);
                int type = (int)request.Body!["type"];
                interaction.Answered = true;
                // Only types 4 and 7 change messages. For a slash command, a deferred reply (type
                // 5) leaves Original null, so @original is then unknown here, while on Discord the
                // deferred response is itself the original message that later edits fill in.
                if (type == 4)
                    interaction.Original = await PostMessageAsync(interaction.ChannelId, Bot, request.Body["data"], Attachments(request));
                else if (type == 7 && interaction.Original != null)
                    EditMessage(interaction.Original, request.Body["data"]);
                return null;
            });
            Route("GET", "webhooks/{id}/{token}/messages/@original", request =>
                Task.FromResult<JsonNode>(WebhookOf(request.Ids[1]).Original?.DeepClone() ?? throw new NotFound("Unknown Message")));
            Route("PATCH", "webhooks/{id}/{token}/messages/@original", request =>
            {
                var original = WebhookOf(request.Ids[1]).Original ?? throw new NotFound("Unknown Message");
                EditMessage(original, request.Body);
                return Task.FromResult<JsonNode>(original.DeepClone());
            });
            Route("DELETE", "webhooks/{id}/{token}/messages/@original", async request =>
            {
                await DeleteMessageAsync(WebhookOf(request.Ids[1]).Original ?? throw new NotFound("Unknown Message"));
                return null;
            });
            Route("POST", "webhooks/{id}/{token}", async request =>
                await PostMessageAsync(WebhookOf(request.Ids[1]).ChannelId, Bot, request.Body, Attachments(request)));
            Route("DELETE", "webhooks/{id}/{token}/messages/{id}", async request =>
            {
                await DeleteMessageAsync(Messages.FirstOrDefault(m => (string)m["id"] == request.Ids[2]) ?? throw new NotFound("Unknown Message"));
                return null;
            });

            Route("POST", "channels/{id}/messages", async request =>
                await PostMessageAsync(ulong.Parse(request.Ids[0]), Bot, request.Body, Attachments(request)));
            Route("DELETE", "channels/{id}/messages/{id}", async request =>
            {
                await DeleteMessageAsync(Messages.FirstOrDefault(m => (string)m["id"] == request.Ids[1] && (string)m["channel_id"] == request.Ids[0]) ?? throw new NotFound("Unknown Message"));
                return null;
            });
            Route("POST", "users/@me/channels", request =>
            {
                var user = Users.GetValueOrDefault(ulong.Parse((string)request.Body!["recipient_id"])) ?? throw new NotFound("Unknown User");
                lock (this)
                {
                    var channel = _dmChannels.FirstOrDefault(c => (string)c["recipients"]![0]!["id"] == (string)user["id"]);
                    if (channel == null)
                        _dmChannels.Add(channel = new JsonObject { ["id"] = NewId().ToString(), ["type"] = 1, ["last_message_id"] = null, ["recipients"] = new JsonArray(user.DeepClone()) });
                    return Task.FromResult<JsonNode>(channel.DeepClone());
                }
            });
            Route("GET", "users/{id}", request =>
                Task.FromResult<JsonNode>(Users.GetValueOrDefault(ulong.Parse(request.Ids[0]))?.DeepClone() ?? throw new NotFound("Unknown User")));

            Route("POST", "guilds/{id}/channels", async request =>
            {
                JsonObject channel;
                lock (this)
                {
                    // Only name, type and parent_id are read from the body. Topic, permission
                    // overwrites and any other fields are dropped, where Discord applies them.
                    channel = GuildChannel(NewId(), (string)request.Body!["name"], (int?)request.Body["type"] ?? 0, Channels.Max(c => (int)c["position"]) + 1, (string)request.Body["parent_id"]);
                    Channels.Add(channel);
                }
                await DispatchAsync("CHANNEL_CREATE", channel.DeepClone().AsObject());
                return channel.DeepClone();
            });
            // A request in the body to delete the user's recent messages is ignored, so none of
            // them are removed as Discord would remove them.
            Route("PUT", "guilds/{id}/bans/{id}", async request =>
            {
                var userId = ulong.Parse(request.Ids[1]);
                var user = Users.GetValueOrDefault(userId) ?? throw new NotFound("Unknown User");
                lock (this)
                    Bans[userId] = request.Reason;
                await DispatchAsync("GUILD_BAN_ADD", new JsonObject { ["guild_id"] = GuildId.ToString(), ["user"] = user.DeepClone() });
                if (Members.ContainsKey(userId))
                    await MemberRemovedAsync(userId);
                return null;
            });
            Route("DELETE", "guilds/{id}/bans/{id}", async request =>
            {
                var userId = ulong.Parse(request.Ids[1]);
                lock (this)
                    if (!Bans.Remove(userId))
                        throw new NotFound("Unknown Ban");
                await DispatchAsync("GUILD_BAN_REMOVE", new JsonObject { ["guild_id"] = GuildId.ToString(), ["user"] = Users[userId].DeepClone() });
                return null;
            });
            Route("DELETE", "guilds/{id}/members/{id}", async request =>
            {
                Member(request.Ids[1]);
                await MemberRemovedAsync(ulong.Parse(request.Ids[1]));
                return null;
            });
            Route("PATCH", "guilds/{id}/members/{id}", async request =>
            {
                var member = Member(request.Ids[1]);
                lock (this)
                    foreach (var field in new[] { "nick", "roles", "communication_disabled_until", "mute", "deaf" })
                        if (request.Body!.AsObject().ContainsKey(field))
                            member[field] = request.Body[field]?.DeepClone();
                await MemberUpdatedAsync(ulong.Parse(request.Ids[1]));
                return member.DeepClone();
            });
            Route("PUT", "guilds/{id}/members/{id}/roles/{id}", async request =>
            {
                var roles = Member(request.Ids[1])["roles"]!.AsArray();
                lock (this)
                    if (!roles.Any(r => (string)r == (string)FindRole(request.Ids[2])["id"]))
                        roles.Add(request.Ids[2]);
                await MemberUpdatedAsync(ulong.Parse(request.Ids[1]));
                return null;
            });
            Route("DELETE", "guilds/{id}/members/{id}/roles/{id}", async request =>
            {
                var roles = Member(request.Ids[1])["roles"]!.AsArray();
                lock (this)
                    roles.Remove(roles.FirstOrDefault(r => (string)r == request.Ids[2]));
                await MemberUpdatedAsync(ulong.Parse(request.Ids[1]));
                return null;
            });
        }
    }
}
