/*
 * Checks that comments written with InsertKommentar come back from GetKommentare, both for the
 * logged-in user's task list and for a group. It also checks that writing a comment needs a login.
 * NeueAufgabe creates the task each test comments on and recovers its number through its unique
 * title.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class KommentarTests
    {
        /// <summary>
        /// This is the shared server from the "Server" collection; only its Port is used.
        /// </summary>
        readonly ServerFixture server;

        public KommentarTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Legt eine Aufgabe für den angemeldeten Mitarbeiter an und gibt ihre A_NR zurück (über die Titelsuche).
        /// </summary>
        internal static long NeueAufgabe(AufgabenApi api, string titel, int gruppe = 0)
        {
            // Without a group, the task is assigned to the logged-in user ("U"); with a positive
            // group ID, it goes to that group ("G").
            var aufgabe = new Aufgabe
            {
                TITEL = titel,
                ANLAGE_USERID = api.DieserMitarbeiter.USER_ID,
                AUFGABE_AN_ID = gruppe > 0 ? gruppe : api.DieserMitarbeiter.USER_ID,
                AUFGABE_AN_G_ODER_U = gruppe > 0 ? "G" : "U",
                AUFGABE_START = DateTime.Now.AddHours(-1),
                AUFGABE_FAELLIG = DateTime.Now.AddDays(1),
                AUFGABE_DAUER = 1,
                WICHTIGKEIT = 3,
            };
            Assert.True(api.CreateAufgabe(aufgabe).Status);
            // Single fails if the title is found zero or several times, so callers pass titles
            // made unique with a Guid.
            return api.GetAufgabenIdByTitel(titel, false).AsEnumerable().Select(r => Convert.ToInt64(r["A_NR"])).Single();
        }

        [Fact]
        public void InsertKommentar_ErscheintInGetKommentare()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var titel = "Kommentar " + Guid.NewGuid().ToString("N");
            var A_NR = NeueAufgabe(api, titel);

            var status = api.InsertKommentar(new Kommentar { A_NR = A_NR, USER_ID = api.DieserMitarbeiter.USER_ID, KOMMENTAR = "Erster Kommentar" });

            // The exception text, if there is one, becomes the failure message.
            Assert.True(status.Status, status.Exception?.ToString());
            // Takes the comments of all tasks under MeineAufgaben, narrowed to this test's task.
            var zeilen = api.GetKommentare(NodeType.MeineAufgaben, SubNodeType.KeinSubNode).AsEnumerable().Where(r => Convert.ToInt64(r["A_NR"]) == A_NR).ToList();
            Assert.Single(zeilen);
            Assert.Equal("Erster Kommentar", zeilen[0]["KOMMENTAR"]);
            // PERS_N_NR holds the ID of the user who wrote the comment.
            Assert.Equal(api.DieserMitarbeiter.USER_ID, Convert.ToInt32(zeilen[0]["PERS_N_NR"]));
            api.Disconnect();
        }

        [Fact]
        public void GetKommentare_FuerEineGruppe_UndOhneLogin()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            // Checked before Login, so the call must throw.
            Assert.Throws<LoginRequiredException>(() => api.InsertKommentar(new Kommentar { A_NR = 1, KOMMENTAR = "ohne Login" }));
            Assert.True(api.Login("admin", "admin"));
            var name = "Kommentargruppe " + Guid.NewGuid().ToString("N");
            api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = name, GRUPPENCHEF_ID = api.DieserMitarbeiter.USER_ID, GRUPPENCHEF_NAME = "admin" });
            // Polls every 100 ms for up to 10 seconds until the new group appears; Single below
            // fails if it never does.
            var bis = DateTime.Now.AddSeconds(10);
            while (!api.Arbeitsgruppen.Any(g => g.GRUPPEN_NAME == name) && DateTime.Now < bis)
                Thread.Sleep(100);
            var gruppe = api.Arbeitsgruppen.Single(g => g.GRUPPEN_NAME == name).GRUPPEN_ID;
            var A_NR = NeueAufgabe(api, name, gruppe);

            Assert.True(api.InsertKommentar(new Kommentar { A_NR = A_NR, USER_ID = api.DieserMitarbeiter.USER_ID, KOMMENTAR = "Gruppenkommentar" }).Status);

            // The group is new, so its only comment is the one just written.
            Assert.Equal(new[] { "Gruppenkommentar" }, api.GetKommentare(gruppe, SubNodeType.KeinSubNode).AsEnumerable().Select(r => r["KOMMENTAR"]).ToArray());
            // The task is still open, so the group's completed node has no comments.
            Assert.Empty(api.GetKommentare(gruppe, SubNodeType.Erledigte).Rows);
            api.Disconnect();
        }
    }
}
