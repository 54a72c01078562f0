/*
 * Asks the server whether a newer client exists, and on request downloads the client files and
 * hands them to an external updater. Both requests follow one pattern: attach a handler to the
 * static NachrichtenQueue.NachrichtReceived event, send, block until the reply with the matching
 * AnfrageId arrives, then detach.
 */
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using KL_HilfsklassenBilbliothek;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
namespace AufgabenPlanung.Hilfsklassen
{
    internal class UpdateSearch
    {
        private readonly AufgabenApi _aufgabenApi;

        public UpdateSearch(AufgabenApi aufgabenApi)
        {
            _aufgabenApi = aufgabenApi;
        }

        /// <summary>
        /// Returns true only if a reply came within _aufgabenApi.Timeout and the server version is
        /// higher; a timeout yields false.
        /// </summary>
        public bool IsUpdateAvailable()
        {
            ClientProtokoll<ObjectNachricht> clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.ClientVersion));
            using EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            bool empfangen = false;
            bool result = false;
            EventHandler<CustomEventArgs> handler = (sender, e) =>
            {
                // All replies share this event, so only the one carrying this request's AnfrageId
                // is taken.
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    var nachricht = e.Nachricht as ServerProtokoll<ObjectNachricht>;
                    if (nachricht != null)
                    {
                        empfangen = true;
                        // Example: a server value of 2.1.0 against ProductVersion 2.0.5 sets
                        // result to true.
                        result = (Version)nachricht.Nachricht.Value > new Version(Application.ProductVersion);

                        ewh.Set();
                    }
                }
            };
            // Attaching before sending keeps an immediate reply from being lost.
            NachrichtenQueue.NachrichtReceived += handler;
            clientProtokoll.Send(_aufgabenApi.ServerConnection.Connection);

            ewh.WaitOne(_aufgabenApi.Timeout);

            // The event is static, so a handler left attached would run for every later message.
            NachrichtenQueue.NachrichtReceived -= handler;

            return empfangen && result;
        }

        public void StartUpdate()
        {
            ClientProtokoll<ClientDataNachricht> clientProtokoll = new ClientProtokoll<ClientDataNachricht>(new ClientDataNachricht());
            using EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            bool empfangen = false;
            Exception fehler = null;
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

            EventHandler<CustomEventArgs> handler = (sender, e) =>
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;
                    if (e.Nachricht is ServerProtokoll<ClientDataNachricht> nachricht)
                    {
                        files = new Dictionary<string, byte[]>(nachricht.Nachricht.FileData);
                    }
                    else
                    {
                        // A failure reply is stored and rethrown on the calling thread after the
                        // wait, wrapped in InvalidRequestException.
                        var failedNachricht = e.Nachricht as ServerProtokoll<OperationFailedNachricht>;
                        if (failedNachricht != null)
                        {
                            fehler = new InvalidRequestException(failedNachricht.Nachricht.Exception);
                        }
                    }
                    ewh.Set();
                }
            };
            NachrichtenQueue.NachrichtReceived += handler;
            clientProtokoll.Send(Program.AufgabenApi.ServerConnection.Connection);
            // Waits in one-second steps with no overall limit, ending only on a reply or when the
            // connection is lost; in the latter case files stays empty.
            do { ewh.WaitOne(1000); } while (!empfangen && Program.AufgabenApi.IsConnected);

            NachrichtenQueue.NachrichtReceived -= handler;
            if (fehler != null)
                throw fehler;

            string tmpPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The trailing separator keeps a sibling folder whose name merely starts with the same
            // text from passing the prefix test.
            string basisPfad = Path.GetFullPath(tmpPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (var fi in files)
            {
                string fileName = Path.GetFullPath(Path.Combine(tmpPath, fi.Key));
                // A key such as ..\x.dll or a rooted path resolves outside the temp folder and
                // aborts with InvalidDataException before the updater starts.
                if (!fileName.StartsWith(basisPfad, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException("Ungültiger Dateiname in den Update-Daten: " + fi.Key);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.WriteAllBytes(fileName, fi.Value);
            }

            StartAufgabenUpdateExe(tmpPath);
        }

        private void StartAufgabenUpdateExe(string pfad)
        {
            string AufgabenUpdateExePfad = Path.Combine(Application.StartupPath, "AufgabenUpdate.exe");

            Process process = new Process();
            process.StartInfo.FileName = AufgabenUpdateExePfad;
            // Without write access to the install folder the updater is started with the runas
            // verb, which requests elevation.
            if (!Hilfsklasse.HasWriteAccessToFolder(Application.StartupPath))
            {
                process.StartInfo.Verb = "runas";
            }
            process.StartInfo.Arguments = pfad;
            // The temp folder is the updater's only argument; this process exits with code 0 right
            // after the start.
            process.Start();

            // Beendet Haupt-Programm
            Environment.Exit(0);
        }
    }
}
