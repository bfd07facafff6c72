// Stands in for the maker's second logger QM.Log (Write.Wlof): it writes to the same log files
// as Common.Log, under the type QM_<type>.
using System.Collections;

namespace QM.Log
{
    public enum LogType
    {
        ERROR
    }

    public static class Write
    {
        public static void Wlof(ArrayList lines, LogType type)
        {
            global::Common.Log.Write("QM_" + type, lines);
        }
    }
}
