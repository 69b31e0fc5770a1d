/*
 * Base for loggers, giving each instance a fresh GUID string so forwarding code can tell instances
 * apart.
 */
using Discord;
using System.Threading.Tasks;

namespace The_GARRETRA.Log
{
    public abstract class Logger : ILogger
    {
        public string _guid;

        protected Logger()
        {
            _guid = Guid.NewGuid().ToString();
        }

        public abstract Task Log(LogMessage message);
    }
}
