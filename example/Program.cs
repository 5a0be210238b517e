// Stands in for the installer host: hands the installer its context and runs Install, then Commit.
using System.Collections;
using System.Configuration.Install;

namespace CustomActionDeleteFiles
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var installer = new InstallerDeleteSettings();
            // Mono's InstallContext(logFile, args) lowercases each value, so the path is set as a host hands it.
            installer.Context = new InstallContext();
            installer.Context.Parameters["assemblypath"] = args[0];
            var state = new Hashtable();
            installer.Install(state);
            installer.Commit(state);
        }
    }
}
