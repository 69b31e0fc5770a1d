/*
 * Contract for any sink that accepts a Discord log message asynchronously.
 */
using Discord;
using System.Threading.Tasks;

namespace The_GARRETRA.Log
{
    public interface ILogger
    {
        Task Log(LogMessage message);
    }
}
