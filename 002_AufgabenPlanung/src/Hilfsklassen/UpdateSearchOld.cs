/*
 * Older update check over HTTP: downloads a version text, compares it with the installed version
 * and a skip setting, and raises UpdateIsAvailable when it is newer and not skipped.
 * latestVersionAvailable carries the downloaded text to the parsing helpers, which reparse it on
 * every call. Any download or parse failure sets it to the installed version, which makes the
 * comparison false.
 */
using AufgabenPlanung.Properties;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
namespace AufgabenPlanung.Hilfsklassen
{
    /// <summary>
    /// Signature of UpdateIsAvailable handlers, which receive the version found.
    /// </summary>
    internal delegate void UpdateEventHandler(object sender, UpdateEventArgs e);

    internal class UpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the latest version.
        /// </summary>
        /// <value>The latest version.</value>
        public Version LatestVersion { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateEventArgs"/> class.
        /// </summary>
        /// <param name="latestVersion">The latest version.</param>
        public UpdateEventArgs(Version latestVersion)
        {
            LatestVersion = latestVersion;
        }
    }

    internal class UpdateSearchOld
    {
        private string latestVersionAvailable = string.Empty;

        /// <summary>
        /// The response is expected to begin with three dot-separated integers.
        /// </summary>
        private const string versionURL = "https://updates.example/aufgaben/version.txt";

        internal event UpdateEventHandler UpdateIsAvailable;

        /// <summary>
        /// Fires the <see cref="UpdateIsAvailable"/> event.
        /// </summary>
        /// <param name="e">a <see cref="UpdateEventArgs"/> containig the latest version.</param>
        protected virtual void OnUpdateIsAvailable(UpdateEventArgs e)
        {
            UpdateIsAvailable?.Invoke(this, e);
        }

        /// <summary>
        /// Searches for an Update.
        /// </summary>
        internal void SearchUpdate()
        {
            try
            {
                // ServicePointManager is static, so these TLS versions apply to every later
                // request in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var variableHttpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(versionURL));
                // Sends the current Windows user's credentials if the server or proxy asks for
                // authentication.
                variableHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                variableHttpWebRequest.UserAgent = "Aufgabenplanung/" + Application.ProductVersion;
                using var variableHttpWebResponse = (HttpWebResponse)variableHttpWebRequest.GetResponse();
                using var variableResponseStream = variableHttpWebResponse.GetResponseStream();
                using var variableResponseStreamReader = new StreamReader(variableResponseStream);

                latestVersionAvailable = variableResponseStreamReader.ReadToEnd();
                // Ein Text, der keine Versionsnummer aus drei Zahlen ist, geht wie ein nicht erreichbarer Server in den catch.
                LatestVersion();

                variableResponseStreamReader.Close();
                variableResponseStream.Close();
                variableHttpWebResponse.Close();
            }
            catch (Exception)
            {
                latestVersionAvailable = Application.ProductVersion;
            }

            // This call sits outside the try, so a skipVersion setting that is not three
            // dot-separated integers throws out of SearchUpdate.
            if (IsUpdateAvailable())
            {
                OnUpdateIsAvailable(new UpdateEventArgs(LatestVersion()));
            }
        }

        /// <summary>
        /// Methode, die überprüft, ob eine neue Version verfügbar ist.
        /// </summary>
        /// <returns></returns>
        private bool IsUpdateAvailable()
        {
            // Example: installed 1.0.0 and downloaded 1.1.0 give true with skipVersion 1.0.5 and
            // false with skipVersion 1.1.0.
            return LatestVersion() > InstalledVersion() && LatestVersion() != SkipVersion();
        }

        /// <summary>
        /// Ermittelt die Version dieser Installation.
        /// </summary>
        /// <returns></returns>
        private Version InstalledVersion()
        {
            return new Version(Application.ProductVersion);
        }

        /// <summary>
        /// Ermittelt die zu ignorierende Versionsnummer.
        /// </summary>
        /// <returns></returns>
        private Version SkipVersion()
        {
            // The setting needs at least three parts; a fourth is ignored, and fewer throw
            // IndexOutOfRangeException.
            var getSkipVersion = Settings.Default.skipVersion.Split('.');
            int getMajor = Convert.ToInt32(getSkipVersion[0]);
            int getMinor = Convert.ToInt32(getSkipVersion[1]);
            int getBuild = Convert.ToInt32(getSkipVersion[2]);

            return new Version(getMajor, getMinor, getBuild);
        }

        /// <summary>
        /// Ermittelt die zu neuste, verfügbare Version.
        /// </summary>
        /// <returns></returns>
        private Version LatestVersion()
        {
            // Holt die einzelnen Stellen der heruntergeladenen Versionsnummer
            var getLatestVersion = latestVersionAvailable.Split('.');
            int getMajor = Convert.ToInt32(getLatestVersion[0]);
            int getMinor = Convert.ToInt32(getLatestVersion[1]);
            int getBuild = Convert.ToInt32(getLatestVersion[2]);

            return new Version(getMajor, getMinor, getBuild);
        }
    }
}
