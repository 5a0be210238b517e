/*
 * Sweeps the Resource\systemSettings folder next to the installed assembly and deletes every file
 * whose path contains none of the kept names. Install and Commit each run the same sweep after
 * their base call, reading the install directory from the context's assemblypath parameter. Any
 * exception ends the sweep and is swallowed, so setup carries on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Security.Permissions;

namespace CustomActionDeleteFiles
{
    [RunInstaller(true)]
    public class InstallerDeleteSettings : Installer
    {
        private IContainer components;

        /// <summary>
        /// Names of files to keep. A file survives if its full path contains any of these as a
        /// case-sensitive substring, so a longer name that includes one is kept too.
        /// </summary>
        private readonly string[] _newfiles = new[]
        {
            "CustomerSettings.xml",
            "DefaultRtdb_352444_profi-air 180 flat_E.xml",
            "DefaultRtdb_352445_profi-air flat_A.xml",
            "DefaultRtdb_352480_profi-air 250 flex_D.xml",
            "DefaultRtdb_352480_profi-air 250 flex_Enthalpie_C.xml",
            "DefaultRtdb_352480_profi-air 360 flex_E.xml",
            "DefaultRtdb_352480_profi-air 360 flex_Enthalpie_C.xml",
            "Unit_profi-air 130 flat_A.xml",
            "Unit_profi-air 180 flat_E.xml",
            "Unit_profi-air 250 flex – Enthalpie_C.xml",
            "Unit_profi-air 250 flex_D.xml",
            "Unit_profi-air 360 flex - Enthalpie_C.xml",
            "Unit_profi-air 360 flex_E.xml"
        };
        public InstallerDeleteSettings()
        {
            // If initialization fails it is ignored, and components may stay null, which Dispose
            // checks for.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
                // ignored
            }
        }
        [SecurityPermission(SecurityAction.Demand)]
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            try
            {
                if (this.Context == null) return;
                // A missing assemblypath key yields null, and GetDirectoryName(null) returns null,
                // so the dir check below skips the sweep.
                var dir = Path.GetDirectoryName(Context.Parameters["assemblypath"]);
                if (dir != null)
                {
                    var path = Path.Combine(dir, "Resource\\systemSettings");
                    // GetFiles returns full paths and throws if the folder does not exist, which
                    // the catch turns into a no-op.
                    var files = Directory.GetFiles(path);
                    if (files.Length != 0)
                    {
                        foreach (var file in files)
                        {
                            if (!_newfiles.Any(x => file.Contains(x)))
                            {
                                // Because file is already rooted, Path.Combine returns it
                                // unchanged. A failed delete aborts the remaining files.
                                File.Delete(Path.Combine(path, file));
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
          
        }
        [SecurityPermission(SecurityAction.Demand)]
        public override void Commit(IDictionary stateSaver)
        {
            base.Commit(stateSaver);
            // Same sweep as in Install, run again at commit.
            try
            {
                if (this.Context == null) return;
                var dir = Path.GetDirectoryName(Context.Parameters["assemblypath"]);
                if (dir != null)
                {
                    var path = Path.Combine(dir, "Resource\\systemSettings");
                    var files = Directory.GetFiles(path);
                    if (files.Length != 0)
                    {
                        foreach (var file in files)
                        {
                            if (!_newfiles.Any(x => file.Contains(x)))
                            {
                                File.Delete(Path.Combine(path, file));
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
