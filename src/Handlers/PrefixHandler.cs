/*
 * Subscribes the command handler to incoming client messages and registers command modules
 * synchronously.
 */
using Discord;
using Discord.Commands;
using Discord.WebSocket;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Threading.Tasks;

namespace The_GARRETRA.Handlers
{
    public partial class PrefixHandler
    {
        public async Task InitializeAsync()
        {
            _client.MessageReceived += HandleCommandAsync;
        }

        /// <summary>
        /// Wait blocks until the module is added; failures arrive wrapped in AggregateException.
        /// </summary>
        public void AddModule<T>() =>
            _commands.AddModuleAsync(typeof(T), _service).Wait();
    }
}
