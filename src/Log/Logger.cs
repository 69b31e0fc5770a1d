using Discord;
using System.Threading.Tasks;

namespace The_GARRETRA.Log
{
    public abstract class Logger : ILogger
    {
        /// <summary>
        /// Identifies this logger instance so a forwarding logger can skip itself.
        /// </summary>
        public string _guid;
        public abstract Task Log(LogMessage message);
    }
}
