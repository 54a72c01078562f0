using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using FirebirdSql.Data.FirebirdClient;

namespace AufgabenServer
{
    /// <summary>
    /// Diese Klasse prüft ob die Datenbank upgedatet werden muss und darf einen Fehler
    /// tracen wenn etwas schief lief.
    /// </summary>
    internal sealed class DBUpdate
    {
        /// <summary>
        /// Die Datenbankversion die aktuell benötigt wird
        /// </summary>
        const int DBVERSION = 26;

        FbConnection fbver = new FbConnection(ServerHilfsklasse.FBConnectionString);

        /// <summary>
        /// Ist true, wenn ein Fehler bei der Umwandlung auftrat
        /// </summary>
        public bool Fehler = false;
        /// <summary>
        /// enthält die Fehlermeldungen
        /// </summary>
        public StringBuilder FehlerText = new StringBuilder();

        /// <summary>
        /// Startet die Prüfung ob in der Datenbank eine Änderung gemacht werden muss.
        /// </summary>
        public DBUpdate()
        {
            AufgabenService.ServerLog.WriteLine("Prüfe auf Datenbank Update...",
                AufgabenLibrary.LogTyp.CRITICAL, true);

            object dbversion = null;
            try
            {
                if (fbver.State != System.Data.ConnectionState.Open) fbver.Open();
                FbCommand cmd = new FbCommand("SELECT KEY_VALUE FROM KONFIGURATION WHERE KEY_NAME = 'DBVERSION'", fbver);
                dbversion = cmd.ExecuteScalar();
                if (fbver.State != System.Data.ConnectionState.Closed) fbver.Close();
            }
            catch (Exception ex)
            {
                // Die Version ist unbekannt: nichts updaten, der Start scheitert mit dem Fehler.
                Fehler = true;
                FehlerText.Append(ex.Message);
                return;
            }

            if (dbversion == null)
            {
                try
                {
                    if (fbver.State != System.Data.ConnectionState.Open) fbver.Open();
                    FbCommand cmd = new FbCommand("UPDATE OR INSERT INTO KONFIGURATION(KEY_NAME, KEY_VALUE) " +
                        "VALUES('DBVERSION', '1') matching(KEY_NAME)", fbver);
                    cmd.ExecuteNonQuery();
                    if (fbver.State != System.Data.ConnectionState.Closed) fbver.Close();
                    StartUpdate(1);
                }
                catch
                {
                    Fehler = true;
                }
            }
            else
            {
                int version;
                int.TryParse(dbversion.ToString(), out version);

                if (version < DBVERSION) // neuere Version existiert auf dem Server
                {
                    StartUpdate(version);
                }
            }
        }

        /// <summary>
        /// Gibt eine Liste mit Spaltenbezeichnungen nach Tabellennamen zurück
        /// </summary>
        /// <param name="table">Tabellenname</param>
        /// <returns>string[] spaltenname</returns>
        private List<string> GetColumns(string table)
        {
            if (fbver.State != ConnectionState.Open)
                fbver.Open();

            // Hole alle Spalten in der Tabelle
            List<string> ret = new List<string>();

            var cmd = new FbCommand("select rdb$field_name as columns from rdb$relation_fields where rdb$relation_name = @table; ", fbver);
            cmd.Parameters.AddWithValue("@table", table);
            var rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                ret.Add(rdr["columns"].ToString().Trim());
            }
            rdr.Close();
            cmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Führt ein Update der Datenbank aus.
        /// </summary>
        /// <param name="version">Die aktuelle Version der Datenbank</param>
        public void StartUpdate(int version)
        {
            AufgabenService.ServerLog.WriteLine("Datenbank wird upgedatet...",
                AufgabenLibrary.LogTyp.CRITICAL, true);
#if DEBUG
            System.Threading.Thread.Sleep(1000);
#endif

            // ----------------------
            // Update 2
            if (version < 2)
            {
                Fehler = SQLStatement("ALTER TABLE AUFGABEN ADD DENYCOUNT smallint") || Fehler;
            }
            // ----------------------
            // Update 3
            if (version < 3)
            {
                Fehler = SQLStatement("CREATE trigger \"AUFGABEN_GEÄNDERT\" for aufgaben active after insert or update " +
                    "or delete position 0 AS begin UPDATE OR INSERT INTO konfiguration (KEY_NAME, KEY_VALUE) " +
                    "values ('AUFGABEN_CHANGED_TIME',current_timestamp); end") || Fehler;
            }
            // ----------------------
            // Update 4
            if (version < 4)
            {
                try
                {
                    if (fbver.State != System.Data.ConnectionState.Open) fbver.Open();
                    DataTable dt = new DataTable();
                    FbDataAdapter adapter = new FbDataAdapter("SELECT * FROM AUFGABEN WHERE WIEDERHOLUNG = 3", fbver);
                    adapter.Fill(dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        string val = dr["INTERVAL_TEIL1"].ToString();
                        val = val.Replace("Januar", "1").Replace("Februar", "2").Replace("März", "3").Replace("April", "4");
                        val = val.Replace("Mai", "5").Replace("Juni", "6").Replace("Juli", "7").Replace("August", "8");
                        val = val.Replace("September", "9").Replace("Oktober", "10").Replace("November", "11");
                        val = val.Replace("Dezember", "12");
                        Fehler = Fehler || SQLStatement("UPDATE AUFGABEN SET INTERVAL_TEIL1 = '" + val.Replace("'", "''") +
                            "' WHERE A_NR = " + dr["A_NR"].ToString());
                    }
                    adapter.Dispose();
                    dt.Dispose();
                }
                catch (Exception)
                {
                    Fehler = true;
                }
            }
            // ----------------------
            // Update 5
            if (version < 5)
            {
                Fehler = SQLStatement("ALTER TABLE PERSONAL ADD LASTONLINE TIMESTAMP") || Fehler;
            }
            // ----------------------
            // Update 6
            if (version < 6)
            {
                Fehler = SQLStatement("ALTER TABLE PERSONAL ADD MAX_STUNDEN Float") || Fehler;
                Fehler = SQLStatement("ALTER TABLE PERSONAL ADD MAX_AUFGABEN Integer") || Fehler;
            }
            // ----------------------
            // Update 7
            if (version < 7)
            {
                if (fbver.State != System.Data.ConnectionState.Open) fbver.Open();
                // Nicht mehr benötigte Spalten raus
                Fehler = SQLStatement("ALTER TABLE AUFGABEN DROP D_EMAIL_AN_PERSONAL") || Fehler;
                Fehler = SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT DROP D_EMAIL_AN_CHEF") || Fehler;
                Fehler = SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT DROP D_EMAIL_AN_PERSONAL") || Fehler;

                // Neue Spalten adden
                Fehler = SQLStatement("ALTER Table AUFGABEN ADD PROJEKT_ID INTEGER DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN_ERLEDIGT ADD PROJEKT_ID INTEGER DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN ADD KARUSSEL_AUFGABE VARCHAR(1) DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN_ERLEDIGT ADD KARUSSEL_AUFGABE VARCHAR(1) DEFAULT 0") || Fehler;

                // Projekttabelle anlegen
                Fehler = SQLStatement("CREATE TABLE PROJEKT(ID INTEGER NOT NULL, PROJEKT_NAME                        CHAR(300) NOT NULL,PROJEKT_BESCHREIBUNG                CHAR(300) NOT NULL,PROJEKT_STARTDATE                   DATE         DEFAULT CURRENT_TIMESTAMP NOT NULL,PROJEKT_ENDDATE                     DATE,PROJEKT_ANLAGE_USER              INTEGER         DEFAULT 0 NOT NULL,PROJEKT_ZEITUMFANG                 FLOAT,PROJEKT_WICHTIGKEIT              INTEGER         DEFAULT 3,CONSTRAINT PK_PROJEKT PRIMARY KEY(ID)); ") || Fehler;
                Fehler = SQLStatement("CREATE GENERATOR GEN_PROJEKT_ID;") || Fehler;
                Fehler = SQLStatement("SET GENERATOR GEN_PROJEKT_ID TO 0;") || Fehler;
                Fehler = SQLStatement("CREATE TRIGGER PROJEKT_ID FOR PROJEKT ACTIVE BEFORE INSERT POSITION 0 AS begin if ((new.ID is null) or(new.ID = 0) )then new.ID = gen_id(GEN_PROJEKT_ID, 1); end") || Fehler;

                // Spalten zu den Projektaufgaben hinzufügen
                Fehler = SQLStatement("ALTER Table AUFGABEN ADD PROJEKT_VORGAENGER_ID INTEGER DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN ADD PROJEKT_START_FIX VARCHAR(1) DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN ADD PROJEKT_START_DISTANCE TIMESTAMP") || Fehler;

                Fehler = SQLStatement("ALTER Table AUFGABEN_ERLEDIGT ADD PROJEKT_VORGAENGER_ID INTEGER DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN_ERLEDIGT ADD PROJEKT_START_FIX VARCHAR(1) DEFAULT 0") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN_ERLEDIGT ADD PROJEKT_START_DISTANCE INTEGER DEFAULT 0") || Fehler;

                Fehler = SQLStatement("ALTER Table AUFGABEN ADD WIEDERHOLUNG_BIS TIMESTAMP") || Fehler;
                Fehler = SQLStatement("ALTER Table AUFGABEN_ERLEDIGT ADD WIEDERHOLUNG_BIS TIMESTAMP") || Fehler;
            }
            // ----------------------
            // Update 8
            if (version < 8)
            {

                // Karusellaufbgaben muss der WIEDERHOLUNG_BIS Parameter gesetzt werden, sonst werden sie nicht in der Liste angezeigt
                Fehler = SQLStatement("update aufgaben set WIEDERHOLUNG_BIS = '01.01.2013' where INTERVAL_TEIL1<> ''") || Fehler;
            }
            // ----------------------
            // Update 9
            if (version < 9)
            {
                List<string> spalten = GetColumns("PERSONAL");
                if (!spalten.Contains("GUTHABEN"))
                    Fehler = SQLStatement("ALTER TABLE PERSONAL ADD GUTHABEN INTEGER DEFAULT 0 NOT NULL") || Fehler;
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('KARUSSELLZEIT','10')") || Fehler;
            }
            // ----------------------
            // Update 10
            if (version < 10)
            {
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('KARUSSELLMUSSAW','20')") || Fehler;
            }
            // ----------------------
            // Update 11
            if (version < 11)
            {

                List<string> aufgaben = GetColumns("AUFGABEN");
                List<string> personal = GetColumns("PERSONAL");
                List<string> projekte = GetColumns("PROJEKTE");
                List<string> projaufg = GetColumns("PROJEKT_AUFGABEN");
                List<string> zeiten = GetColumns("ZEITEN");

                if (aufgaben.Contains("D_EMAIL_AN_CHEF"))
                    Fehler = SQLStatement("ALTER TABLE AUFGABEN DROP D_EMAIL_AN_CHEF") || Fehler;
                if (!personal.Contains("STUNDENLOHN"))
                    Fehler = SQLStatement("ALTER TABLE PERSONAL ADD STUNDENLOHN Float") || Fehler;
                if (!projekte.Contains("KUNDENNAME"))
                    Fehler = SQLStatement("ALTER TABLE PROJEKTE ADD KUNDENNAME VARCHAR(255)") || Fehler;
                if (!projekte.Contains("STARTZEIT"))
                    Fehler = SQLStatement("ALTER TABLE PROJEKTE ADD STARTZEIT TIMESTAMP") || Fehler;
                if (!projekte.Contains("ENDZEIT"))
                    Fehler = SQLStatement("ALTER TABLE PROJEKTE ADD ENDZEIT TIMESTAMP") || Fehler;
                if (!projekte.Contains("PROJEKTPLANUNG"))
                    Fehler = SQLStatement("ALTER TABLE PROJEKTE ADD PROJEKTPLANUNG SMALLINT") || Fehler;

                if (projaufg.Count == 0)
                {
                    Fehler = SQLStatement("CREATE TABLE PROJEKT_AUFGABEN(ID                                BIGINT         NOT NULL,A_NR                              BIGINT         NOT NULL,TITEL                            VARCHAR(1024) NOT NULL COLLATE ISO8859_2,BESCHREIBUNG                     VARCHAR(32000)  COLLATE ISO8859_2,ANLAGE_USERID                    INTEGER,ANLAGE_DATUM                   TIMESTAMP,AUFGABE_START                  TIMESTAMP,AUFGABE_FAELLIG                TIMESTAMP,AUFGABE_DAUER                      FLOAT,ZEIT_GEBRAUCHT                   INTEGER         DEFAULT 0,AUFGABE_AN_G_ODER_U              VARCHAR(1)  COLLATE ISO8859_2,AUFGABE_AN_ID                    INTEGER,ERLEDIGT_PROZENT                 INTEGER,BEARBEITET_USERID                INTEGER,ERLEDIGT_AM                    TIMESTAMP,EMAIL_WENN_ERLEDIGT              VARCHAR(1)  COLLATE ISO8859_2,WICHTIGKEIT                     SMALLINT         DEFAULT 3,LASTCHANGE                     TIMESTAMP,PROJEKT_ID                       INTEGER         DEFAULT 0,CONSTRAINT PK_PROJEKT_AUFGABEN PRIMARY KEY(A_NR))") || Fehler;
                    Fehler = SQLStatement("CREATE GENERATOR GEN_PROJEKT_AUFGABEN_ID;") || Fehler;
                    Fehler = SQLStatement("SET GENERATOR GEN_PROJEKT_AUFGABEN_ID TO 0;") || Fehler;
                    Fehler = SQLStatement("CREATE TRIGGER PROJEKT_AUFGABEN_ID FOR PROJEKT_AUFGABEN ACTIVE BEFORE INSERT POSITION 0 AS begin if ((new.ID is null) or(new.ID = 0) )then new.ID = gen_id(GEN_PROJEKT_AUFGABEN_ID, 1); end") || Fehler;
                }

                if (!zeiten.Contains("UNTERSCHRIFT"))
                {
                    Fehler = SQLStatement("CREATE DOMAIN IMAGE AS BLOB SUB_TYPE 0 SEGMENT SIZE 16384;") || Fehler;
                    Fehler = SQLStatement("ALTER TABLE ZEITEN ADD UNTERSCHRIFT IMAGE") || Fehler;
                }
                if (!zeiten.Contains("UNTERSCHRIFTNAME"))
                    Fehler = SQLStatement("ALTER TABLE ZEITEN ADD UNTERSCHRIFTNAME VARCHAR(200) COLLATE ISO8859_2") || Fehler;
                if (!zeiten.Contains("UNTERSCHRIFTZEIT"))
                    Fehler = SQLStatement("ALTER TABLE ZEITEN ADD UNTERSCHRIFTZEIT TIMESTAMP") || Fehler;
                if (!zeiten.Contains("ANFANGSSOLLZEIT"))
                    Fehler = SQLStatement("ALTER TABLE ZEITEN ADD ANFANGSSOLLZEIT TIMESTAMP") || Fehler;
                if (!zeiten.Contains("ENDSOLLZEIT"))
                    Fehler = SQLStatement("ALTER TABLE ZEITEN ADD ENDSOLLZEIT TIMESTAMP") || Fehler;
            }
            // ----------------------
            // Update 12
            if (version < 12)
            {
                Fehler = SQLStatement("DELETE FROM KONFIGURATION WHERE KEY_NAME IN ('LICENSE_KEY1','LICENSE_KEY2', 'ErledigteAufgabenLimit')") || Fehler;
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('CONFIG_CHANGED_TIME', CURRENT_TIMESTAMP)") || Fehler;
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('AUFGABEN_CHANGED_TIME', CURRENT_TIMESTAMP)") || Fehler;
            }
            // ----------------------
            // Update 13
            if (version < 13)
            {
                Fehler = SQLStatement("ALTER TABLE AUFGABEN ADD KOMMT_VON_TOBIT VARCHAR(1) DEFAULT 0 NOT NULL") || Fehler;
            }
            // ----------------------
            // Update 14
            if (version < 14)
            {
                Fehler = SQLStatement("CREATE GENERATOR GEN_PUNKTE_VERLAUF_ID") || Fehler;
                Fehler = SQLStatement("SET GENERATOR GEN_PUNKTE_VERLAUF_ID TO 0") || Fehler;
                Fehler = SQLStatement("CREATE TABLE PUNKTE_VERLAUF \r\n" +
                    "(\r\n" +
                    "  PUNK_N_ID                  INTEGER         NOT NULL,\r\n" +
                    "  PUNK_N_PERSNR              INTEGER         NOT NULL,\r\n" +
                    "  PUNK_D_ERHALT            TIMESTAMP         NOT NULL,\r\n" +
                    "  PUNK_N_ANZAHL              INTEGER         NOT NULL,\r\n" +
                    "  PUNK_A_TITEL               VARCHAR(1024) NOT NULL,\r\n" +
                    " CONSTRAINT PK_PUNKTE_VERLAUF PRIMARY KEY(PUNK_N_ID)\r\n" +
                    ")") || Fehler;
                Fehler = SQLStatement("CREATE ASC INDEX PERS_N_NR ON PUNKTE_VERLAUF(PUNK_N_PERSNR)") || Fehler;
                Fehler = SQLStatement("CREATE ASC INDEX DATUM ON PUNKTE_VERLAUF(PUNK_D_ERHALT)") || Fehler;
                Fehler = SQLStatement("CREATE TRIGGER PUNKTE_AUTO_INCREMENT FOR PUNKTE_VERLAUF ACTIVE BEFORE INSERT POSITION 0 AS\r\n" +
                @"                BEGIN
  IF(NEW.PUNK_N_ID IS NULL) THEN
    NEW.PUNK_N_ID = gen_id(GEN_PUNKTE_VERLAUF_ID, 1);
                END") || Fehler;
            }
            // ----------------------
            // Update 15
            if (version < 15)
            {
                Fehler = SQLStatement("ALTER TABLE AUFGABEN ADD NICHT_UEBERSPRINGEN VARCHAR(1) DEFAULT 0 NOT NULL") || Fehler;
                Fehler = SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ADD NICHT_UEBERSPRINGEN VARCHAR(1) DEFAULT 0 NOT NULL") || Fehler;
            }
            // ----------------------
            // Update 16
            if (version < 16)
            {
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('AUTO_LOGIN', '1')") || Fehler;
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('LICENSE_KEY', '')") || Fehler;
                Fehler = SQLStatement("UPDATE OR INSERT INTO KONFIGURATION (KEY_NAME, KEY_VALUE) " +
                    "VALUES ('CONFIG_CHANGED_TIME', CURRENT_TIMESTAMP)") || Fehler;
                Fehler = SQLStatement("DELETE FROM KONFIGURATION WHERE KEY_NAME = 'AKARUSSELL_AKTIVIERT'") || Fehler;
            }
            // ----------------------
            // Update 17
            if (version < 17)
            {
                Fehler = SQLStatement("create domain floatnn as float default 0 not null;") || Fehler;
                Fehler = SQLStatement("create domain intnn as int default 0 not null;") || Fehler;

                // Einen UPDATE davor, damit beim Domain-Update nicht abgekackt wird, wenn noch NULL-Werte da sind.
                Fehler = SQLStatement("UPDATE PERSONAL SET STUNDENLOHN = 0 WHERE STUNDENLOHN IS NULL") || Fehler;
                Fehler = SQLStatement("UPDATE PERSONAL SET MAX_STUNDEN = 0 WHERE MAX_STUNDEN IS NULL") || Fehler;
                Fehler = SQLStatement("UPDATE PERSONAL SET MAX_AUFGABEN = 0 WHERE MAX_AUFGABEN IS NULL") || Fehler;

                Fehler = SQLStatement("ALTER TABLE PERSONAL ALTER STUNDENLOHN type floatnn") || Fehler;
                Fehler = SQLStatement("ALTER TABLE PERSONAL ALTER MAX_STUNDEN type floatnn") || Fehler;
                Fehler = SQLStatement("ALTER TABLE PERSONAL ALTER MAX_AUFGABEN type intnn") || Fehler;
            }
            // ----------------------
            // Update 18
            if (version < 18)
            {
                Fehler = SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ADD KOMMT_VON_TOBIT VARCHAR(1) DEFAULT 0 NOT NULL") || Fehler;
                Fehler = SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ADD DENYCOUNT smallint DEFAULT 0 NOT NULL") || Fehler;
                Fehler = SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ADD LASTCHANGE TIMESTAMP") || Fehler;
            }
            // ----------------------
            #region Update 19
            if (version < 19)
            {
                AufgabenService.ServerLog.WriteLine("Starte Update auf Datenbank Version 19", AufgabenLibrary.LogTyp.CRITICAL, true);

                // Aufträge ohne Nummer löschen. Von oben hier bestimmt...
                Fehler = Fehler || SQLStatement("DELETE FROM AUFGABEN_ERLEDIGT WHERE ANLAGE_DATUM = '01.01.0001'");

                // A_NR als PK nutzbar machen
                Fehler = Fehler || SQLStatement(@"ALTER TABLE AUFGABEN_ERLEDIGT ALTER A_NR SET NOT NULL;");

                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS
BEGIN
    IF (EXISTS(
        SELECT 0 FROM RDB$RELATION_CONSTRAINTS
        WHERE RDB$CONSTRAINT_NAME = 'PK_AUFGABEN_ERLEDIGT'
    )) THEN
        EXECUTE STATEMENT 'ALTER TABLE AUFGABEN_ZEIT DROP CONSTRAINT PK_AUFGABEN_ERLEDIGT';
END;");
                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS
BEGIN
    IF (NOT EXISTS(
        SELECT 0 FROM RDB$RELATION_CONSTRAINTS
        WHERE RDB$CONSTRAINT_NAME = 'PK_AUFGABEN_ERLEDIGT'
    )) THEN
        EXECUTE STATEMENT 'ALTER TABLE AUFGABEN_ERLEDIGT ADD CONSTRAINT PK_AUFGABEN_ERLEDIGT PRIMARY KEY (A_NR);';
END;");

                FbCommand cmd = new FbCommand("SELECT A_NR, ZEIT_GEBRAUCHT FROM AUFGABEN_ERLEDIGT", fbver);
                DataTable dt = new DataTable();
                AufgabenService.ServerLog.WriteLine("Lade Zeiten...", AufgabenLibrary.LogTyp.CRITICAL, true);
                FbDataAdapter adapter = new FbDataAdapter(cmd);
                adapter.Fill(dt);

                // Neue Spalte anlegen
                AufgabenService.ServerLog.WriteLine("Erstelle Tabelle ZEIT_GEBRAUCHT1...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ADD ZEIT_GEBRAUCHT1 FLOAT DEFAULT 0 NOT NULL");

                int row = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    if (fbver.State != ConnectionState.Open) fbver.Open();
                    AufgabenService.ServerLog.WriteLine(
                        string.Format("KOPIERE DATEN IN ZEIT_GEBRAUCHT1 ({0}/{1})...", row, dt.Rows.Count), AufgabenLibrary.LogTyp.CRITICAL,
                        true
                    );
                    cmd = new FbCommand("UPDATE AUFGABEN_ERLEDIGT SET ZEIT_GEBRAUCHT1 = @ZEIT_GEBRAUCHT WHERE A_NR = @A_NR", fbver);
                    cmd.Parameters.AddWithValue("@ZEIT_GEBRAUCHT", string.IsNullOrWhiteSpace(dr["ZEIT_GEBRAUCHT"].ToString()) ? (object)0f : dr["ZEIT_GEBRAUCHT"]);
                    cmd.Parameters.AddWithValue("@A_NR", dr["A_NR"]);
                    cmd.ExecuteNonQuery();
                    row++;

                    if (fbver.State != ConnectionState.Closed) fbver.Close();
                }

                AufgabenService.ServerLog.WriteLine("Lösche Column ZEIT_GEBRAUCHT...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT DROP ZEIT_GEBRAUCHT");

                AufgabenService.ServerLog.WriteLine("Column ZEIT_GEBRAUCHT1 umbenennen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ALTER COLUMN ZEIT_GEBRAUCHT1 TO ZEIT_GEBRAUCHT");

                AufgabenService.ServerLog.WriteLine("Column PROJEKT_START_DISTANCE löschen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT DROP PROJEKT_START_DISTANCE");

                AufgabenService.ServerLog.WriteLine("Column PROJEKT_START_DISTANCE anlegen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement("ALTER TABLE AUFGABEN_ERLEDIGT ADD PROJEKT_START_DISTANCE TIMESTAMP");

                AufgabenService.ServerLog.WriteLine("Update auf Datenbankversion 19 erfolgreich abgeschlossen.", AufgabenLibrary.LogTyp.CRITICAL, true);
            }
            #endregion
            // ----------------------
            #region Update 20
            /* Bevor jemand fragt:
             * Die Kopfdaten sind redundant, dafür aber leicht für die Anwendung zu handhaben.
             * Wegen Rundung bei relationalen Datenbanken muss in Kauf genommen werden, dass sich
             * kleinere Änderungen unter Umständen nicht in den vorgehenden Aufträgen widerspiegeln.
             * 
             * Falls mal eine Kundentabelle angelegt wird, sollte man ggf. über die Möglichkeit
             * nachdenken, sich per Denormalisierung in die Datenbank zu verbiegen.
             */

            if (version < 20)
            {
                // Kundennummer, Kundenname, Ansprechpartner, Straße, Ort, PLZ, Land, Telefon
                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'KUNDENNUMMER'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD KUNDENNUMMER VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'KUNDENNAME'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD KUNDENNAME VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'ANSPRECHPARTNER'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD ANSPRECHPARTNER VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'STRASSE'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD STRASSE VARCHAR(200)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'ORT'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD ORT VARCHAR(180)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'POSTLEITZAHL'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD POSTLEITZAHL VARCHAR(10)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'LAND'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD LAND VARCHAR(60)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'TELEFONNUMMER'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD TELEFONNUMMER VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'KUNDENNUMMER'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD KUNDENNUMMER VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'KUNDENNAME'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD KUNDENNAME VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'ANSPRECHPARTNER'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD ANSPRECHPARTNER VARCHAR(50)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'STRASSE'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD STRASSE VARCHAR(200)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'ORT'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD ORT VARCHAR(180)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'POSTLEITZAHL'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD POSTLEITZAHL VARCHAR(10)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'LAND'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD LAND VARCHAR(60)';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'TELEFONNUMMER'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD TELEFONNUMMER VARCHAR(50)';
                END");
            }
            #endregion
            // ----------------------
            #region Update 21
            /* IST_KUNDENAUFGABE und AUFGABE_WIRD_ABGERECHNET in die Datenbank nachrüsten
             * 
             */
            if (version < 21)
            {
                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'IST_KUNDENAUFGABE'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD IST_KUNDENAUFGABE VARCHAR(1) DEFAULT 0';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'AUFGABE_WIRD_ABGERECHNET'))
                then
                execute statement 'ALTER TABLE AUFGABEN ADD AUFGABE_WIRD_ABGERECHNET VARCHAR(1) DEFAULT 0';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'IST_KUNDENAUFGABE'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD IST_KUNDENAUFGABE VARCHAR(1) DEFAULT 0';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'AUFGABE_WIRD_ABGERECHNET'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD AUFGABE_WIRD_ABGERECHNET VARCHAR(1) DEFAULT 0';
                END");
            }
            #endregion
            // ----------------------
            #region Update 22
            if (version < 22)
            {
                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
               if (not exists(select
                   RDB$FIELD_NAME
                 from
                   RDB$FIELDS
                 where
upper(RDB$FIELD_NAME) = 'IMAGE')) then
                execute statement 'CREATE DOMAIN IMAGE AS BLOB SUB_TYPE 0 SEGMENT SIZE 16384';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ZEIT' and rf.RDB$FIELD_NAME = 'UNTERSCHRIFT'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ZEIT ADD UNTERSCHRIFT IMAGE';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ZEIT' and rf.RDB$FIELD_NAME = 'UNTERSCHRIFTNAME'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ZEIT ADD UNTERSCHRIFTNAME VARCHAR(200) DEFAULT '''' NOT NULL';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ZEIT' and rf.RDB$FIELD_NAME = 'UNTERSCHRIFTZEIT'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ZEIT ADD UNTERSCHRIFTZEIT TIMESTAMP';
                END");

                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (not exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ZEIT' and rf.RDB$FIELD_NAME = 'NOTIZ'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ZEIT ADD NOTIZ VARCHAR(2048) DEFAULT '''' NOT NULL';
                END");
            }
            #endregion
            // ----------------------
            // Update 23
            // Die Chancen stehen gut, dass der dieses Update nicht beachtet wird. Der Barriere unserer
            // Projektsoftware entzieht sich gänzlich meine Vorstellung, deswegen habe ich sie aus der
            // Datenbank herausoperiert. Sollte, aus welchem Grund auch immer, jemals dieses Update
            // angewandt werden, kann es erstmal nicht schaden, wenn kommentarlos die Spalte verschwindet.
            if (version < 23)
            {
                AufgabenService.ServerLog.WriteLine("Tabelle AUFGABEN_ZEIT bereinigen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement(@"
                EXECUTE block as
                BEGIN
                if (exists(
                select 1 from RDB$RELATION_FIELDS rf
                where rf.RDB$RELATION_NAME = 'AUFGABEN_ZEIT' and rf.RDB$FIELD_NAME = 'PROJEKT_ID'))
                then
                execute statement 'ALTER TABLE AUFGABEN_ZEIT DROP PROJEKT_ID';
                END");
            }
            // ----------------------
            #region Update 24
            if (version < 24)
            {
                // Kundentabelle
                AufgabenService.ServerLog.WriteLine("Tabelle Kunden anlegen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS BEGIN
if (exists(select 1 from rdb$relations where rdb$relation_name = 'KUNDEN')) then
execute statement 'DROP TABLE KUNDEN;';
                    END;
                    ");
                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS BEGIN
if (not exists(select 1 from rdb$relations where rdb$relation_name = 'KUNDEN')) then
execute statement 'CREATE TABLE KUNDEN 
                    (
                      KUNDENNUMMER                 VARCHAR(    50) NOT NULL,
                      KUNDENNAME                   VARCHAR(    50) NOT NULL,
                      ANSPRECHPARTNER              VARCHAR(    50),
                      STRASSE                      VARCHAR(   200),
                      ORT                          VARCHAR(   180),
                      POSTLEITZAHL                 VARCHAR(    10),
                      LAND                         VARCHAR(    60),
                      TELEFONNUMMER                VARCHAR(    50),
                     CONSTRAINT PK_KUNDEN PRIMARY KEY (KUNDENNUMMER)
                    );';
                    END;
                    ");
                // Aufgaben bereinigen
                AufgabenService.ServerLog.WriteLine("Tabelle AUFGABEN bereinigen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'KUNDENNUMMER'))
then
execute statement 'ALTER TABLE AUFGABEN DROP KUNDENNUMMER';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'KUNDENNAME'))
then
execute statement 'ALTER TABLE AUFGABEN DROP KUNDENNAME';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'ANSPRECHPARTNER'))
then
execute statement 'ALTER TABLE AUFGABEN DROP ANSPRECHPARTNER';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'STRASSE'))
then
execute statement 'ALTER TABLE AUFGABEN DROP STRASSE';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'ORT'))
then
execute statement 'ALTER TABLE AUFGABEN DROP ORT';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'POSTLEITZAHL'))
then
execute statement 'ALTER TABLE AUFGABEN DROP POSTLEITZAHL';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'LAND'))
then
execute statement 'ALTER TABLE AUFGABEN DROP LAND';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'TELEFONNUMMER'))
then
execute statement 'ALTER TABLE AUFGABEN DROP TELEFONNUMMER';
                END");
                // Aufgaben_Erledigt bereinigen
                AufgabenService.ServerLog.WriteLine("Tabelle AUFGABEN_ERLEDIGT bereinigen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'KUNDENNUMMER'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP KUNDENNUMMER';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'KUNDENNAME'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP KUNDENNAME';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'ANSPRECHPARTNER'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP ANSPRECHPARTNER';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'STRASSE'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP STRASSE';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'ORT'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP ORT';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'POSTLEITZAHL'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP POSTLEITZAHL';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'LAND'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP LAND';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'TELEFONNUMMER'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT DROP TELEFONNUMMER';
                END");

                // Primärschlüssel setzen
                AufgabenService.ServerLog.WriteLine("Primärschlüssel umtragen...", AufgabenLibrary.LogTyp.CRITICAL, true);
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (not exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN' and rf.RDB$FIELD_NAME = 'KUNDENNUMMER'))
then
execute statement 'ALTER TABLE AUFGABEN ADD KUNDENNUMMER VARCHAR(50)';
                END");
                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (not exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ERLEDIGT' and rf.RDB$FIELD_NAME = 'KUNDENNUMMER'))
then
execute statement 'ALTER TABLE AUFGABEN_ERLEDIGT ADD KUNDENNUMMER VARCHAR(50)';
                END");
                // AUFGABEN_ZEIT ist auch erst hier dran, weil sie übersprungen wurde.
                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS
BEGIN
    IF (EXISTS(
        SELECT 0 FROM RDB$RELATION_CONSTRAINTS
        WHERE RDB$CONSTRAINT_NAME = 'PK_AUFGABEN_ZEIT'
    )) THEN
        EXECUTE STATEMENT 'ALTER TABLE AUFGABEN_ZEIT DROP CONSTRAINT PK_AUFGABEN_ZEIT';
END;");
                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS
BEGIN
    IF (EXISTS(
        SELECT 0 FROM RDB$RELATION_CONSTRAINTS
        WHERE RDB$CONSTRAINT_NAME = 'PK_MY_TABLE'
    )) THEN
        EXECUTE STATEMENT 'ALTER TABLE AUFGABEN_ZEIT DROP CONSTRAINT PK_MY_TABLE';
END;");
                Fehler = Fehler || SQLStatement(@"EXECUTE BLOCK AS
BEGIN
    IF (NOT EXISTS(
        SELECT 0 FROM RDB$RELATION_CONSTRAINTS
        WHERE RDB$CONSTRAINT_NAME = 'PK_AUFGABEN_ZEIT'
    )) THEN
        EXECUTE STATEMENT 'ALTER TABLE AUFGABEN_ZEIT ADD CONSTRAINT PK_AUFGABEN_ZEIT PRIMARY KEY (Z_IDX);';
END;");
            }
            #endregion
            #region Update 25
            if (version < 25)
            {
                Fehler = Fehler || SQLStatement($"ALTER TABLE AUFGABEN ALTER AUFGABE_WIRD_ABGERECHNET SET DEFAULT 0");
                Fehler = Fehler || SQLStatement($"UPDATE AUFGABEN SET AUFGABE_WIRD_ABGERECHNET = '0' WHERE AUFGABE_WIRD_ABGERECHNET IS NULL");
                Fehler = Fehler || SQLStatement($"ALTER TABLE AUFGABEN ALTER IST_KUNDENAUFGABE SET DEFAULT 0");
                Fehler = Fehler || SQLStatement($"UPDATE AUFGABEN SET IST_KUNDENAUFGABE = '0' WHERE IST_KUNDENAUFGABE IS NULL");

                Fehler = Fehler || SQLStatement($"ALTER TABLE AUFGABEN_ERLEDIGT ALTER AUFGABE_WIRD_ABGERECHNET SET DEFAULT 0");
                Fehler = Fehler || SQLStatement($"UPDATE AUFGABEN_ERLEDIGT SET AUFGABE_WIRD_ABGERECHNET = '0' WHERE AUFGABE_WIRD_ABGERECHNET IS NULL");
                Fehler = Fehler || SQLStatement($"ALTER TABLE AUFGABEN_ERLEDIGT ALTER IST_KUNDENAUFGABE SET DEFAULT 0");
                Fehler = Fehler || SQLStatement($"UPDATE AUFGABEN_ERLEDIGT SET IST_KUNDENAUFGABE = '0' WHERE IST_KUNDENAUFGABE IS NULL");

                Fehler = Fehler || SQLStatement(@"EXECUTE block as
BEGIN
if (exists(
select 1 from RDB$RELATION_FIELDS rf
where rf.RDB$RELATION_NAME = 'AUFGABEN_ZEIT' and rf.RDB$FIELD_NAME = 'KUND_A_NR'))
then
execute statement 'ALTER TABLE AUFGABEN_ZEIT DROP KUND_A_NR';
                END"); // Für den Fall, dass ein Intermediate-Upgrade mal kaputt gegangen ist...
            }
            #endregion
            // Update 26
            if (version < DBVERSION)
            {
                Fehler = Fehler || SQLStatement("CREATE OR ALTER EXCEPTION kundennummerExistiertNoch '666';");
                Fehler = Fehler || SQLStatement(
                    @"execute block
as
  
begin
    if (exists (SELECT RDB$TRIGGER_NAME FROM RDB$TRIGGERS WHERE RDB$TRIGGER_NAME = 'KUNDEN_DELETE')) then
    begin
        execute statement 'DROP TRIGGER KUNDEN_DELETE;';
    end
end;");
                Fehler = Fehler || SQLStatement(
                    @"
CREATE TRIGGER KUNDEN_DELETE FOR KUNDEN ACTIVE BEFORE DELETE POSITION 0 AS

declare variable kdExistsInAufgaben BOOLEAN;
declare variable kdExistsInAufgabenErledigt BOOLEAN;
begin

  SELECT CASE WHEN COUNT(*) > 0 THEN TRUE ELSE FALSE END FROM AUFGABEN WHERE KUNDENNUMMER = OLD.KUNDENNUMMER INTO kdExistsInAufgaben;
  SELECT CASE WHEN COUNT(*) > 0 THEN TRUE ELSE FALSE END FROM AUFGABEN_ERLEDIGT WHERE KUNDENNUMMER = OLD.KUNDENNUMMER INTO kdExistsInAufgabenErledigt;
                 
  if(kdExistsInAufgabenErledigt OR kdExistsInAufgaben) THEN exception kundennummerExistiertNoch;
  
  
END;
");
            }

            if (fbver.State != ConnectionState.Closed) fbver.Close();

            if (!Fehler)
            {
                Fehler = SQLStatement("UPDATE KONFIGURATION SET KEY_VALUE = " + DBVERSION.ToString() +
                    " WHERE KEY_NAME = 'DBVERSION'");

                AufgabenService.ServerLog.WriteLine("Update der Datenbank abgeschlossen",
                    AufgabenLibrary.LogTyp.CRITICAL, true);
            }
            else
            {
                // Wenn das gnadenlos schiefging :O
                AufgabenService.ServerLog.WriteLine("Beim updaten der Datenbank ist ein Fehler aufgetreten.", AufgabenLibrary.LogTyp.CRITICAL, true);
            }


#if DEBUG
            System.Threading.Thread.Sleep(1000);
#endif
        }

        /// <summary>
        /// Führt ein SQL-Statement aus und liefert false zurück wenn alles
        /// korrekt ausgeführt wurde.
        /// </summary>
        /// <param name="CMD">Auszuführendes SQL-Statement</param>
        /// <returns>true bei einem Fehler</returns>
        private bool SQLStatement(string CMD)
        {
            bool ret = false;

            try
            {
                if (fbver.State != System.Data.ConnectionState.Open) fbver.Open();
                FbCommand cmd = new FbCommand(CMD, fbver);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ret = true;
                FehlerText.Append(ex.Message);
                FehlerText.Append(Environment.NewLine);
                FehlerText.Append(Environment.NewLine);
                AufgabenService.ServerLog.WriteLine(ex.Message, AufgabenLibrary.LogTyp.FEHLER, true);
            }
            if (fbver.State == System.Data.ConnectionState.Open) fbver.Close();
            return ret;
        }
    }
}
