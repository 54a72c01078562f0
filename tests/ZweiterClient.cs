using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AufgabenLibrary;

namespace AufgabenTests
{
    /// <summary>
    /// Ein zweiter Client in einer eigenen AppDomain: die AufgabenApi hält ihre NachrichtenQueue statisch,
    /// wie im Client-Programm gibt es also eine AufgabenApi je Prozess bzw. AppDomain.
    /// Ereignisse werden als Text mitgeschrieben, Methoden der AufgabenApi per Name aufgerufen.
    /// </summary>
    public class ZweiterClient : MarshalByRefObject, IDisposable
    {
        AufgabenApi api;
        readonly List<string> ereignisse = new List<string>();

        public static ZweiterClient Starte(ushort port, string benutzer, string passwort)
        {
            var domain = AppDomain.CreateDomain("ZweiterClient" + Guid.NewGuid(), null, AppDomain.CurrentDomain.SetupInformation);
            var client = (ZweiterClient)domain.CreateInstanceAndUnwrap(typeof(ZweiterClient).Assembly.FullName, typeof(ZweiterClient).FullName);
            client.Verbinde(port, benutzer, passwort);
            return client;
        }

        public void Verbinde(ushort port, string benutzer, string passwort)
        {
            api = new AufgabenApi("127.0.0.1", port);
            api.VerwaltungUpdated += (s, e) => Merke("VerwaltungUpdated");
            api.AufgabeUpdated += (s, e) => Merke($"AufgabeUpdated:{e.Aufgabe.A_NR}:{e.Aktion}:{e.Aufgabe.TITEL}");
            api.ChatNachrichtReceived += (s, e) => Merke($"Chat:{e.AbsenderId}:{e.EmpfängerId}:{e.Message}");
            api.KarussellAnfrageReceived += (s, e) => Merke($"KarussellAnfrage:{e.A_NR}");
            api.KarussellAnfrageExpired += (s, e) => Merke($"KarussellAnfrageExpired:{e}");
            api.ServerNachrichtReceived += (s, e) => Merke($"ServerNachricht:{e.Type}:{e.Aufgabe?.A_NR}");
            if (benutzer != null && !api.Login(benutzer, passwort))
                throw new InvalidOperationException("Anmeldung fehlgeschlagen: " + benutzer);
        }

        void Merke(string text)
        {
            lock (ereignisse)
            {
                ereignisse.Add(text);
                Monitor.PulseAll(ereignisse);
            }
        }

        /// <summary>
        /// Ruft eine öffentliche Methode oder Eigenschaft der AufgabenApi auf; das Ergebnis muss serialisierbar sein.
        /// </summary>
        public object Rufe(string name, params object[] argumente)
        {
            var typ = typeof(AufgabenApi);
            var eigenschaft = typ.GetProperty(name);
            if (eigenschaft != null && argumente.Length == 0)
                return eigenschaft.GetValue(api);
            var methode = typ.GetMethods().Single(m => m.Name == name && m.GetParameters().Length == argumente.Length
                && m.GetParameters().Zip(argumente, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(x => x));
            return methode.Invoke(api, argumente);
        }

        /// <summary>
        /// Wie Rufe, gibt aber nur die genannten Eigenschaften des Ergebnisses zurück (für Ergebnisse, die nicht serialisierbar sind).
        /// </summary>
        public object[] RufeUndLies(string name, string[] eigenschaften, params object[] argumente)
        {
            var ergebnis = Rufe(name, argumente);
            return eigenschaften.Select(e => ergebnis.GetType().GetProperty(e).GetValue(ergebnis)).ToArray();
        }

        /// <summary>
        /// Wartet, bis ein Ereignis mit diesem Anfang mitgeschrieben ist, und gibt es zurück (null nach der Wartezeit).
        /// </summary>
        public string WarteAuf(string anfang, int millisekunden = 10000)
        {
            var bis = DateTime.Now.AddMilliseconds(millisekunden);
            lock (ereignisse)
            {
                while (true)
                {
                    var treffer = ereignisse.FirstOrDefault(e => e.StartsWith(anfang));
                    if (treffer != null)
                        return treffer;
                    var rest = bis - DateTime.Now;
                    if (rest <= TimeSpan.Zero)
                        return null;
                    Monitor.Wait(ereignisse, rest);
                }
            }
        }

        public void VergissEreignisse()
        {
            lock (ereignisse)
                ereignisse.Clear();
        }

        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Trennt die Verbindung; die AppDomain bleibt bis zum Ende des Testlaufs.
        /// </summary>
        public void Dispose()
        {
            api?.Disconnect();
        }
    }
}
