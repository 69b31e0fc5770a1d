using Discord.Interactions;
using Discord.WebSocket;

namespace The_GARRETRA
{
    /// <summary>
    /// The client and the interaction service that Program creates and the handlers read.
    /// </summary>
    public static class Global
    {
        public static DiscordSocketClient _client;
        public static InteractionService _InteractionService;
    }
}
