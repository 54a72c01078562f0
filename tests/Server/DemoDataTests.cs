using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using AufgabenLibrary;
using Xunit;
using Xunit.Abstractions;

namespace AufgabenTests.Server
{
    public class DemoDataTests
    {
        readonly ITestOutputHelper ausgabe;

        public DemoDataTests(ITestOutputHelper ausgabe)
        {
            this.ausgabe = ausgabe;
        }

        /// <summary>
        /// Die Demodaten leeren die Tabellen, deshalb mit einem eigenen Server statt des gemeinsamen.
        /// </summary>
        [Fact]
        public void Run_FuelltMitarbeiterGruppenUndAufgaben_UndMarkiertKonfiguriert()
        {
            using (var server = new ServerFixture())
            {
                var api = new AufgabenApi("127.0.0.1", server.Port);
                Assert.False(api.IsConfigured);

                // Erst auf der leeren, dann auf der schon konfigurierten Datenbank (meldet sich an, trennt und verbindet neu).
                for (var lauf = 1; lauf <= 2; lauf++)
                {
                    var uhr = Stopwatch.StartNew();
                    // Unter einer Kultur, deren Datumsformat (6/25/2026 2:00:00 PM) die Datenbank nicht liest.
                    var kultur = CultureInfo.CurrentCulture;
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    try
                    {
                        new DemoDataControler(api).Run();
                    }
                    finally
                    {
                        CultureInfo.CurrentCulture = kultur;
                    }

                    ausgabe.WriteLine($"Lauf {lauf}: {uhr.Elapsed.TotalSeconds:0.0} s");
                    Assert.True(api.IsConfigured);
                    Assert.Equal("admin", api.DieserMitarbeiter.USERNAME);
                    Assert.Equal(7, api.MitarbeiterlisteAlle.Count);
                    Assert.Equal(5, api.Arbeitsgruppen.Count);
                    var offeneAufgaben = api.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.Zukünftige, false, true);
                    var offen = offeneAufgaben.Rows.Count;
                    // Die Demo erfasst Zeiten zu mindestens fünf offenen Aufgaben.
                    Assert.True(offeneAufgaben.AsEnumerable().Sum(r => api.GetZeiten(Convert.ToInt64(r["A_NR"])).Rows.Count) >= 5, "Zeiterfassungen der Demo fehlen");
                    // Der Knoten Erledigte zeigt nur begonnene Aufgaben; die Demo erledigt auch welche, die erst später beginnen.
                    Assert.True(api.SendSql("UPDATE AUFGABEN_ERLEDIGT SET AUFGABE_START = CURRENT_TIMESTAMP WHERE AUFGABE_START > CURRENT_TIMESTAMP").Status);
                    var erledigt = api.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.Erledigte, false, true).Rows.Count;
                    Assert.InRange(offen + erledigt, 17, 25);
                    Assert.InRange(erledigt, 2, 3);
                }
                api.Disconnect();
            }
        }
    }
}
