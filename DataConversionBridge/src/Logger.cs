using System;
using System.Collections.Generic;
using System.IO;

namespace DataConversionBridge
{
    /// <summary>
    /// 日志: 每个名称一个日志文件, 放在程序集旁边
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// One lock guards both the logger table and every file write, so writes from all loggers
        /// are serialized, not just writes to the same file.
        /// </summary>
        private static object syncObject = new object();
        private static Dictionary<string, Logger> loggers = new Dictionary<string, Logger>();

        private string path;

        private Logger(string name)
        {
            // The file is placed beside the assembly, not in the working directory, and the name
            // is used as given.
            path = Path.Combine(Path.GetDirectoryName(typeof(Logger).Assembly.Location), name + ".log");
        }

        public static Logger GetLogger(string name)
        {
            lock (syncObject)
            {
                Logger logger;
                // Names are compared case-sensitively, so names differing only in case get
                // separate instances.
                if (!loggers.TryGetValue(name, out logger))
                {
                    logger = new Logger(name);
                    loggers.Add(name, logger);
                }
                return logger;
            }
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        private void Write(string level, string message)
        {
            lock (syncObject)
            {
                // The file is opened and closed on each call. Time is local with milliseconds,
                // e.g. 14:05:09.007 [INFO] text.
                File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
                    DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
