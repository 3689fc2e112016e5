/*
 * One shared logger wrapper: GetInstance returns the same object every time, and LogError passes
 * the message and exception to the log4net logger named after this class.
 */
using log4net;

namespace SymeLia.Common
{
    /// <summary>
    /// 加载项的运行日志（log4net）
    /// </summary>
    public class KAppLog
    {
        private static readonly KAppLog s_instance = new KAppLog();
        private static readonly ILog s_log = LogManager.GetLogger(typeof(KAppLog));

        public static KAppLog GetInstance()
        {
            return s_instance;
        }

        public void LogError(string message, System.Exception ex)
        {
            s_log.Error(message, ex);
        }
    }
}
