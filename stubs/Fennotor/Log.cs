// Stand-in for the Fennotor logging library, which no package registry serves. Written from its
// callers in this project: a Log instance is the logger the clients take, and every message
// becomes one timestamped, level-tagged line on standard error.
using Fennotor.Models;
using Fennotor.Services;

namespace Fennotor
{
    /// <summary>
    /// Initialize registers a logger globally and the static methods write through it; until one
    /// is registered, a default logger writes for them.
    /// </summary>
    public class Log
    {
        private static Log registered = new();

        public static void Initialize(Log log)
        {
            registered = log;
        }

        public static void Debug(string message) => registered.Write(LogLevel.Debug, message);

        public static void Info(string message) => registered.Write(LogLevel.Info, message);

        public static void Warn(string message) => registered.Write(LogLevel.Warn, message);

        public static void Error(string message) => registered.Write(LogLevel.Error, message);

        private void Write(LogLevel level, string message)
        {
            Console.Error.WriteLine(LogLine.Format(level, message));
        }
    }
}

namespace Fennotor.Models
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }
}

namespace Fennotor.Services
{
    public static class LogLine
    {
        public static string Format(LogLevel level, string message) =>
            $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}";
    }
}
