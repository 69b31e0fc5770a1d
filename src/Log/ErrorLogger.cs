using Discord;
using System.Threading.Tasks;

namespace The_GARRETRA.Log
{
    /// <summary>
    /// Prints every message as ConsoleLogger does and hands errors on to its own T.
    /// </summary>
    public class ErrorLogger<T> : ConsoleLogger where T : Logger, new()
    {
        private readonly T _logger = new T();

        public override async Task Log(LogMessage message)
        {
            await base.Log(message);
            if (message.Severity == LogSeverity.Error || message.Severity == LogSeverity.Critical)
                await _logger.Log(message);
        }
    }
}
