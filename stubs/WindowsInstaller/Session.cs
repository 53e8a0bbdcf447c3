// Stands in for Windows Installer's DTF API (Microsoft.Deployment.WindowsInstaller) where Windows Installer is missing.
using System;
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// An install session: its properties, its directories' target paths and its log.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// The install's properties by name; a directory's property holds its target path.
        /// </summary>
        private Dictionary<string, string> m_Properties = new Dictionary<string, string>();

        /// <summary>
        /// Creates a session with no properties set.
        /// </summary>
        public Session()
        {
        }

        /// <summary>
        /// Gets or sets an install property; a property never set reads as an empty string.
        /// Each set is written to the log.
        /// </summary>
        /// <param name="property">Property name</param>
        public string this[string property]
        {
            get
            {
                string value;
                return m_Properties.TryGetValue(property, out value) ? value : string.Empty;
            }
            set
            {
                m_Properties[property] = value;
                Log("Property " + property + " = " + value);
            }
        }

        /// <summary>
        /// Redirects a directory of the Directory table to a new target path.
        /// </summary>
        /// <param name="directory">Directory name, known when its property holds a path</param>
        /// <param name="path">New target path</param>
        public void SetTargetPath(string directory, string path)
        {
            if (this[directory].Length == 0)
            {
                throw new ArgumentException("Unknown directory: " + directory);
            }
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Empty target path for directory: " + directory);
            }
            this[directory] = path;
        }

        /// <summary>
        /// Writes one line to the install log, which is standard output here.
        /// </summary>
        /// <param name="msg">Message</param>
        public void Log(string msg)
        {
            Console.WriteLine(msg);
        }
    }
}
