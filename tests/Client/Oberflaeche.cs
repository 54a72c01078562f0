using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenPlanung;

namespace AufgabenTests.Client
{
    /// <summary>
    /// Treibt die Formulare des Clients wie ein Benutzer: setzt Program.AufgabenApi, ruft die Handler der Klicks und
    /// beantwortet die Dialoge und Meldungen, die sie dabei öffnen.
    /// </summary>
    static class Oberflaeche
    {
        const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static void SetzeApi(AufgabenApi api) => typeof(Program).GetProperty("AufgabenApi").SetValue(null, api);

        public static void SetzeEinstellung(string name, object wert)
        {
            var settings = typeof(Program).Assembly.GetType("AufgabenPlanung.Properties.Settings");
            settings.GetProperty(name).SetValue(settings.GetProperty("Default").GetValue(null), wert);
        }

        public static T Feld<T>(object form, string name) => (T)form.GetType().GetField(name, Privat).GetValue(form);

        /// <summary>Ruft einen Handler (z. B. "btnAdd_Click") oder eine Methode ohne Argumente des Formulars.</summary>
        public static void Klick(object form, string methode)
        {
            var m = form.GetType().GetMethod(methode, Privat);
            try { m.Invoke(form, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// Führt die Aktion auf einem eigenen UI-Thread aus; jedes Fenster, das sich dabei öffnet, geht an dialog,
        /// (nicht im Tick, damit es selbst Meldungen öffnen kann), jede MessageBox wird geschlossen und ihr Titel zurückgegeben.
        /// </summary>
        public static List<string> Bediene(Action aktion, Action<Form> dialog = null)
        {
            var meldungen = new List<string>();
            Exception fehler = null;
            var thread = new Thread(() =>
            {
                var gesehen = new HashSet<Form>();
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && gesehen.Add(f)).ToList())
                        {
                            if (f.GetType().Name == "MessageBoxForm") { meldungen.Add(f.Text); f.Close(); }
                            else if (dialog != null) f.BeginInvoke(new Action(() => dialog(f)));
                            else f.Close();
                        }
                    };
                    timer.Start();
                    try { aktion(); } catch (Exception e) { fehler = e; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert(thread.Join(60000), "UI-Thread hängt");
            if (fehler != null)
                throw new Exception("Fehler im UI-Thread", fehler);
            return meldungen;
        }

        static void Assert(bool ok, string was) { if (!ok) throw new TimeoutException(was); }

        public static void Warte(Func<bool> bedingung, string was)
        {
            var bis = DateTime.Now.AddSeconds(15);
            while (!bedingung() && DateTime.Now < bis)
                Thread.Sleep(200);
            Xunit.Assert.True(bedingung(), was);
        }

        /// <summary>Meldet sich mit einem zweiten Client an (eine AufgabenApi je AppDomain).</summary>
        public static bool KannAnmelden(ushort port, string benutzer, string passwort)
        {
            using (var zweiter = ZweiterClient.Starte(port, null, null))
                return (bool)zweiter.Rufe("Login", benutzer, passwort);
        }
    }
}
