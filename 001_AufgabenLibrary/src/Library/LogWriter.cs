using System;
using System.IO;

namespace AufgabenLibrary.Library
{
    /// <summary>
    /// Schreibt Protokolleinträge in eine Datei und auf die Konsole.
    /// </summary>
    public class LogWriter
    {
        readonly object sperre = new object();

        /// <summary>
        /// Der volle Pfad der Protokolldatei.
        /// </summary>
        public string LogDatei { get; }

        /// <summary>
        /// Die größte Dateigröße in MB; danach wird die Datei nach *.old verschoben.
        /// </summary>
        public int MaxLogSize { get; set; } = 5;

        /// <summary>
        /// Schreibt auch die Einträge vom Typ <see cref="LogTyp.Debug"/>.
        /// </summary>
        public bool DebugMode { get; set; }

        public LogWriter(string datei)
            : this(datei, AppDomain.CurrentDomain.BaseDirectory)
        {
        }

        public LogWriter(string datei, string verzeichnis)
        {
            if (string.IsNullOrWhiteSpace(verzeichnis))
                verzeichnis = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(verzeichnis);
            LogDatei = Path.Combine(verzeichnis, datei);
        }

        public void WriteLine(string text, LogTyp typ)
        {
            WriteLine(text, typ, false);
        }

        /// <param name="konsole">Schreibt den Eintrag auch auf die Konsole.</param>
        public void WriteLine(string text, LogTyp typ, bool konsole)
        {
            if (typ == LogTyp.Debug && !DebugMode)
                return;

            var zeile = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{typ}] {text}";
            lock (sperre)
            {
                var info = new FileInfo(LogDatei);
                if (info.Exists && info.Length > MaxLogSize * 1024L * 1024L)
                {
                    File.Delete(LogDatei + ".old");
                    File.Move(LogDatei, LogDatei + ".old");
                }
                File.AppendAllText(LogDatei, zeile + Environment.NewLine);
            }
            if (konsole)
                Console.WriteLine(zeile);
        }

        public static void ConsoleLog(string text)
        {
            ConsoleLog(text, LogTyp.INFO);
        }

        public static void ConsoleLog(string text, LogTyp typ)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} [{typ}] {text}");
        }
    }
}
