using Quadato.Installer.License;
using Microsoft.Deployment.WindowsInstaller;
using System.Reflection;
using System;

namespace Quadato.Installer.Example
{
    /// <summary>
    /// Plays msiexec's part: runs one custom action by name with the properties given.
    /// Usage: RunCustomAction &lt;Action&gt; [PROPERTY=value ...]
    /// </summary>
    public static class RunCustomAction
    {
        /// <summary>
        /// Runs the action; exits 0 on Success, 1 otherwise.
        /// </summary>
        /// <param name="args">Action name, then PROPERTY=value pairs</param>
        public static int Main(string[] args)
        {
            string name = args.Length > 0 ? args[0] : string.Empty;
            MethodInfo action = typeof(CustomActions).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
            if (action == null || !action.IsDefined(typeof(CustomActionAttribute), false))
            {
                Console.Error.WriteLine("Unknown custom action: " + name);
                return 1;
            }

            Session session = new Session();
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new[] { '=' }, 2);
                if (pair.Length < 2)
                {
                    Console.Error.WriteLine("Not a PROPERTY=value pair: " + args[i]);
                    return 1;
                }
                session[pair[0]] = pair[1];
            }

            ActionResult result;
            try
            {
                result = (ActionResult)action.Invoke(null, new object[] { session });
            }
            catch (TargetInvocationException ex)
            {
                // The host logs what the action threw and counts it as a failure.
                session.Log("Exception thrown by custom action " + name + ": " + ex.InnerException);
                result = ActionResult.Failure;
            }

            session.Log("Action " + name + " returned " + result);
            return result == ActionResult.Success ? 0 : 1;
        }
    }
}
