namespace Quadato.Installer.Configurations
{
    /// <summary>
    /// Debugging hook for custom actions.
    /// </summary>
    static class DebugCa
    {
        /// <summary>
        /// Debugging hook; does nothing in shipped builds.
        /// </summary>
        /// <param name="ca"></param>
        /// <param name="pid"></param>
        public static void sDebug(string ca, int pid)
        {
        }

    }
}
