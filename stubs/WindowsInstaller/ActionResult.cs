// Stands in for Windows Installer's DTF API (Microsoft.Deployment.WindowsInstaller) where Windows Installer is missing.
namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Result that a custom action returns to Windows Installer.
    /// </summary>
    public enum ActionResult
    {
        /// <summary>
        /// The action completed.
        /// </summary>
        Success,
        /// <summary>
        /// The action failed and the install stops.
        /// </summary>
        Failure
    }
}
