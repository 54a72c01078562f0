/*
 * Reflection helpers that drive client forms from tests. They set the client's static API and
 * settings, read private controls and call event handlers as a click would. They also pump
 * messages until a condition holds and run form code on its own STA thread. Anmelden and
 * NeueAufgabe prepare an admin session and tasks found back by title.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenPlanung;

namespace AufgabenTests.Client
{
    /// <summary>
    /// Bedient die Formulare des Clients auf einem eigenen UI-Thread: Handler und Felder per Reflection,
    /// wie die Klicks des Benutzers sie erreichen.
    /// </summary>
    static class FormTreiber
    {
        /// <summary>
        /// Instance members of any visibility; static members are not found with these flags.
        /// </summary>
        const BindingFlags Alle = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static void SetzeApi(AufgabenApi api) => typeof(Program).GetProperty("AufgabenApi").SetValue(null, api);

        /// <summary>
        /// Returns the old value so callers can restore it; a null wert only reads, so nothing can
        /// be set to null here.
        /// </summary>
        public static object Einstellung(string name, object wert = null)
        {
            var typ = typeof(Program).Assembly.GetType("AufgabenPlanung.Properties.Settings");
            var settings = typ.GetProperty("Default").GetValue(null);
            var alt = typ.GetProperty(name).GetValue(settings);
            if (wert != null)
                typ.GetProperty(name).SetValue(settings, wert);
            return alt;
        }

        /// <summary>
        /// An unknown name makes GetField return null and ends in NullReferenceException; a wrong T
        /// throws InvalidCastException.
        /// </summary>
        public static T Feld<T>(object form, string name) => (T)form.GetType().GetField(name, Alle).GetValue(form);

        /// <summary>Ruft einen Handler mit (sender, args) auf; ohne args mit EventArgs.Empty.</summary>
        public static void Klick(object form, string handler, EventArgs args = null)
        {
            // The form is passed as sender; unwrapping TargetInvocationException lets assertion
            // failures inside the handler reach xUnit directly.
            try { form.GetType().GetMethod(handler, Alle).Invoke(form, new object[] { form, args ?? EventArgs.Empty }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Verarbeitet die Nachrichten des UI-Threads, bis die Bedingung gilt (höchstens sekunden).</summary>
        public static bool Pumpe(Func<bool> bis, int sekunden = 15)
        {
            var ende = DateTime.Now.AddSeconds(sekunden);
            while (!bis() && DateTime.Now < ende)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checked once more after the loop, so a state reached during the last sleep still
            // counts.
            return bis();
        }

        /// <summary>Führt die Aktion auf einem STA-Thread aus und gibt ihren Fehler weiter.</summary>
        public static void AufUi(Action aktion)
        {
            Exception fehler = null;
            var thread = new Thread(() => { try { aktion(); } catch (Exception e) { fehler = e; } });
            // Windows Forms needs an STA thread; a captured exception is rethrown on the test
            // thread as inner exception.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // 120000 ms is two minutes.
            if (!thread.Join(120000))
                throw new TimeoutException("UI-Thread hängt");
            if (fehler != null)
                throw new Exception("Fehler im UI-Thread", fehler);
        }

        public static T Offen<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault();

        public static AufgabenApi Anmelden(ushort port)
        {
            var api = new AufgabenApi("127.0.0.1", port);
            Xunit.Assert.True(api.Login("admin", "admin"));
            SetzeApi(api);
            return api;
        }

        public static Aufgabe NeueAufgabe(AufgabenApi api, string titel, string anGOderU, int anId, DateTime? start = null)
        {
            var status = api.CreateAufgabe(new Aufgabe
            {
                TITEL = titel, AUFGABE_AN_G_ODER_U = anGOderU, AUFGABE_AN_ID = anId, AUFGABE_START = start ?? DateTime.Now.AddHours(-1),
                AUFGABE_FAELLIG = DateTime.Now.AddDays(1), ANLAGE_USERID = api.DieserMitarbeiter.USER_ID, BEARBEITET_USERID = api.DieserMitarbeiter.USER_ID,
            });
            Xunit.Assert.True(status.Status, status.Exception?.ToString());
            // Found by title through a DataTable filter, so titles must be unique and free of
            // single quotes; Single throws otherwise.
            var zeile = api.GetAufgaben(NodeType.VonMirBeauftragt, SubNodeType.Zukünftige).Select($"TITEL = '{titel}'").Single();
            return api.GetAufgabe(Convert.ToInt64(zeile["A_NR"]), true);
        }
    }
}
