// Stand-in for the client updater AufgabenUpdate.exe (not to be had): UpdateSearch starts it with the folder of the
// downloaded client files and ends the client; it copies the files over the client's folder (its own) and starts
// the client again.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace AufgabenUpdate
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("Aufruf: AufgabenUpdate.exe <Ordner mit den neuen Dateien>");
                return 1;
            }
            string quelle = Path.GetFullPath(args[0]);
            string ziel = AppDomain.CurrentDomain.BaseDirectory;

            foreach (string datei in Directory.EnumerateFiles(quelle, "*", SearchOption.AllDirectories))
            {
                string zielDatei = Path.Combine(ziel, datei.Substring(quelle.Length).TrimStart(Path.DirectorySeparatorChar, '\\', '/'));
                Directory.CreateDirectory(Path.GetDirectoryName(zielDatei));
                // Der Client beendet sich gerade; seine Dateien können noch kurz gesperrt sein.
                for (int versuch = 1; ; versuch++)
                {
                    try
                    {
                        File.Copy(datei, zielDatei, true);
                        break;
                    }
                    catch (IOException) when (versuch < 20)
                    {
                        Thread.Sleep(500);
                    }
                }
            }
            Directory.Delete(quelle, true);

            Process.Start(Path.Combine(ziel, "AufgabenPlanung.exe"));
            return 0;
        }
    }
}
