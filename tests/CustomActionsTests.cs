using Quadato.Installer.License;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System.IO;
using System;
using Xunit;

namespace Quadato.Installer.Tests
{
    /// <summary>
    /// Runs the custom actions with a session, as the host does, and reads the properties and log afterwards.
    /// </summary>
    public class CustomActionsTests
    {
        /// <summary>
        /// SetElmexePath joins the company's ProgramRoot with ELM.exe, and leaves it empty for a company with no ELM entry.
        /// </summary>
        [Fact]
        public void SetElmexePathReadsProgramRootOfTheCompany()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\QuadatoTest\ELM\InstallInfo\Directories"))
            {
                key.SetValue("ProgramRoot", "/opt/test/elm");
            }
            Session session = new Session();
            session["EssRegCompanyName"] = "QuadatoTest";
            try
            {
                string log = Run(CustomActions.SetElmexePath, session);
                Assert.Equal(Path.Combine("/opt/test/elm", "ELM.exe"), session["ELMEXEPATHNAME"]);
                Assert.Contains("Quadato (cs) Begin Quadato.Installer.License.CustomActions.SetElmexePath", log);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\QuadatoTest");
            }

            // With the company's key gone, the action still succeeds and ELMEXEPATHNAME is emptied.
            Run(CustomActions.SetElmexePath, session);
            Assert.Equal(string.Empty, session["ELMEXEPATHNAME"]);
        }

        /// <summary>
        /// SetSystemRoot redirects each directory given a path, and a failed redirect does not stop the next.
        /// </summary>
        [Fact]
        public void SetSystemRootRedirectsEachGivenDirectoryOnItsOwn()
        {
            Session session = SystemRoot("/start/program", "-");
            Assert.Equal("/new/program", session["ESS_PROGRAM_EPL"]);
            Assert.Equal("/start/data", session["ESS_DATAROOT_EPL"]);
            Assert.Equal("/new/work", session["ESS_DATAROOTWRK_EPL"]);

            // ESS_PROGRAM_EPL unknown: its redirect fails and the other two still move.
            session = SystemRoot(string.Empty, "/new/data");
            Assert.Equal(string.Empty, session["ESS_PROGRAM_EPL"]);
            Assert.Equal("/new/data", session["ESS_DATAROOT_EPL"]);
            Assert.Equal("/new/work", session["ESS_DATAROOTWRK_EPL"]);
        }

        /// <summary>
        /// SetPublicRoot takes PUBLICFOLDER, else CommonAppDataFolder, for machine scope and AppDataFolder otherwise.
        /// </summary>
        [Fact]
        public void SetPublicRootTakesTheFolderOfTheInstallScope()
        {
            Assert.Equal("/public", PublicRoot("1", "/public", "/common")["ESS_DATAROOTWRK"]);
            Assert.Equal("/common", PublicRoot("1", string.Empty, "/common")["ESS_DATAROOTWRK"]);
            Assert.Equal("/appdata", PublicRoot("2", "/public", "/common")["ESS_DATAROOTWRK"]);

            // Machine scope with neither folder: the failed redirect is only logged.
            Session session = new Session();
            session["ALLUSERS"] = "1";
            Assert.Contains("Quadato (cs) Exception: ", Run(CustomActions.SetPublicRoot, session));
        }

        /// <summary>
        /// Runs SetSystemRoot, which must succeed, with ESS_PROGRAM_EPL and ESS_CMDDATAROOT as given.
        /// </summary>
        private static Session SystemRoot(string program, string cmdDataRoot)
        {
            Session session = new Session();
            session["ESS_PROGRAM_EPL"] = program;
            session["ESS_DATAROOT_EPL"] = "/start/data";
            session["ESS_DATAROOTWRK_EPL"] = "/start/work";
            session["ESS_CMDSYSTEMROOT"] = "/new/program";
            session["ESS_CMDDATAROOT"] = cmdDataRoot;
            session["ESS_CMDDATAROOTWRK"] = "/new/work";
            Run(CustomActions.SetSystemRoot, session);
            return session;
        }

        /// <summary>
        /// Runs SetPublicRoot, which must succeed, with the scope and folders given.
        /// </summary>
        private static Session PublicRoot(string allUsers, string publicFolder, string commonAppData)
        {
            Session session = new Session();
            session["ESS_DATAROOTWRK"] = "/start/work";
            session["ALLUSERS"] = allUsers;
            session["PUBLICFOLDER"] = publicFolder;
            session["CommonAppDataFolder"] = commonAppData;
            session["AppDataFolder"] = "/appdata";
            Run(CustomActions.SetPublicRoot, session);
            return session;
        }

        /// <summary>
        /// Runs an action, which must succeed, and returns what it logged.
        /// </summary>
        private static string Run(Func<Session, ActionResult> action, Session session)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Assert.Equal(ActionResult.Success, action(session));
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }
    }
}
