/*
 * Writes each log message to the console in a colour chosen by severity, after first forwarding it
 * to every other registered logger except SQL error loggers.
 */
using Discord;
using System;
using System.Threading.Tasks;

namespace The_GARRETRA.Log
{
    public class ConsoleLogger : Logger
    {
        public ConsoleLogger()
        {
        }

        public override async Task Log(LogMessage message)
        {
            // Loggers sharing this instance's guid are skipped, so a message is not sent back to
            // itself; the forwarded tasks are discarded, not awaited.
            foreach (var logger in Program._loggers)
                if (logger._guid != _guid && this is not ErrorLogger<SQLLogger> && logger is not ErrorLogger<SQLLogger>)
                    _ = logger.Log(message);

            Console.ForegroundColor = message.Severity switch
            {
                LogSeverity.Critical or LogSeverity.Error => ConsoleColor.Red,
                LogSeverity.Warning => ConsoleColor.Yellow,
                LogSeverity.Info => ConsoleColor.White,
                LogSeverity.Verbose or LogSeverity.Debug => ConsoleColor.DarkGray,
            };
            Console.WriteLine($"[{DateTime.Now.ToShortTimeString()}] [{message.Source}] {message.Message} {message.Exception?.Message}");
        }
    }
}
