/*
 * Resets a task database through an AufgabenApi connection and fills it with random demo users,
 * groups, memberships, tasks, progress values and time records. Run drives the whole sequence. It
 * clears the ISCONFIGURED flag if it is set, deletes the rows of the listed tables and restarts
 * the listed sequences, then creates data and sets the flag back to 1 at the end. Each creation
 * step reads what the step before it wrote, through api.Mitarbeiterliste, api.Arbeitsgruppen,
 * api.randomUser and api.randomGruppe, so the order of calls in Run has to be kept. Names, group
 * names and titles come from fixed pools, and task descriptions come from a dictionary keyed by
 * exact title text. Outcomes are printed as [SUCCESS] or [ERROR] console lines rather than
 * returned to the caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using AufgabenLibrary.Library;

namespace AufgabenLibrary
{
    /// <summary>
    /// An instance is meant for one Run call. Run refills dict with Dictionary.Add, which throws
    /// ArgumentException for a key that is already present, so a second Run on the same object
    /// fails in createDictionary.
    /// </summary>
    public class DemoDataControler
    {
        #region private Fields

        /// <summary>
        /// Connection used for every SQL statement and entity call. Its login and connection state
        /// are changed by Run itself.
        /// </summary>
        private readonly AufgabenApi api;
        /// <summary>
        /// Eight surnames. createUser draws five of them, and each drawn name becomes the username,
        /// the password and the local part of the email.
        /// </summary>
        private readonly List<string> namePool = new List<string>(new string[]{ 
            "Maur", "Boehm", "Lehmann", "Nacht", "Weber", "Luft", "Schroder", "Gerber"
        });
        /// <summary>
        /// Six group names. createGroups draws five of them, so one name is left out on each run.
        /// </summary>
        private readonly List<string> groupPool = new List<string>(new string[]
        {
            "Programmierung", "Design", "Kundeservice", "Technik", "Vertrieb", "Lager"
        });
        /// <summary>
        /// 34 titles. createTasks takes a shuffled copy of the whole pool and reads it front to
        /// back, one title per created task.
        /// </summary>
        private readonly List<string> titlePool = new List<string>(new string[]{
            "Server Log überprüfen","Website Status nachschauen",
            "Bestellungen verarbeiten","Probleme in der Software beheben",
            "Messe vorbereiten", "Meeting vorbereiten","Datenbank überprüfen",
            "Optimierung der Sofware","Dokumente archivieren","Updates aufspielen",
            "Preisliste überarbeiten","Foto Bearbeitung","Auftrag Nr.: 1234 überprüfen",
            "Paket abschicken","Bitte Email Postfach überprüfen","Lieferung im Lager einscannen",
            "Lieferung: 9876 versenden","Rücksprache mit Produzent halten","Arbeitsplatz reinigen",
            "Funktionalität der Website überprüfen","Verfahrensanweisung in interner Wiki überprüfen",
            "Update 3.0 für die Aufgabenplanung installieren","AufgabenServer konfigurieren",
            "AufgabenServer Log überprüfen","Neuen Mitarbeiter in die Aufgabenplanung eintragen",
            "Neue Artikel im Shop registrieren","ZPÜ vorbereiten","Mit dem Finanzamt Rücksprache halten",
            "Großauftrag mit Chef besprechen","Reinigung der Arbeitsgeräte",
            "Reinigung der Küche","Neue Festplatte in Computer einbauen",
            "Server neustarten","Computer aufräumen"
        });
        /// <summary>
        /// Maps a title to its description and is filled by createDictionary. A key must match a
        /// titlePool entry character for character, otherwise a task with that title gets no
        /// BESCHREIBUNG.
        /// </summary>
        private readonly Dictionary<string, string> dict = new Dictionary<string, string>();
        /// <summary>
        /// Tables emptied by truncateTables, one DELETE statement each, in array order.
        /// </summary>
        private readonly string[] truncationTables = new string[]
        {
            "AUFGABEN",
            "AUFGABEN_ERLEDIGT",
            "AUFGABEN_ZEIT",
            "KOMMENTARE",
            "KUNDEN",
            "PERSONAL",
            "PERSONALGRUPPEN",
            "PUNKTE_VERLAUF",
            "P_2_PG",
        };

        /// <summary>
        /// Sequences restarted by clearSequences, one ALTER SEQUENCE statement each, in array
        /// order.
        /// </summary>
        private readonly string[] sequences = new string[]
        {
            "GEN_AUFGABEN_ID",
            "GEN_AUFGABEN_ZEIT_ID",
            "GEN_KOMMENTARE_ID",
            "GEN_PERSONALGRUPPEN_ID",
            "GEN_PERSONAL_ID",
            "GEN_PROJEKTE_ID",
            "GEN_PROJEKT_AUFGABEN_ID",
            "GEN_PROJEKT_ID",
            "GEN_PUNKTE_VERLAUF_ID",
            "GEN_ZEITEN_ID"
        };

        #endregion

        #region Konstruktor

        /// <summary>
        /// Only stores the API and opens nothing. Run returns at once unless the caller has already
        /// connected it.
        /// </summary>
        public DemoDataControler(AufgabenApi newApi)
        {
            this.api = newApi;
        }

        #endregion

        #region public functions

        /// <summary>
        /// Returns without any output when api.IsConnected is false. Every other path ends with the
        /// finished message, including paths where a step failed.
        /// </summary>
        public void Run()
        {
            if(!api.IsConnected)
            {
                return;
            }
            // Must run before createTasks, which looks titles up in dict.
            createDictionary();
            // When the database is marked as configured, the code first logs in: domain login,
            // then the admin account as a fallback. It then sets ISCONFIGURED to 0 and reconnects
            // with timeout 3000 before anything is deleted.
            if(api.IsConfigured)
            {
                if(!api.DomainLogin())
                {
                    api.Login("admin", "admin");
                }
                // The flag stays 0 from here on. Only the successful path below sets it back to 1,
                // so a run that fails or stops early leaves the database marked as unconfigured.
                changeConfigurationState(IsConfigured: false);
                api.Disconnect();
                api.Connect(timeout: 3000);
            }
            // && short-circuits. If any DELETE fails, clearSequences is not called and no data is
            // created. truncateTables itself still tries every table before it returns false.
            if(truncateTables() && clearSequences())
            {
                System.Threading.Thread.Sleep(200);
                // Creates the admin account that the next line logs in with. Its return value is
                // ignored, and the login result serves as the check.
                createUser();
                if (api.Login("admin", "admin"))
                {
                    Console.WriteLine("Login as admin Successful");
                    // Groups must exist before assertToGroup draws from api.Arbeitsgruppen and
                    // before the type 5 tasks pick a group.
                    createGroups();
                    System.Threading.Thread.Sleep(1000);
                    assertToGroup();
                    System.Threading.Thread.Sleep(200);
                    // Runs after the memberships and after users exist, since every task draws its
                    // creator and its assignee from the users.
                    createTasks();
                    // Reached only after a successful admin login, so this is the one place that
                    // marks the database as configured again.
                    changeConfigurationState(IsConfigured: true);
                }
                else
                {
                    // On this path no groups, memberships or tasks are created, and ISCONFIGURED
                    // stays 0.
                    Console.WriteLine("Login as admin failed!");
                }
            }
            Console.WriteLine("Demo Data creation finished!");
        }

        #endregion

        #region private Tasks

        /// <summary>
        /// Adds descriptions for 27 of the 34 pool titles. Tasks drawing one of the other seven
        /// titles keep an unset BESCHREIBUNG.
        /// </summary>
        private void createDictionary()
        {
            dict.Add("Website Status nachschauen", 
                     "Bitte den Serverstatus nachschauen:\n\nWebsite: http://www.ixnotor.example");
            dict.Add("Server Log überprüfen",
                     "Server Log unter C:\\Server\\IxnotorAufgabenServer\\log nach Fehlern überprüfen");
            dict.Add("Bestellungen verarbeiten",
                     "Aktuell offene Bestellungen auf http://www.ixnotor.example bearbeiten");
            dict.Add("Messe vorbereiten", 
                     "-Test Produkte einpacken\n-LKW einräumen\n-Banner einpacken\n-Flyer zu http://www.ixnotor.example einpacken");
            dict.Add("Meeting vorbereiten",
                     "-Teilnehmer Liste ertellen\n-Präsentation vorbereiten\n-Teilnehmer informieren");
            dict.Add("Datenbank überprüfen",
                     "Shop Datenbank auf Fehlerhafte einträge überprüfen");
            dict.Add("Auftrag Nr.: 1234 überprüfen",
                     "Extra Anweisungen in der Bestellung sind unklar\n\nRücksprache mit dem Kunden halten und Problem lösen");
            dict.Add("Rücksprache mit Produzent halten",
                     "Informationen erfragen, wie wir das Produkt in unserem Shop: http://ixnotor.example anbieten können");
            dict.Add("Funktionalität der Website überprüfen",
                     "überprüfen ob alle Features auf http://www.ixnotor.example funktionieren");
            dict.Add("Verfahrensanweisung in interner Wiki überprüfen",
                     "Eventuell Verfahrensanweisungen erweitern, sollten diese nichtmehr aktuell sein");
            dict.Add("Server neustarten",
                     "Ein Problem wurde behoben\nNeustart ist erforderlich");
            dict.Add("Neue Artikel im Shop registrieren",
                     "Wir haben die neuen Artikel jetzt im Lager\nBitte im Shop registrieren");
            dict.Add("Reinigung der Arbeitsgeräte",
                     "Müssen gereinigt werden!");
            dict.Add("Lieferung im Lager einscannen",
                     "Die neue Lieferung ist eingetroffen!\n\nBitte im Lager einscannen, sodass unsere Bestände up-to-date sind");
            dict.Add("ZPÜ vorbereiten",
                     "Evtl. schonmal Dokumente raussuchen");
            dict.Add("Neuen Mitarbeiter in die Aufgabenplanung eintragen",
                     "Wir haben jetzt für 5 Tage einen Praktikanten\nBitte eben einen neuen Benutzer in der Aufgabenplanung anlegen");
            dict.Add("Dokumente archivieren",
                     "Wir haben noch Rechnungen die noch nicht archiviert sind\nBitte archivieren, sonst machen die uns später Probleme");
            dict.Add("Lieferung: 9876 versenden",
                     "Pakete sind soweit fertig, bitte den Versand einleiten");
            dict.Add("Preisliste überarbeiten",
                     "Bitte einmal die Preise im Shop bearbeiten\nDie neue Liste liegt beim Chef");
            dict.Add("Paket abschicken",
                     "Werbepaket mit einigen Samples an den Kunden schicken");
            dict.Add("Neue Festplatte in Computer einbauen",
                     "Arbeitsplatz 17 hat eine defekte Festplatte eingebaut\nBitte austauschen");
            dict.Add("Computer aufräumen",
                     "Den Computer aufräumen und aufgeräumt halten!");
            dict.Add("Update 3.0 für die Aufgabenplanung installieren",
                     "Das neue Update für die Aufgabenplanung ist da\nAuf dem Server nach Updates suchen und dann installieren");
            dict.Add("Probleme in der Software beheben",
                     "Eines unserer Programme produziert im Moment noch Fehler\nBitte beheben");
            dict.Add("Updates aufspielen",
                     "Es sind für diverse Programme neue Updates verfügbar\nEinmal überprüfen und ggf. updaten");
            dict.Add("Großauftrag mit Chef besprechen",
                     "Wir haben einen neuen Großauftrag (NR. 4567)\nBitte einmal mit dem Chef die Preise besprechen");
            dict.Add("Arbeitsplatz reinigen",
                     "Die Arbeitsplätze sollen sauber sein\nAlles andere ist unhygienisch");
        }

        /// <summary>
        /// Writes 1 for true and 0 for false into the ISCONFIGURED row of KONFIGURATION. It returns
        /// whether the statement succeeded, and Run ignores that result. The log text says "Reset"
        /// in both directions.
        /// </summary>
        private bool changeConfigurationState(bool IsConfigured)
        {
            var configured = 0;
            if(IsConfigured)
            {
                configured = 1;
            }
            // configured is an int, so the interpolation produces a bare 0 or 1 in the SQL text.
            var sm = api.SendSql($"UPDATE KONFIGURATION SET KEY_VALUE = {configured} WHERE KEY_NAME ='ISCONFIGURED'");
            if(sm.Status)
            {
                Console.WriteLine($"[SUCCESS] Reset Configuration State");
                return true;
            }
            else
            {
                Console.WriteLine($"[ERROR] Reseting Configuration State  ({sm.StatusCode}) : {sm.Exception}");
                return false;
            }
        }

        /// <summary>
        /// Removes all rows from each listed table with DELETE FROM. A failure is logged and
        /// remembered but does not stop the loop, so later tables are still tried. The result is
        /// true only if every statement succeeded, and with an empty array it would be true.
        /// </summary>
        private bool truncateTables()
        {
            bool returnValue = true;

            foreach(var table in truncationTables)
            {
                var sm = api.SendSql($"DELETE FROM {table}");
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Truncate {table}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Truncate {table} ({sm.StatusCode}) : {sm.Exception}");
                    returnValue = false;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Restarts each listed sequence WITH 0. Like truncateTables, it tries every entry and
        /// returns false if any one statement failed.
        /// </summary>
        private bool clearSequences()
        {
            var returnValue = true;

            foreach(var sequence in sequences)
            {
                var sm = api.SendSql($"ALTER SEQUENCE {sequence} RESTART WITH 0");
                if(sm.Status == true)
                {
                    Console.WriteLine($"[SUCCESS] Sequence Reset {sequence}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Sequence Reset  {sequence} ({sm.StatusCode}) : { sm.Exception}");
                    returnValue = false;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Creates two fixed admin accounts and five accounts from namePool, then gives every
        /// account in api.Mitarbeiterliste new limits and an hourly wage. Results of
        /// CreateMitarbeiter and UpdateMitarbeiter are not checked, and the method always returns
        /// true.
        /// </summary>
        private bool createUser()
        {
            // This account's credentials are the ones Run passes to api.Login afterwards.
            var user = new Mitarbeiter();
            user.USERNAME = "admin";
            user.PASSWORD = "admin";
            user.EMAIL = "admin@localhost";
            user.IsActive = true;
            user.IsAdmin = true;
            // 00 is just the int literal 0. The loop below overwrites both limits for all listed
            // accounts anyway.
            user.MAX_AUFGABEN = 00;
            user.MAX_STUNDEN = 00;
            user.STUNDENLOHN = 10;
            api.CreateMitarbeiter(user);
            user = new Mitarbeiter();
            // Second admin account, named after Environment.UserName of the running process, with
            // an empty password and no EMAIL set.
            user.USERNAME = Environment.UserName;
            user.PASSWORD = "";
            user.IsActive = true;
            user.IsAdmin = true;
            user.MAX_AUFGABEN = 00;
            user.MAX_STUNDEN = 00;
            api.CreateMitarbeiter(user);
            var createdCount = 0;
            // Five of the eight pool names, in the order GetRandomElements returns them.
            foreach(var name in namePool.GetRandomElements(5))
            {
                user = new Mitarbeiter();
                user.USERNAME = name;
                user.PASSWORD = name;
                user.EMAIL = $"{name}@localhost";
                // createdCount is 0 only in the first iteration, so exactly the first drawn name
                // becomes an admin.
                user.IsAdmin = createdCount == 0;
                api.CreateMitarbeiter(user);
                Console.WriteLine("Created User: " + name);
                createdCount += 1;
                System.Threading.Thread.Sleep(1000);
            }

            var random = new Random();
            // After the loop createdCount is 5, so every listed user, including admin, gets random
            // limits. Random.Next has an exclusive upper bound, so both limits fall in 2..19.
            foreach(var user_ in api.Mitarbeiterliste)
            {
                user_.MAX_AUFGABEN = createdCount == 0 ? 0 : random.Next(2, 20);
                user_.MAX_STUNDEN = createdCount == 0 ? 0 : random.Next(2, 20);
                // All listed accounts end up with wage 10, including those created above without
                // one.
                user_.STUNDENLOHN = 10;
                api.UpdateMitarbeiter(user_);
                System.Threading.Thread.Sleep(200);
            }            

            return true;
        }

        /// <summary>
        /// Creates five groups from groupPool. Each chef comes from a separate
        /// api.randomUser("admin") call, so nothing here stops one user from leading several
        /// groups. Always returns true.
        /// </summary>
        private bool createGroups()
        {
            foreach(var name in groupPool.GetRandomElements(5))
            {
                var group = new Arbeitsgruppe();
                var chef = api.randomUser("admin");
                // The group stores both the chef's id and the chef's name, taken from the same
                // user object.
                group.GRUPPENCHEF_ID = chef.USER_ID;
                group.GRUPPENCHEF_NAME = chef.USERNAME;
                group.GRUPPEN_NAME = name;
                api.CreateArbeitsgruppe(group);
                Console.WriteLine($"Created Group {name}, Chef: {chef.USERNAME}");
                System.Threading.Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// For each user in api.Mitarbeiterliste, draws three groups from api.Arbeitsgruppen and
        /// saves them with one MitarbeiterGruppenZuweisen call per user. It relies on createGroups
        /// having run first, otherwise there are no groups to draw. Always returns true.
        /// </summary>
        private bool assertToGroup()
        {
            foreach(var user in api.Mitarbeiterliste)
            {
                foreach(var group in api.Arbeitsgruppen.GetRandomElements(3))
                {
                    // Appends to the membership list the user object already holds and does not
                    // replace it.
                    user.GruppenMitgliedschaften.Add(group.GRUPPEN_ID);
                    Console.WriteLine($"Assigning {user.USERNAME} to {group.GRUPPEN_NAME}");
                }
                api.MitarbeiterGruppenZuweisen(user);
                System.Threading.Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// Builds tasks in six batches that differ in date pattern and assignee kind, then reads
        /// tasks back to mark some as done and to give others a progress value and a time record.
        /// Batches 1, 2 and 6 end in the future, batches 3 and 4 end in the past, and batch 5 picks
        /// either way per task and assigns a group. Every result is only logged, and the method
        /// returns true.
        /// </summary>
        private bool createTasks()
        {

            var random = new Random();
            // A shuffled copy of all titles, shared by all six batches through titlePos.
            var titleFull = titlePool.GetRandomElements(titlePool.Count);
            // Advanced once per task and never reset. The batches together read at most 4 + 2 + 2
            // + 4 + 4 + 9 = 25 positions.
            var titlePos = 0;
            Console.WriteLine("Aufgaben Type 1");
            // The upper bound of Random.Next is exclusive, so this batch has 3 or 4 tasks.
            var taskCount = random.Next(3, 5);
            for (int i = 0; i < taskCount; i++)
            {
                var task = new Aufgabe();
                var dateEnd = DateTime.Now;
                // Due date lies 1 to 4 days, 1 to 5 hours and 1 to 9 minutes after now.
                dateEnd = dateEnd.AddDays(random.Next(1, 5));
                dateEnd = dateEnd.AddHours(random.Next(1, 6));
                var endDate = dateEnd.AddMinutes(random.Next(1, 10));
                // The TimeSpan is days, hours, minutes, seconds: 1 to 6 days, 1 to 2 hours, 1 to
                // 29 minutes and 1 to 39 seconds before the due date. For example, due in 2 d 3 h
                // 5 min minus 4 d 1 h 10 min 20 s puts the start 1 d 22 h 5 min 20 s before now.
                // The start can therefore fall in the past or the future.
                task.AUFGABE_START = endDate
                    .Subtract(new TimeSpan(random.Next(1, 7),
                                           random.Next(1, 3),
                                           random.Next(1, 30),
                                           random.Next(1, 40)));
                task.AUFGABE_FAELLIG = endDate;
                // Creator and assignee come from separate draws, so they can be the same user or
                // different users.
                task.ANLAGE_USERID = api.randomUser("admin").USER_ID;
                task.AUFGABE_AN_ID = api.randomUser("admin").USER_ID;
                // Importance from 1 to 5.
                task.WICHTIGKEIT = random.Next(1, 6);
                task.AUFGABE_DAUER = Erweiterung.GetRandomNumber(.5, 5);
                task.TITEL = titleFull[titlePos];
                // Titles without an entry in dict leave BESCHREIBUNG unset.
                if (dict.ContainsKey(task.TITEL))
                {
                    task.BESCHREIBUNG = dict[task.TITEL];
                }

                titlePos += 1;
                var sm = api.CreateAufgabe(task);
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Created new Aufgabe for {task.ANLAGE_USERID}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error creating Aufgabe for " +
                                      $"{task.ANLAGE_USERID} ({sm.StatusCode}): {sm.Exception}");
                }
            }

            System.Threading.Thread.Sleep(200);

            Console.WriteLine("Aufgaben Type 2");
            // Random.Next(2, 3) always returns 2, so this batch has exactly two tasks, built like
            // batch 1.
            taskCount = random.Next(2, 3);
            for (int i = 0; i < taskCount; i++)
            {
                var task = new Aufgabe();
                var dateEnd = DateTime.Now;
                dateEnd = dateEnd.AddDays(random.Next(1, 5));
                dateEnd = dateEnd.AddHours(random.Next(1, 6));
                var endDate = dateEnd.AddMinutes(random.Next(1, 10));
                task.AUFGABE_START = endDate
                    .Subtract(new TimeSpan(random.Next(1, 7),
                                           random.Next(1, 3),
                                           random.Next(1, 30),
                                           random.Next(1, 40)));
                task.AUFGABE_FAELLIG = endDate;
                task.ANLAGE_USERID = api.randomUser("admin").USER_ID;
                task.AUFGABE_AN_ID = api.randomUser("admin").USER_ID;
                task.WICHTIGKEIT = random.Next(1, 6);
                task.AUFGABE_DAUER = Erweiterung.GetRandomNumber(.5, 5);
                task.TITEL = titleFull[titlePos];
                if (dict.ContainsKey(task.TITEL))
                {
                    task.BESCHREIBUNG = dict[task.TITEL];
                }

                titlePos += 1;
                var sm = api.CreateAufgabe(task);
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Created new Aufgabe for {task.ANLAGE_USERID}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error creating Aufgabe for " +
                                      $"{task.ANLAGE_USERID} ({sm.StatusCode}): {sm.Exception}");
                }
            }

            System.Threading.Thread.Sleep(200);

            Console.WriteLine("Aufgaben Type 3");
            // One or two tasks that are already overdue.
            taskCount = random.Next(1, 3);
            for (var i = 0; i < taskCount; i++)
            {
                var task = new Aufgabe();
                var tmpEnddate = DateTime.Now;
                // The due date is a random span before now, and the start is a second such span
                // before that, so both lie in the past.
                var endDate = tmpEnddate.Subtract(new TimeSpan(random.Next(1, 7),
                                                               random.Next(1, 3),
                                                               random.Next(1, 30),
                                                               random.Next(1, 40)));
                task.AUFGABE_FAELLIG = endDate;
                task.AUFGABE_START = endDate.Subtract(new TimeSpan(random.Next(1, 7),
                                                                   random.Next(1, 3),
                                                                   random.Next(1, 30),
                                                                   random.Next(1, 40)));
                task.ANLAGE_USERID = api.randomUser("admin").USER_ID;
                task.AUFGABE_AN_ID = api.randomUser("admin").USER_ID;
                task.WICHTIGKEIT = random.Next(1, 6);
                task.AUFGABE_DAUER = Erweiterung.GetRandomNumber(.5, 5);
                task.TITEL = titleFull[titlePos];
                if (dict.ContainsKey(task.TITEL))
                {
                    task.BESCHREIBUNG = dict[task.TITEL];
                }

                titlePos += 1;
                var sm = api.CreateAufgabe(task);
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Created new Aufgabe for {task.ANLAGE_USERID}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error creating Aufgabe for " +
                                      $"{task.ANLAGE_USERID} ({sm.StatusCode}): {sm.Exception}");
                }
            }

            System.Threading.Thread.Sleep(200);

            Console.WriteLine("Aufgaben Type 4");
            // Two to four tasks with the same past-due pattern as batch 3.
            taskCount = random.Next(2, 5);
            for (var i = 0; i < taskCount; i++)
            {
                var task = new Aufgabe();
                var tmpEnddate = DateTime.Now;
                var endDate = tmpEnddate.Subtract(new TimeSpan(random.Next(1, 7),
                                                               random.Next(1, 3),
                                                               random.Next(1, 30),
                                                               random.Next(1, 40)));
                task.AUFGABE_FAELLIG = endDate;
                task.AUFGABE_START = endDate.Subtract(new TimeSpan(random.Next(1, 7),
                                                                   random.Next(1, 3),
                                                                   random.Next(1, 30),
                                                                   random.Next(1, 40)));
                task.ANLAGE_USERID = api.randomUser("admin").USER_ID;
                task.AUFGABE_AN_ID = api.randomUser("admin").USER_ID;
                task.WICHTIGKEIT = random.Next(1, 6);
                task.AUFGABE_DAUER = Erweiterung.GetRandomNumber(.5, 5);
                task.TITEL = titleFull[titlePos];
                if(dict.ContainsKey(task.TITEL))
                {
                    task.BESCHREIBUNG = dict[task.TITEL];
                }

                titlePos += 1;
                var sm = api.CreateAufgabe(task);
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Created new Aufgabe for {task.ANLAGE_USERID}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error creating Aufgabe for " +
                                      $"{task.ANLAGE_USERID} ({sm.StatusCode}): {sm.Exception}");
                }
            }

            System.Threading.Thread.Sleep(200);

            Console.WriteLine("Aufgaben Type 5");
            // Two to four tasks assigned to groups instead of users.
            taskCount = random.Next(2, 5);
            for (var i = 0; i < taskCount; i++)
            {
                var task = new Aufgabe();
                DateTime start, end;
                // Coin flip per task. 0 gives past dates like batch 3, and 1 gives a due date 1 to
                // 2 days, 1 to 5 hours and 1 to 9 minutes ahead, with the start a random span
                // before it.
                if(random.Next(0,2) == 0)
                {
                    var tmpEnddate = DateTime.Now;
                    end = tmpEnddate.Subtract(new TimeSpan(random.Next(1, 7),
                                                               random.Next(1, 3),
                                                               random.Next(1, 30),
                                                               random.Next(1, 40)));
                    start = end.Subtract(new TimeSpan(random.Next(1, 7),
                                                           random.Next(1, 3),
                                                           random.Next(1, 30),
                                                           random.Next(1, 40)));
                }
                else
                {
                    var tmpEnddate = DateTime.Now;
                    tmpEnddate = tmpEnddate.AddDays(random.Next(1, 3));
                    tmpEnddate = tmpEnddate.AddHours(random.Next(1, 6));
                    end = tmpEnddate.AddMinutes(random.Next(1, 10));
                    start = end.Subtract(new TimeSpan(random.Next(1, 7),
                                                           random.Next(1, 3),
                                                           random.Next(1, 30),
                                                           random.Next(1, 40)));
                }
                task.AUFGABE_FAELLIG = end;
                task.AUFGABE_START = start;
                task.ANLAGE_USERID = api.randomUser("admin").USER_ID;
                // Here AUFGABE_AN_ID holds a group id, paired with AUFGABE_AN_G_ODER_U = "G"
                // below. The other batches leave that field unset and put a user id here.
                task.AUFGABE_AN_ID = api.randomGruppe().GRUPPEN_ID;
                // Importance from 1 to 4 in this batch and the next, against 1 to 5 in the first
                // four batches.
                task.WICHTIGKEIT = random.Next(1, 5);
                task.AUFGABE_AN_G_ODER_U = "G";
                task.AUFGABE_DAUER = Erweiterung.GetRandomNumber(.5, 5);
                task.TITEL = titleFull[titlePos];
                if (dict.ContainsKey(task.TITEL))
                {
                    task.BESCHREIBUNG = dict[task.TITEL];
                }

                titlePos += 1;
                var sm = api.CreateAufgabe(task);
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Created new Aufgabe for Group {task.AUFGABE_AN_ID}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error creating Aufgabe for Group " +
                                      $"{task.AUFGABE_AN_ID} ({sm.StatusCode}): {sm.Exception}");
                }
            }

            System.Threading.Thread.Sleep(200);

            Console.WriteLine("Aufgaben Type 6");
            // The bound is drawn again at every check. It is at least 7, so the first seven checks
            // always pass, and at most 9, so the loop runs 7 to 9 times.
            for (var i = 0; i < random.Next(7,10); i++)
            {
                var task = new Aufgabe();
                DateTime start, end;

                var endBase = DateTime.Now;
                // Due date 7 to 13 days, 1 to 5 hours and 1 to 9 minutes ahead.
                endBase = endBase.AddDays(random.Next(7, 14));
                endBase = endBase.AddHours(random.Next(1, 6));
                end = endBase.AddMinutes(random.Next(1, 10));
                // endBase is reset to now, so the start is measured back from the present. Each
                // task in this batch is therefore already started and due later.
                endBase = DateTime.Now;
                start = endBase.Subtract(new TimeSpan(random.Next(1, 7),
                                                           random.Next(1, 3),
                                                           random.Next(1, 30),
                                                           random.Next(1, 40)));
                task.AUFGABE_FAELLIG = end;
                task.AUFGABE_START = start;
                task.ANLAGE_USERID = api.randomUser("admin").USER_ID;
                task.AUFGABE_AN_ID = api.randomUser("admin").USER_ID;
                task.WICHTIGKEIT = random.Next(1, 5);
                task.AUFGABE_DAUER = Erweiterung.GetRandomNumber(.5, 5);
                task.TITEL = titleFull[titlePos];
                if (dict.ContainsKey(task.TITEL))
                {
                    task.BESCHREIBUNG = dict[task.TITEL];
                }

                titlePos += 1;
                var sm = api.CreateAufgabe(task);
                if (sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Created new Aufgabe for Group {task.AUFGABE_AN_ID}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error creating Aufgabe for Group " +
                                      $"{task.AUFGABE_AN_ID} ({sm.StatusCode}): {sm.Exception}");
                }
            }

            // Reads tasks back as a DataTable, with the A_NR column holding the task number. Which
            // rows are included is decided by GetAufgaben with these arguments.
            var data = api.GetAufgaben(NodeType.AbsolutAlle,
                                       SubNodeType.Zukünftige,
                                       false, 
                                       true);
            // Sorting by a fresh random key per row shuffles the rows. Then two or three of them
            // are taken and set to 100 percent.
            foreach (var r in data.AsEnumerable().OrderBy(r => random.Next()).Take(random.Next(2,4)))
            {
                long taskNumber;
                // If A_NR does not parse, taskNumber stays 0 and GetAufgabe is called with 0.
                Int64.TryParse(r["A_NR"].ToString(), out taskNumber);
                var task = api.GetAufgabe(taskNumber, true);
                // Each task is loaded in full before the change, so UpdateAufgabe receives all of
                // its other fields unchanged.
                task.ERLEDIGT_PROZENT = 100;
                var sm =api.UpdateAufgabe(task);
                if(sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Updated Aufgabe {taskNumber} Fortschritt: {task.ERLEDIGT_PROZENT}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error updating Aufgabe {taskNumber} " +
                                      $"({sm.StatusCode}): {sm.Exception}");
                }
            }

            // Queried again after the first updates. Nothing here excludes rows changed in the
            // first pass, so a task set to 100 may be drawn again and lowered.
            data = api.GetAufgaben(NodeType.AbsolutAlle,
                                   SubNodeType.Zukünftige,
                                   false, 
                                   true);
            // Takes between 5 and Rows.Count − 1 shuffled rows, or exactly 5 when there are 5
            // rows. Random.Next throws when its maxValue is below minValue, so the query must
            // return at least 5 rows.
            foreach (var r in data.AsEnumerable().OrderBy(r => random.Next()).Take(random.Next(5, data.Rows.Count)))
            {
                long taskNumber;
                Int64.TryParse(r["A_NR"].ToString(), out taskNumber);
                var task = api.GetAufgabe(taskNumber, true);
                // Progress from 10 to 89 percent.
                task.ERLEDIGT_PROZENT = random.Next(10, 90);
                var sm =api.UpdateAufgabe(task);
                if(sm.Status)
                {
                    Console.WriteLine($"[SUCCESS] Updated Aufgabe {taskNumber} Fortschritt: {task.ERLEDIGT_PROZENT}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error updating Aufgabe {taskNumber} " +
                                      $"({sm.StatusCode}): {sm.Exception}");
                }

                var start = task.AUFGABE_START;

                start = start.AddHours(random.Next(2, 7));
                // The recorded work starts 2 to 6 hours after the task start and lasts 2 to 4
                // hours. For example, a task starting at 08:00 with draws of 3 and 2 gets 11:00 to
                // 13:00.
                var end = start.AddHours(random.Next(2, 5));
                // The times are inserted as text in the form yyyy-MM-dd HH:mm:ss, which the database
                // reads whatever the current culture is. The worker is a random user, not
                // necessarily the assignee.
                var sm1 = api.SendSql(@"INSERT INTO AUFGABEN_ZEIT (A_NR,PERS_N_NR,ENDZEIT,ANFANGSZEIT) VALUES (" 
                    + taskNumber.ToString()
                    + ","
                    + api.randomUser("admin").USER_ID.ToString()
                    + ",'" + end.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','" + start.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "')");
                // A failed insert is only logged. The progress update above it stays in place.
                if (sm1.Status)
                {
                    Console.WriteLine($"[SUCCESS] Updated Aufgabe Zeiterfassung {taskNumber}");
                }
                else
                {
                    Console.WriteLine($"[ERROR] Error updating Aufgabe Zeiterfassung {taskNumber} " +
                                      $"({sm1.StatusCode}): {sm1.Exception}");
                } 
            }

            return true;
        }
        #endregion

    }
}
