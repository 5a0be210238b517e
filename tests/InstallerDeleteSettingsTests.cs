/*
 * Runs InstallerDeleteSettings against a throwaway install directory: each test writes empty
 * settings files under Resource/systemSettings, points assemblypath at a dll in that directory,
 * then runs Install or Commit and checks which files remain.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Xunit;

namespace CustomActionDeleteFiles
{
    public class InstallerDeleteSettingsTests
    {
        /// <summary>
        /// A new instance per test gives each test its own random directory.
        /// </summary>
        private readonly string _installDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private string Settings(string name)
        {
            return Path.Combine(_installDir, "Resource", "systemSettings", name);
        }

        private InstallerDeleteSettings Installer(params string[] files)
        {
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Settings(file)));
                File.WriteAllText(Settings(file), "");
            }
            var installer = new InstallerDeleteSettings();
            installer.Context = new InstallContext();
            // The dll is never created; only its folder leads the installer to the settings files.
            installer.Context.Parameters["assemblypath"] = Path.Combine(_installDir, "CustomActionDeleteFiles.dll");
            return installer;
        }

        [Fact]
        public void InstallDeletesFilesWithoutAKeptName()
        {
            // The two kept names survive; old.xml is removed.
            Installer("CustomerSettings.xml", "old_CustomerSettings.xml", "old.xml").Install(new Hashtable());

            Assert.True(File.Exists(Settings("CustomerSettings.xml")));
            Assert.True(File.Exists(Settings("old_CustomerSettings.xml")));
            Assert.False(File.Exists(Settings("old.xml")));
        }

        [Fact]
        public void CommitDeletesFilesWithoutAKeptName()
        {
            var installer = Installer("CustomerSettings.xml");
            var state = new Hashtable();
            installer.Install(state);
            // Written after Install, so only Commit can remove it.
            File.WriteAllText(Settings("old.xml"), "");

            installer.Commit(state);

            Assert.True(File.Exists(Settings("CustomerSettings.xml")));
            Assert.False(File.Exists(Settings("old.xml")));
        }

        [Fact]
        public void ErrorPathsEndQuietly()
        {
            var withoutContext = Installer("old.xml");
            // Without a context there is no assemblypath, so the file stays and Install returns
            // normally.
            withoutContext.Context = null;
            withoutContext.Install(new Hashtable());
            Assert.True(File.Exists(Settings("old.xml")));

            // With the folder gone, Install must still end without throwing.
            Directory.Delete(_installDir, true);
            Installer().Install(new Hashtable());
        }
    }
}
