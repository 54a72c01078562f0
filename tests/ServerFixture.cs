/*
 * Starts the real server for a test collection by running its start script as a child process.
 * Each instance gets its own temp folder holding the database and a Mono registry tree, plus a
 * free loopback port. These are handed to the script through environment variables, so runs do not
 * share state. The constructor blocks until the port accepts connections. Dispose stops the server
 * with SIGTERM and deletes the folder. Abfrage reads the database directly and is meant for use
 * only after Stoppe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AufgabenTests
{
    /// <summary>
    /// Startet den echten AufgabenServer wie die README (004_AufgabenServer/start-server.sh) mit einer neuen
    /// Datenbank, einem freien Port und einem eigenen Registry-Ordner, und beendet ihn am Ende.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// Found once per test process by walking up from the test binaries to the folder that
        /// contains 004_AufgabenServer.
        /// </summary>
        public static readonly string RepoPfad = FindeRepo();
        public static readonly string ServerOrdner = Path.Combine(RepoPfad, "004_AufgabenServer", "bin", "Debug", "net48");

        /// <summary>
        /// A GUID makes the folder unique, so each fixture starts from an empty database and
        /// registry.
        /// </summary>
        public string Ordner { get; } = Path.Combine(Path.GetTempPath(), "aufgaben-test-" + Guid.NewGuid().ToString("N"));
        public string DbPfad => Path.Combine(Ordner, "Aufgaben.FDB");
        public ushort Port { get; }
        readonly StringBuilder ausgabe = new StringBuilder();
        Process prozess;

        public ServerFixture() : this(null)
        {
        }

        /// <summary>
        /// Schreibt vor dem Start weitere ganzzahlige Werte in HKLM\SOFTWARE\AufgabenServer (z. B. KARUSSELL_ZEIT).
        /// </summary>
        internal ServerFixture(params (string Name, int Wert)[] registryWerte)
        {
            // This path is the layout Mono's file-based registry uses for
            // HKLM\SOFTWARE\AufgabenServer below MONO_REGISTRY_PATH.
            var schlüssel = Path.Combine(Ordner, "registry", "LocalMachine", "software", "aufgabenserver");
            Directory.CreateDirectory(schlüssel);
            // The parameterless constructor passes null, so no values.xml is written and the key
            // stays empty.
            if (registryWerte != null)
                File.WriteAllText(Path.Combine(schlüssel, "values.xml"), "<values>" + string.Concat(Array.ConvertAll(registryWerte,
                    w => $"<value name=\"{w.Name}\" type=\"int\">{w.Wert}</value>")) + "</values>");
            // Binding to port 0 lets the OS choose a free port, which is released again before the
            // server binds it.
            Port = FreierPort();
            Starte();
        }

        /// <summary>
        /// Output events arrive on other threads, so reads take the same lock as the appenders.
        /// </summary>
        public string Ausgabe { get { lock (ausgabe) return ausgabe.ToString(); } }

        public void Starte()
        {
            var info = new ProcessStartInfo("bash", Path.Combine(RepoPfad, "004_AufgabenServer", "start-server.sh"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["AUFGABEN_PORT"] = Port.ToString();
            info.EnvironmentVariables["AUFGABEN_DB"] = DbPfad;
            // Points Mono's registry at this fixture's folder instead of the user's shared one.
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Ordner, "registry");
            prozess = Process.Start(info);
            // Handlers are added before BeginOutputReadLine, and stdout and stderr go to one
            // buffer so error messages can show both.
            prozess.OutputDataReceived += (s, e) => { lock (ausgabe) ausgabe.AppendLine(e.Data); };
            prozess.ErrorDataReceived += (s, e) => { lock (ausgabe) ausgabe.AppendLine(e.Data); };
            prozess.BeginOutputReadLine();
            prozess.BeginErrorReadLine();

            // Polls every 200 ms for up to 120 s and fails at once with the collected output if
            // the script exits first.
            var bis = DateTime.Now.AddSeconds(120);
            while (!Lauscht())
            {
                if (prozess.HasExited || DateTime.Now > bis)
                    throw new InvalidOperationException("Der Server startet nicht:" + Environment.NewLine + Ausgabe);
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Beendet den Server mit SIGTERM, wie mono-service es erwartet (OnStop). Endet er nicht binnen 10 s, ist das ein Fehler
        /// (der Prozess wird dann getötet, damit er nicht weiterläuft).
        /// </summary>
        public void Stoppe()
        {
            if (prozess == null || prozess.HasExited)
                return;
            // The kill process is awaited so the signal is sent before the 10 s wait begins.
            Process.Start("kill", "-TERM " + prozess.Id).WaitForExit();
            if (!prozess.WaitForExit(10000))
            {
                prozess.Kill();
                throw new InvalidOperationException("Der Server endet nicht binnen 10 s nach SIGTERM:" + Environment.NewLine + Ausgabe);
            }
            // The wait without timeout also waits until the redirected output has been fully read,
            // so Ausgabe is complete.
            prozess.WaitForExit();
        }

        /// <summary>
        /// Liest einen Wert der Datenbank mit isql-fb (nur bei gestopptem Server).
        /// </summary>
        public string Abfrage(string sql)
        {
            // The database path is quoted so folders with spaces still work.
            var info = new ProcessStartInfo("isql-fb", $"-q -user SYSDBA \"{DbPfad}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (var isql = Process.Start(info))
            {
                // Without headings, the output holds only the queried values.
                isql.StandardInput.WriteLine("SET HEADING OFF;");
                isql.StandardInput.WriteLine(sql);
                // Closing stdin ends the isql session, so ReadToEnd can return.
                isql.StandardInput.Close();
                var text = isql.StandardOutput.ReadToEnd();
                isql.WaitForExit();
                return text.Trim();
            }
        }

        /// <summary>
        /// A successful TCP connect counts as ready; the connection is closed right away.
        /// </summary>
        bool Lauscht()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, Port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static ushort FreierPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return (ushort)port;
        }

        static string FindeRepo()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "004_AufgabenServer")))
                dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose()
        {
            Stoppe();
            // Leftover folders are accepted if files are still locked.
            try { Directory.Delete(Ordner, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Every test class marked [Collection("Server")] shares one ServerFixture, so the server
    /// starts once per collection.
    /// </summary>
    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
