using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AufgabenLibrary;
using Xunit;

namespace AufgabenTests.Client
{
    /// <summary>
    /// Bedient die Formulare des Clients wie ein Benutzer: ruft ihre Handler auf (wie die Klicks), liest und setzt
    /// ihre Steuerelemente und beantwortet der Reihe nach die modalen Dialoge, die dabei aufgehen.
    /// </summary>
    sealed class DialogTreiber : IDisposable
    {
        const BindingFlags Alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public static readonly Assembly Client = typeof(AufgabenPlanung.Program).Assembly;

        readonly Queue<(string typ, Action<Form> tue)> schritte = new Queue<(string, Action<Form>)>();
        readonly System.Windows.Forms.Timer takt = new System.Windows.Forms.Timer { Interval = 50 };
        public List<string> Meldungen { get; } = new List<string>();

        public DialogTreiber()
        {
            takt.Tick += Takt;
            takt.Start();
        }

        /// <summary>Setzt die Verbindung, die alle Formulare über Program.AufgabenApi nutzen.</summary>
        public static void SetzeApi(AufgabenApi api) => typeof(AufgabenPlanung.Program).GetProperty("AufgabenApi").SetValue(null, api);

        /// <summary>Der nächste modale Dialog dieses Typs (Klassenname) wird mit tue bedient.</summary>
        public DialogTreiber Dann(string typ, Action<Form> tue)
        {
            schritte.Enqueue((typ, tue));
            return this;
        }

        /// <summary>Die nächste MessageBox wird gemerkt (Text) und mit antwort geschlossen.</summary>
        public DialogTreiber Meldung(DialogResult antwort = DialogResult.OK) => Dann("MessageBoxForm", f =>
        {
            Meldungen.Add((string)Feld(f, "msgbox_text"));
            f.DialogResult = antwort;
        });

        DateTime seit = DateTime.Now;
        Exception fehler;

        /// <summary>
        /// Bedient den nächsten Dialog, sobald er offen ist. Ein Fehler darin oder ein modaler Dialog, den nach 15 s kein
        /// Schritt bedient, schließt ihn (statt den Test hängen zu lassen); Dispose meldet den Fehler.
        /// </summary>
        void Takt(object sender, EventArgs e)
        {
            var typ = schritte.Count > 0 ? schritte.Peek().typ : null;
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == typ && f.Visible);
            if (form != null)
            {
                seit = DateTime.Now;
                var tue = schritte.Dequeue().tue;
                // Außerhalb von Tick, damit der Takt in einem Dialog, den der Schritt öffnet, weiterläuft.
                form.BeginInvoke(new Action(() =>
                {
                    try { tue(form); }
                    catch (Exception ex) { fehler = fehler ?? ex; form.Close(); }
                }));
                return;
            }
            var offen = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (offen == null || DateTime.Now - seit < TimeSpan.FromSeconds(15))
                return;
            fehler = fehler ?? new InvalidOperationException("Unbedienter Dialog: " + offen.GetType().Name + " " + offen.Text);
            seit = DateTime.Now;
            offen.Close();
        }

        public bool Fertig => schritte.Count == 0;

        public void Dispose()
        {
            takt.Dispose();
            if (fehler != null)
                throw new InvalidOperationException("Fehler in einem Dialog", fehler);
        }

        public static object Feld(object objekt, string name)
        {
            for (var typ = objekt.GetType(); typ != null; typ = typ.BaseType)
            {
                var feld = typ.GetField(name, Alle);
                if (feld != null)
                    return feld.GetValue(objekt);
                var eigenschaft = typ.GetProperty(name, Alle);
                if (eigenschaft != null)
                    return eigenschaft.GetValue(objekt);
            }
            throw new MissingFieldException(objekt.GetType().Name, name);
        }

        public static T Feld<T>(object objekt, string name) => (T)Feld(objekt, name);

        /// <summary>Ruft einen Handler (oder eine andere Methode) des Formulars auf, wie es ein Klick tut.</summary>
        public static object Rufe(object objekt, string methode, params object[] argumente)
        {
            var m = objekt.GetType().GetMethod(methode, Alle);
            try
            {
                return m.Invoke(objekt, m.GetParameters().Length == 2 && argumente.Length == 0 ? new object[] { objekt, EventArgs.Empty } : argumente);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Ein Text der Sprachressourcen des Clients (Klasse in AufgabenPlanung.Sprachen) in der aktuellen Kultur.</summary>
        public static string Sprache(string klasse, string name) =>
            (string)Client.GetType("AufgabenPlanung.Sprachen." + klasse).GetProperty(name, Alle).GetValue(null);

        /// <summary>Die Einstellungen des Clients (Properties.Settings.Default).</summary>
        public static System.Configuration.ApplicationSettingsBase ClientEinstellungen =>
            (System.Configuration.ApplicationSettingsBase)Client.GetType("AufgabenPlanung.Properties.Settings").GetProperty("Default", Alle).GetValue(null);

        /// <summary>Wartet und verarbeitet dabei die Nachrichten der Oberfläche (Invoke der Formulare aus der NachrichtenQueue).</summary>
        public static void Warte(Func<bool> bedingung, string was)
        {
            var bis = DateTime.Now.AddSeconds(20);
            while (!bedingung() && DateTime.Now < bis)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(bedingung(), was);
        }
    }
}
