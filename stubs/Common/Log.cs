// Stands in for the maker's logging library (global namespace Common, class Log): plain text
// log files in the folder Log beside the exe, one file per day and log type, one line per entry.
using System;
using System.Collections;
using System.IO;

namespace Common
{
    /// <summary>
    /// 日志
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 日志类型 (file name part)
        /// </summary>
        public enum LogType
        {
            ALL, Barcode, CustomErrorLog, CustomException, DataBase, DataBaseLog, Debug, DEBUG_BASICFUNCTION,
            DeviceException, DeviceOperation, Error, ERROR, Exception, FENDAFEN, FendaFen,
            LOGIC, MAIN, NORMAL, Notify, OPC, OPCLog, OPCServer, OTHER, plc, PLCData,
            PLCFendaFenBusiness, ProductionLog, ReadmeFendaFenBusiness, ServerState, Special, SYSTEM,
            systemconfig, UpdateDisplayLog, Warn, Warning, Watch, Weighing
        }

        private static readonly Log ins = new Log();
        private static readonly object sync = new object();

        public static Log GetIns()
        {
            return ins;
        }

        public void WriteErrorLog(Exception ex)
        {
            WriteErrorLog(ex, LogType.Error);
        }

        public void WriteErrorLog(Exception ex, LogType type)
        {
            Write(type, new ArrayList { "ERROR " + ex.ToString().Replace(Environment.NewLine, " | ") });
        }

        public void WriteReadmeLog(ArrayList lines, LogType type)
        {
            Write(type, lines);
        }

        public void WriteReadmeLog(ArrayList lines, LogType type, string category)
        {
            ArrayList tagged = new ArrayList();
            foreach (object line in lines) tagged.Add("[" + category + "] " + line);
            Write(type, tagged);
        }

        /// <summary>
        /// Appends each entry as one line with the time to Log/yyyyMMdd_type.log. A log that can't
        /// be written is dropped, as logging must never stop the caller.
        /// </summary>
        internal static void Write(object type, ArrayList lines)
        {
            lock (sync)
            {
                try
                {
                    string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(dir);
                    using (StreamWriter w = File.AppendText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + "_" + type + ".log")))
                    {
                        foreach (object line in lines) w.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
