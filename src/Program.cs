/*
 * Starts the bot. StartAsync reads configuration and can point the socket client at another
 * gateway and REST address. It then creates the client, the interaction service and the command
 * service, wires loggers and handlers, and logs in and starts. Main then waits forever so the
 * process stays up while the client runs in the background.
 */
using Discord;
using Discord.Commands;
using Discord.Interactions;
using Discord.Net.Rest;
using Discord.WebSocket;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using The_GARRETRA.Handlers;
using The_GARRETRA.Log;
using The_GARRETRA.Modules;

namespace The_GARRETRA
{
    public class Program
    {
        public static List<Logger> _loggers = new List<Logger>();

        public static async Task Main(string[] args)
        {
            await StartAsync(args);
            // StartAsync returns as soon as the client has started, so without this wait Main
            // would end and the process would exit.
            await Task.Delay(Timeout.Infinite);
        }

        /// <summary>
        /// Reads the settings, wires the client, handlers and loggers, logs in and starts the client.
        /// Returns once the client is started; the connection goes on in the background.
        /// </summary>
        public static async Task StartAsync(string[] args)
        {
            var config = Host.CreateApplicationBuilder(args).Configuration;
            // Set first so that every later SQL log row goes to the configured file; a missing key
            // falls back to logs.db.
            SQLLogger._database = config["LogDatabase"] ?? "logs.db";

            var socketConfig = new DiscordSocketConfig
            {
                GatewayIntents = GatewayIntents.Guilds | GatewayIntents.GuildMembers | GatewayIntents.GuildMessages | GatewayIntents.MessageContent
            };
            if (!string.IsNullOrEmpty(config["GatewayHost"]))
                socketConfig.GatewayHost = config["GatewayHost"];
            if (!string.IsNullOrEmpty(config["ApiUrl"]))
                socketConfig.RestClientProvider = url => DefaultRestClientProvider.Instance(config["ApiUrl"]);

            Global._client = new DiscordSocketClient(socketConfig);
            // Interaction commands run on the gateway task (Sync), while prefix commands run on
            // their own task (Async).
            Global._InteractionService = new InteractionService(Global._client, new InteractionServiceConfig { DefaultRunMode = Discord.Interactions.RunMode.Sync });
            var commands = new CommandService(new CommandServiceConfig { DefaultRunMode = Discord.Commands.RunMode.Async });
            var services = new ServiceCollection().BuildServiceProvider();

            var consoleLogger = new ConsoleLogger();
            var errorLogger = new ErrorLogger<SQLLogger>();
            _loggers.Add(consoleLogger);
            _loggers.Add(errorLogger);
            // Client events go only to the console. Command and interaction events are also
            // printed, and they reach the SQL database when they are errors or critical.
            Global._client.Log += consoleLogger.Log;
            commands.Log += errorLogger.Log;
            Global._InteractionService.Log += errorLogger.Log;

            await Global._InteractionService.AddModuleAsync<PingModule>(services);
            // Commands are registered globally each time Ready fires, not once.
            Global._client.Ready += async () => await Global._InteractionService.RegisterCommandsGloballyAsync();
            await new InteractionHandler().InitializeAsync();

            var prefixHandler = new PrefixHandler(Global._client, commands, services);
            prefixHandler.AddModule<PrefixModule>();
            await prefixHandler.InitializeAsync();

            await Global._client.LoginAsync(TokenType.Bot, config["Token"]);
            await Global._client.StartAsync();
        }
    }
}
