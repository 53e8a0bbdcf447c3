using Quadato.Installer.Logging;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System.IO;
using System;

namespace Quadato.Installer.License
{
    /// <summary>
    /// Custom action class
    /// https://wixtoolset.org/documentation/manual/v3/howtos/authoring/write_managed_code_using_negative_casting_for_cas_and_uis.html
    /// </summary>
    public class CustomActions
    {
        /// <summary>
        /// SetElmexePath
        /// </summary>
        /// <param name="session"></param>
        [CustomAction]
        public static ActionResult SetElmexePath(Session session)
        {
            Log log = new Log(session, "(cs)");
            log.WriteLog("Begin Quadato.Installer.License.CustomActions.SetElmexePath");

            String elmexepathname = string.Empty;
            String companyname = String.Empty;
            try
            {
                // Reading the property is guarded so an unreadable value leaves companyname empty
                // and the step goes on.
                companyname = session["EssRegCompanyName"];
            }
            catch { }

            // With no EssRegCompanyName the path becomes "Software\\\ELM\..." and still gets
            // opened.
            String regpath = @"Software\" + companyname + @"\ELM\InstallInfo\Directories";
            using (RegistryKey essReg = Registry.LocalMachine.OpenSubKey(regpath))
            {
                // A missing registry key or ProgramRoot value leaves elmexepathname empty, and
                // the action still returns Success.
                object programroot = essReg?.GetValue("ProgramRoot");
                if (programroot != null)
                {
                    elmexepathname = Path.Combine(programroot.ToString(), "ELM.exe");
                }
            }
            session["ELMEXEPATHNAME"] = elmexepathname;

            log.WriteLog("End Quadato.Installer.License.CustomActions.SetElmexePath");

            return ActionResult.Success;
        }

        /// <summary>
        /// Set system root
        /// </summary>
        /// <param name="session"></param>
        [CustomAction]
        public static ActionResult SetSystemRoot(Session session)
        {
            Log log = new Log(session, "(cs)");
            log.WriteLog("Begin Quadato.Installer.License.CustomActions.SetSystemRoot");

            String sysroot = string.Empty;
            try
            {
                sysroot = session["ESS_CMDSYSTEMROOT"];
                // "-" means no value was given on the command line; the directory then keeps its
                // authored target.
                if (!sysroot.Equals("-"))
                {
                    session.SetTargetPath("ESS_PROGRAM_EPL", sysroot);
                }
            }
            catch { }

            // Each override is reset and guarded on its own, so a failure on one directory does
            // not stop the next.
            sysroot = string.Empty;
            try
            {
                sysroot = session["ESS_CMDDATAROOT"];
                if (!sysroot.Equals("-"))
                {
                    session.SetTargetPath("ESS_DATAROOT_EPL", sysroot);
                }
            }
            catch { }

            sysroot = string.Empty;
            try
            {
                sysroot = session["ESS_CMDDATAROOTWRK"];
                if (!sysroot.Equals("-"))
                {
                    session.SetTargetPath("ESS_DATAROOTWRK_EPL", sysroot);
                }
            }
            catch { }


            log.WriteLog("End Quadato.Installer.License.CustomActions.SetSystemRoot");
            return ActionResult.Success;
        }

        /// <summary>
        /// Set public root
        /// </summary>
        /// <param name="session"></param>
        [CustomAction]
        public static ActionResult SetPublicRoot(Session session)
        {
            Log log = new Log(session, "(cs)");
            log.WriteLog("Begin Quadato.Installer.License.CustomActions.SetPublicRoot");

            bool all_users_rights = false; // by current context
            string workfolder = string.Empty; // deracte the effect of current working directory

            #region where-to?

            try
            {
                string allusers = session["ALLUSERS"]; // this is true for machine scope install by (AdminExecuteSequence) or (InstallExecute)
                // Only the exact value "1" selects machine scope; "2" or empty falls to the
                // per-user branch.
                if (allusers.Equals("1"))
                { 
                    all_users_rights = true;
                }
            }
            catch { }

            if (all_users_rights)
            {
                // my purpose here is to prepare the $(var.ESSPublicFolder) which is in a scope machine

                try // for advanced, extreme or enviroment users
                {
                    workfolder = session["PUBLICFOLDER"];
                }
                catch { }

                // An empty PUBLICFOLDER falls back to CommonAppDataFolder; if that also fails,
                // workfolder stays empty.
                if (workfolder.Length == 0)
                {
                    // if that is not found for what ever reason, here is the basements of the machine scope - allusers
                    try { workfolder = session["CommonAppDataFolder"]; }
                    catch { }
                }
            }
            else
            {
                // per-user install: use the user's application data folder
                workfolder = session["AppDataFolder"];
            }

            #endregion

            // The property is set before SetTargetPath, so it keeps the value even when
            // redirecting the directory fails.
            session["ESS_DATAROOTWRK"] = workfolder;

            try
            {
                session.SetTargetPath("ESS_DATAROOTWRK", workfolder);
            }
            catch (Exception ex)
            {
                // A failed redirect is logged only; the action still returns Success.
                log.WriteLog("Exception: " + ex.Message);
            }

            
            log.WriteLog("End Quadato.Installer.License.CustomActions.SetPublicRoot");
            return ActionResult.Success;
        }

        
       
    }
}
