using Microsoft.Deployment.WindowsInstaller;
using System.Collections.Generic;

namespace Quadato.Installer.Logging
{
    /// <summary>
    /// Helper class to create install log
    /// </summary>
    internal class Log
    {
        /// <summary>
        /// Null is allowed; every write checks it and then logs nothing.
        /// </summary>
        private Session m_Session;
        /// <summary>
        /// Tag put after "Quadato " in each line, such as "(c)" or "(cs)", to tell which side
        /// logged it.
        /// </summary>
        private string m_ClientServer;
        /// <summary>
        /// Log object constructor for WiX deployment
        /// Identifies is the log belongs to client or server.
        /// 
        /// Example of custom action log: Quadato (c) Trace on CA Completion
        /// </summary>
        /// <param name="session"></param>
        /// <param name="cs"></param>
        public Log(Session session, string cs = "(c)")
        {
            m_Session = session;
            m_ClientServer = cs;
        }
        /// <summary>
        /// Batch write log.
        /// </summary>
        /// <param name="mslist">Inut mslist</param>
        public void WriteLog(List<string> mslist)
        {
            // An empty list writes nothing; a null list throws here.
            if (mslist.Count > 0)
            {
                foreach (var ms in mslist)
                {
                    if (m_Session != null)
                    {
                        // Each entry becomes its own log line, with the same prefix as the
                        // single-message overload.
                        m_Session.Log("Quadato " + m_ClientServer + " " + ms);
                    }
                }
            }
        }
        /// <summary>
        /// Single write log call
        /// </summary>
        /// <param name="ms">Input ms</param>
        public void WriteLog(string ms)
        {
            if (m_Session != null)
            {
                // A message like "Begin X" with tag "(cs)" is logged as "Quadato (cs) Begin X".
                m_Session.Log("Quadato " + m_ClientServer + " " + ms);
            }
        }
    }
}
