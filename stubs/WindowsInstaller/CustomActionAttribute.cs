// Stands in for Windows Installer's DTF API (Microsoft.Deployment.WindowsInstaller) where Windows Installer is missing.
using System;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Marks a public static method as a custom action that Windows Installer may call by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }
}
