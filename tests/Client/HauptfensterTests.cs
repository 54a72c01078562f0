/*
 * Checks the task tree of the main window against the shared test server. The tests cover which
 * tasks each node lists, how server notifications refill the list and tree, and that an employee
 * is deleted only after every task is handed over. Each test logs in, adds an eight-character
 * unique suffix to its names and turns the tip window off. It drives the form on its own STA
 * thread through AufUi, then restores the setting and disconnects.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AufgabenLibrary.Library;
using AufgabenPlanung;
using Xunit;
using static AufgabenTests.Client.FormTreiber;

namespace AufgabenTests.Client
{
    [Collection("Server")]
    public class HauptfensterTests
    {
        readonly ServerFixture server;

        public HauptfensterTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Searches root nodes and their direct children only, by FullPath joined with a backslash,
        /// e.g. Meine Aufgaben\\Erledigte; deeper or missing nodes give null.
        /// </summary>
        static TreeNode Knoten(TreeView baum, string pfad) =>
            baum.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).FirstOrDefault(n => n.FullPath == pfad);

        /// <summary>
        /// Titles of the rows the main window lists right now, read from its static view.
        /// </summary>
        static string[] Titel() => Aufgabenplanung_Form.view.Cast<DataRowView>().Select(z => (string)z["TITEL"]).ToArray();

        [Fact]
        public void Baum_Zeigt_Eigene_Gruppen_Mitarbeiter_Und_Ihre_Aufgaben()
        {
            var api = Anmelden(server.Port);
            var kennung = Guid.NewGuid().ToString("N").Substring(0, 8);
            api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = "Gruppe " + kennung, GRUPPENCHEF_ID = api.DieserMitarbeiter.USER_ID });
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = "ma" + kennung, PASSWORD = "geheim", EMAIL = kennung + "@test" });
            // New groups and employees reach the client lists later; Pumpe waits up to 15 seconds
            // for both.
            Assert.True(Pumpe(() => api.Arbeitsgruppen["Gruppe " + kennung] != null && api.Mitarbeiterliste["ma" + kennung] != null));
            var gruppe = api.Arbeitsgruppen["Gruppe " + kennung];
            var mitarbeiter = api.Mitarbeiterliste["ma" + kennung];
            NeueAufgabe(api, "Eigene " + kennung, "U", api.DieserMitarbeiter.USER_ID);
            NeueAufgabe(api, "Gruppe " + kennung, "G", gruppe.GRUPPEN_ID);
            NeueAufgabe(api, "Für ma " + kennung, "U", mitarbeiter.USER_ID);

            // Old value kept to restore the setting after the UI thread ends.
            var tipp = Einstellung("ShowTipOfTheDay", false);
            AufUi(() =>
            {
                var form = new Aufgabenplanung_Form();
                form.Show();
                var baum = Feld<TreeView>(form, "tvAufgaben");
                Assert.NotNull(Knoten(baum, "Meine Aufgaben\\Erledigte"));

                // Selecting a node refills the view: the own task is among the others, and the
                // group node lists only this group's task.
                baum.SelectedNode = Knoten(baum, "Meine Aufgaben");
                Assert.Contains("Eigene " + kennung, Titel());
                baum.SelectedNode = Knoten(baum, "Arbeitsgruppen\\Gruppe " + kennung);
                Assert.Equal(new[] { "Gruppe " + kennung }, Titel());
                // Eine neue Aufgabe (AufgabeUpdated vom Server) füllt die Liste des gewählten Knotens neu.
                NeueAufgabe(api, "Danach " + kennung, "G", gruppe.GRUPPEN_ID);
                // Pumpe runs on the UI thread here, so DoEvents lets the form handle the server's
                // notification.
                Assert.True(Pumpe(() => Titel().Contains("Danach " + kennung)), "Liste nach AufgabeUpdated neu gefüllt");
                baum.SelectedNode = Knoten(baum, "Mitarbeiter\\ma" + kennung);
                Assert.Equal(new[] { "Für ma " + kennung }, Titel());

                // Die Wurzel der Mitarbeiter zeigt keine Aufgaben; eine neue Gruppe füllt den Baum neu, die Wahl bleibt.
                baum.SelectedNode = Knoten(baum, "Mitarbeiter");
                Assert.Empty(Titel());
                api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = "Neu " + kennung, GRUPPENCHEF_ID = api.DieserMitarbeiter.USER_ID });
                Assert.True(Pumpe(() => Knoten(baum, "Arbeitsgruppen\\Neu " + kennung) != null), "Baum nach VerwaltungUpdated neu gefüllt");
                // After the rebuild both the tree and the form's static AktuellerNode must still
                // point at Mitarbeiter.
                Assert.Equal("Mitarbeiter", baum.SelectedNode.FullPath);
                Assert.Equal("Mitarbeiter", Aufgabenplanung_Form.AktuellerNode.FullPath);
                form.Close();
            });
            Einstellung("ShowTipOfTheDay", tipp);
            api.Disconnect();
        }

        /// <summary>
        /// Verwaltung > Mitarbeiter löschen für den gewählten Mitarbeiterknoten: ein Abbruch bei der zweiten Aufgabe behält
        /// den Mitarbeiter, sind alle Aufgaben weitergegeben und ist bestätigt, ist er gelöscht.
        /// </summary>
        [Fact]
        public void Mitarbeiter_Loeschen_Erst_Nach_Weitergabe_Aller_Aufgaben()
        {
            var api = Anmelden(server.Port);
            var kennung = Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (var name in new[] { "geht" + kennung, "erbt" + kennung })
                api.CreateMitarbeiter(new Mitarbeiter { USERNAME = name, PASSWORD = "geheim", EMAIL = name + "@test" });
            Assert.True(Pumpe(() => api.Mitarbeiterliste["geht" + kennung] != null && api.Mitarbeiterliste["erbt" + kennung] != null));
            var geht = api.Mitarbeiterliste["geht" + kennung];
            var erbt = api.Mitarbeiterliste["erbt" + kennung];
            // Both tasks belong to the employee being deleted, so deleting needs two handovers.
            var aufgaben = new[] { NeueAufgabe(api, "Erste " + kennung, "U", geht.USER_ID), NeueAufgabe(api, "Zweite " + kennung, "U", geht.USER_ID) };
            // Answers one handover dialog: chooses the heir by the USER_ID in each item's
            // dieserMitarbeiter field, then clicks Zuweisen.
            void GibWeiter(Form dialog)
            {
                var box = Feld<ComboBox>(dialog, "cbMitarbeiter");
                box.SelectedItem = box.Items.Cast<object>().Single(i => DialogTreiber.Feld<Mitarbeiter>(i, "dieserMitarbeiter").USER_ID == erbt.USER_ID);
                Feld<Button>(dialog, "btnZuweisen").PerformClick();
            }

            var tipp = Einstellung("ShowTipOfTheDay", false);
            AufUi(() =>
            {
                using (var treiber = new DialogTreiber())
                {
                    var form = new Aufgabenplanung_Form();
                    form.Show();
                    var baum = Feld<TreeView>(form, "tvAufgaben");
                    baum.SelectedNode = Knoten(baum, "Mitarbeiter\\geht" + kennung);
                    // First attempt: the first task is handed over, the second dialog is closed
                    // without a choice, and the following message is answered.
                    treiber.Dann("Aufgabe_zuweisen", GibWeiter).Dann("Aufgabe_zuweisen", dialog => dialog.Close()).Meldung();
                    Klick(form, "miMitarbeiterLöschen_Click");
                    Assert.Equal("Der Mitarbeiter wurde nicht gelöscht, weil noch nicht alle seine Aufgaben neu zugewiesen sind.", treiber.Meldungen.Single());
                    // Only one task is left now, so one dialog suffices, and the confirmation is
                    // answered with Yes.
                    treiber.Dann("Aufgabe_zuweisen", GibWeiter).Meldung(DialogResult.Yes);
                    Klick(form, "miMitarbeiterLöschen_Click");
                    Assert.True(Pumpe(() => Knoten(baum, "Mitarbeiter\\geht" + kennung) == null), "Mitarbeiter gelöscht");
                    Assert.True(treiber.Fertig);
                    form.Close();
                }
            });
            Einstellung("ShowTipOfTheDay", tipp);
            // Checked on the server: both tasks now belong to the heir.
            Assert.All(aufgaben, a => Assert.Equal(erbt.USER_ID, api.GetAufgabe(a.A_NR).AUFGABE_AN_ID));
            api.Disconnect();
        }

        [Fact]
        public void Zukuenftige_Und_Erledigte_Nur_In_Ihren_Knoten()
        {
            var api = Anmelden(server.Port);
            var kennung = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Starts tomorrow, so it may appear only under Zukünftige.
            NeueAufgabe(api, "Morgen " + kennung, "U", api.DieserMitarbeiter.USER_ID, DateTime.Now.AddDays(1));
            var erledigt = NeueAufgabe(api, "Erledigt " + kennung, "U", api.DieserMitarbeiter.USER_ID);
            erledigt.ERLEDIGT_PROZENT = 100;
            Assert.True(api.UpdateAufgabe(erledigt));
            var tipp = Einstellung("ShowTipOfTheDay", false);
            AufUi(() =>
            {
                var form = new Aufgabenplanung_Form();
                form.Show();
                var baum = Feld<TreeView>(form, "tvAufgaben");
                // The main node lists neither task, Zukünftige the future one, Erledigte the
                // finished one but not the future one.
                baum.SelectedNode = Knoten(baum, "Meine Aufgaben");
                Assert.DoesNotContain("Morgen " + kennung, Titel());
                Assert.DoesNotContain("Erledigt " + kennung, Titel());
                baum.SelectedNode = Knoten(baum, "Meine Aufgaben\\Zukünftige");
                Assert.Contains("Morgen " + kennung, Titel());
                baum.SelectedNode = Knoten(baum, "Meine Aufgaben\\Erledigte");
                Assert.Contains("Erledigt " + kennung, Titel());
                Assert.DoesNotContain("Morgen " + kennung, Titel());
                form.Close();
            });
            Einstellung("ShowTipOfTheDay", tipp);
            api.Disconnect();
        }
    }
}
