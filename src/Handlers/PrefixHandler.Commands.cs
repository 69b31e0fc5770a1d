/*
 * Runs prefix commands. HandleCommandAsync drops anything that is not a user message and anything
 * a bot wrote, and it requires a leading '!'. It then hands the rest of the text to the
 * CommandService, together with the client and the service provider stored by the constructor.
 */
using Discord.Commands;
using Discord.WebSocket;
using System;
using System.Threading.Tasks;

namespace The_GARRETRA.Handlers
{
    public partial class PrefixHandler
    {
        private readonly DiscordSocketClient _client;
        private readonly CommandService _commands;
        private readonly IServiceProvider _service;

        public PrefixHandler(DiscordSocketClient client, CommandService commands, IServiceProvider service)
        {
            _client = client;
            _commands = commands;
            _service = service;
        }

        private async Task HandleCommandAsync(SocketMessage messageParam)
        {
            if (messageParam is not SocketUserMessage message || message.Author.IsBot)
                return;

            int argPos = 0;
            // HasCharPrefix moves argPos past the '!', so for "!ping" argPos becomes 1 and command
            // parsing starts at "ping".
            if (!message.HasCharPrefix('!', ref argPos))
                return;

            await _commands.ExecuteAsync(new SocketCommandContext(_client, message), argPos, _service);
        }
    }
}
