// Stand-in for the MConnect SDK (see ../../README.md): the SDK's logger, handing on to NLog.
using System;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace MConnectSDK
{
    public class Log
    {
        public static Log Instance { get; } = new Log();

        private readonly Logger logger;

        private Log()
        {
            // With no NLog config of the program's own, errors go to the console and to
            // mconnect.log in the working directory.
            if (LogManager.Configuration == null)
            {
                var config = new LoggingConfiguration();
                config.AddRule(LogLevel.Error, LogLevel.Fatal, new ConsoleTarget("console"));
                config.AddRule(LogLevel.Error, LogLevel.Fatal, new FileTarget("file") { FileName = "${currentdir}/mconnect.log" });
                LogManager.Configuration = config;
            }
            logger = LogManager.GetLogger("MConnectSDK");
        }

        public void Error(Exception ex, string message)
        {
            logger.Error(ex, message);
        }
    }
}
