using System;
using System.Data;
using System.Linq;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class AufgabenTests
    {
        readonly ServerFixture server;

        public AufgabenTests(ServerFixture server)
        {
            this.server = server;
        }

        AufgabenApi Anmelden()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            return api;
        }

        static string Titel(string name) => name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Legt eine Aufgabe an und gibt sie so zurück, wie der Server sie liest (mit ihrer A_NR).
        /// </summary>
        static Aufgabe Anlegen(AufgabenApi api, string titel, Action<Aufgabe> setze = null)
        {
            var aufgabe = new Aufgabe
            {
                TITEL = titel,
                BESCHREIBUNG = "Beschreibung " + titel,
                ANLAGE_USERID = api.DieserMitarbeiter.USER_ID,
                AUFGABE_AN_G_ODER_U = "U",
                AUFGABE_AN_ID = api.DieserMitarbeiter.USER_ID,
                AUFGABE_START = DateTime.Now.AddDays(-1),
                AUFGABE_FAELLIG = DateTime.Now.AddDays(3),
                AUFGABE_DAUER = 2,
                WICHTIGKEIT = 3,
            };
            setze?.Invoke(aufgabe);
            Assert.True(api.CreateAufgabe(aufgabe));
            var zeile = api.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.Zukünftige).Rows.Cast<DataRow>().Single(r => (string)r["TITEL"] == titel);
            return api.GetAufgabe(Convert.ToInt64(zeile["A_NR"]));
        }

        static long[] Nummern(DataTable tabelle) => tabelle.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["A_NR"])).ToArray();

        [Fact]
        public void Aufgabe_Anlegen_Bearbeiten_Erledigen_Unerledigt_Loeschen_ZweiterClientSiehtJedeAenderung()
        {
            var api = Anmelden();
            using (var zweiter = ZweiterClient.Starte(server.Port, "admin", "admin"))
            {
                var titel = Titel("Bericht");
                var aufgabe = Anlegen(api, titel);
                Assert.Equal(titel, aufgabe.TITEL);
                Assert.Equal("Beschreibung " + titel, aufgabe.BESCHREIBUNG);
                Assert.Equal(api.DieserMitarbeiter.USER_ID, aufgabe.AUFGABE_AN_ID);
                Assert.Equal(2f, aufgabe.AUFGABE_DAUER);
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Anlegen:{titel}"));

                aufgabe.TITEL = titel + " neu";
                aufgabe.ERLEDIGT_PROZENT = 50;
                Assert.True(api.UpdateAufgabe(aufgabe));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Bearbeiten:{titel} neu"));
                var gelesen = api.GetAufgabe(aufgabe.A_NR);
                Assert.Equal(titel + " neu", gelesen.TITEL);
                Assert.Equal(50, gelesen.ERLEDIGT_PROZENT);

                aufgabe.ERLEDIGT_PROZENT = 100;
                Assert.True(api.UpdateAufgabe(aufgabe));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Erledigen:"));
                Assert.False(api.GetAufgabe(aufgabe.A_NR).AUFGABE_EXISTIERT);
                var erledigt = api.GetAufgabe(aufgabe.A_NR, false);
                Assert.True(erledigt.AUFGABE_EXISTIERT);
                Assert.Equal(100, erledigt.ERLEDIGT_PROZENT);
                Assert.Equal(titel + " neu", erledigt.TITEL);

                erledigt.ERLEDIGT_PROZENT = 80;
                Assert.True(api.AufgabeAufUnerledigt(erledigt));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Unerledigt:"));
                Assert.False(api.GetAufgabe(aufgabe.A_NR, false).AUFGABE_EXISTIERT);
                Assert.Equal(80, api.GetAufgabe(aufgabe.A_NR).ERLEDIGT_PROZENT);

                Assert.True(api.DeleteAufgabe(aufgabe));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Löschen:"));
                Assert.False(api.GetAufgabe(aufgabe.A_NR).AUFGABE_EXISTIERT);
                Assert.False(api.GetAufgabe(aufgabe.A_NR, false).AUFGABE_EXISTIERT);
            }
            api.Disconnect();
        }
    }
}
