// Stand-in for wyDay.Controls.AutomaticUpdaterBackend (wyBuild's AutomaticUpdater.dll): the update check reads a newer version from the local file UpdateVersion.txt beside the exe instead of an update server,
// and checks again whenever that file is written (as if a new version were published while the program runs).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace wyDay.Controls
{
    public enum UpdateType
    {
        OnlyCheck
    }

    public class FailArgs : EventArgs
    {
        public string ErrorMessage { get; set; }
    }

    public delegate void FailHandler(object sender, FailArgs e);

    public class AutomaticUpdaterBackend
    {
        private Assembly anwendung;
        private FileSystemWatcher beobachter;
        private readonly object sperre = new object();

        public UpdateType UpdateType { get; set; }

        public string ServiceName { get; set; }

        public event EventHandler UpdateAvailable;

        public event FailHandler CheckingFailed;

        /// <summary>
        /// Merkt sich die aufrufende Anwendung, deren Version und Ordner die Suche verwendet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            anwendung = Assembly.GetCallingAssembly();
        }

        public void AppLoaded()
        {
            beobachter = new FileSystemWatcher(Path.GetDirectoryName(anwendung.Location), "UpdateVersion.txt");
            beobachter.Created += (s, e) => ForceCheckForUpdate(true);
            beobachter.Changed += (s, e) => ForceCheckForUpdate(true);
            beobachter.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Meldet UpdateAvailable, wenn UpdateVersion.txt neben der Anwendung eine höhere Version nennt, CheckingFailed, wenn die Datei fehlt oder keine Version nennt.
        /// </summary>
        public void ForceCheckForUpdate(bool recheck)
        {
            lock (sperre)
                Prüfe();
        }

        private void Prüfe()
        {
            string datei = Path.Combine(Path.GetDirectoryName(anwendung.Location), "UpdateVersion.txt");
            Version neu;
            if (!File.Exists(datei) || !Version.TryParse(File.ReadAllText(datei).Trim(), out neu))
                CheckingFailed?.Invoke(this, new FailArgs { ErrorMessage = "Keine lesbare Version in " + datei + " gefunden." });
            else if (neu > anwendung.GetName().Version)
                UpdateAvailable?.Invoke(this, EventArgs.Empty);
        }
    }
}
