// Stand-in for Microsoft.Deployment.Compression.Cab. The served package's CabInfo calls Windows'
// cabinet.dll, which Mono on Linux does not have; this one hands the work to Debian's cabextract.
using System.Diagnostics;
using System.IO;

namespace Microsoft.Deployment.Compression.Cab
{
    public class CabInfo
    {
        private readonly string path;

        public CabInfo(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Extracts every file of the cabinet into destDirectory; throws when cabextract fails.
        /// </summary>
        public void Unpack(string destDirectory)
        {
            var start = new ProcessStartInfo("cabextract", "-q -d \"" + LocalPath(destDirectory) + "\" \"" + LocalPath(path) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (Process cabextract = Process.Start(start))
            {
                string error = cabextract.StandardError.ReadToEnd();
                cabextract.WaitForExit();
                if (cabextract.ExitCode != 0)
                {
                    throw new IOException("No se pudo extraer " + path + ": " + error);
                }
            }
        }

        // MONO_IOMAP maps the form's backslashes for Mono's own file calls, not for the arguments of
        // another program.
        private static string LocalPath(string value)
        {
            return value.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
