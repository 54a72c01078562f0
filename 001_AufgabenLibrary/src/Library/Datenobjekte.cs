using System;
using System.Collections.Generic;
using System.Linq;

namespace AufgabenLibrary.Library
{
    /// <summary>
    /// Beschreibt eine Kontaktadresse, um sich mit dem Ambulanten Pflegedienst in Verbindung zu setzen.
    /// </summary>
    [Serializable]
    public struct Adresse
    {
        /// <summary>
        /// Gets or sets die Kundenname.
        /// </summary>
        public string Kundenname { get; set; }


        /// <summary>
        /// Gets or sets der Ansprechpartner im Ambulanten Pflegedienst.
        /// </summary>
        public string Ansprechpartner { get; set; }

        /// <summary>
        /// Gets or sets die Strasse des Ambulanten Pflegedienstes.
        /// </summary>
        public string Strasse { get; set; }

        /// <summary>
        /// Gets or sets die Ort in für den Ambulanten Pflegedienstes.
        /// </summary>
        public string Ort { get; set; }

        /// <summary>
        /// Gets or sets die Postleitzahl des Ambulanten Pflegedienstes.
        /// </summary>
        public string Postleitzahl { get; set; }

        /// <summary>
        /// Gets or sets das Land des Ambulanten Pflegedienstes.
        /// </summary>
        public string Land { get; set; }

        /// <summary>
        /// Gets or sets die Telefonnummer des Ambulanten Pflegedienstes.
        /// </summary>
        public string Telefonnummer { get; set; }
    }

    /// <summary>
    /// Eine Klasse für die Chat-Operationen.
    /// </summary>
    public static class Chat
    {
        /// <summary>
        /// Änderr den Online-Status des aktuellen Nutzer.
        /// </summary>
        /// <param name="newStatus">Der neue Status des Benutzers.</param>
        /// <returns>True, wenn erfolgreich.</returns>
        public static bool ChangeStatus(ChatStatus newStatus)
        {
            return true;
        }
    }

    /// <summary>
    /// Beschreibt einen Kommentar zu einer Aufgabe.
    /// </summary>
    [Serializable]
    public class Kommentar
    {
        /// <summary>
        /// Gets die Kommentar-ID.
        /// </summary>
        /// <value>
        /// Die Kommentar-ID.
        /// </value>
        public long KOMMENTAR_ID { get; protected set; }

        public int USER_ID { get; set; }

        public long A_NR { get; set; }

        public DateTime KOMMENTAR_DATUM { get; protected set; }

        /// <summary>
        /// Gets or sets der Kommentar
        /// </summary>
        /// <value>
        /// Der Kommentar.
        /// </value>
        public string KOMMENTAR { get; set; } = string.Empty;

        public bool KOMMENTAR_EXISTIERT { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Kommentar"/> class.
        /// </summary>
        public Kommentar()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Kommentar"/> class.
        /// </summary>
        /// <param name="dieserKommentar">Der Kommentar.</param>
        public Kommentar(Kommentar dieserKommentar)
        {
            KOMMENTAR_ID = dieserKommentar.KOMMENTAR_ID;
            USER_ID = dieserKommentar.USER_ID;
            A_NR = dieserKommentar.A_NR;
            KOMMENTAR_DATUM = dieserKommentar.KOMMENTAR_DATUM;
            KOMMENTAR = dieserKommentar.KOMMENTAR;
            KOMMENTAR_EXISTIERT = dieserKommentar.KOMMENTAR_EXISTIERT;
        }

    }

    /// <summary>
    /// Beschreibt einen Kunden mit allen Informationen.
    /// </summary>
    [Serializable]
    public class Kunde : IKunde
    {
        /// <summary>
        /// Gets or sets IMMER LEER BLEIBEN!
        /// </summary>
        /// <value>
        /// Die alte Kundennummer.
        /// </value>
        public string AlteKundennummer { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Kundennummer.
        /// </summary>
        /// <value>
        /// Die Kundennummer.
        /// </value>
        public string Kundennummer { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Kundenname.
        /// </summary>
        public string Kundenname { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets der Ansprechpartner im Ambulanten Pflegedienst.
        /// </summary>
        public string Ansprechpartner { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Strasse des Ambulanten Pflegedienstes.
        /// </summary>
        public string Strasse { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Ort in für den Ambulanten Pflegedienstes.
        /// </summary>
        public string Ort { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Postleitzahl des Ambulanten Pflegedienstes.
        /// </summary>
        public string Postleitzahl { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets das Land des Ambulanten Pflegedienstes.
        /// </summary>
        public string Land { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Telefonnummer des Ambulanten Pflegedienstes.
        /// </summary>
        public string Telefonnummer { get; set; } = string.Empty;

        public Kunde() { }

        public Kunde(IKunde kunde)
        {
            AlteKundennummer = kunde.AlteKundennummer;
            Kundennummer = kunde.Kundennummer;
            Kundenname = kunde.Kundenname;
            Ansprechpartner = kunde.Ansprechpartner;
            Ort = kunde.Ort;
            Strasse = kunde.Strasse;
            Postleitzahl = kunde.Postleitzahl;
            Land = kunde.Land;
            Telefonnummer = kunde.Telefonnummer;
        }
    }

    /// <summary>
    /// Beschreibt einen Mitarbeiter.
    /// </summary>
    [Serializable]
    public class Mitarbeiter
    {
        /// <summary>
        /// Gets or sets den Status, ob der Benutzer online ist oder nicht.
        /// </summary>
        /// <value>
        ///   <c>true</c> wenn der Mitarbeiter online ist, sonst <c>false</c>.
        /// </value>
        public bool IsOnline { get; set; }

        /// <summary>
        /// Gets a string with all the user ids of groups this user belongs to, separated by commas.
        /// </summary>
        public string GruppenString
        {
            get
            {
                return string.Join(",", GruppenMitgliedschaften);
            }
        }

        /// <summary>
        /// Gets a string with all the user ids of groups this user leads, separated by commas.
        /// </summary>
        public string GruppenChefString
        {
            get
            {
                return string.Join(",", IstGruppenChefVon);
            }
        }

        /// <summary>
        /// Gets a value indicating whether ob der Mitarbeiter Gruppenchef von irgendeiner Gruppe ist.
        /// </summary>
        /// <value>
        ///   <c>true</c> wenn der Mitarbeiter Gruppenchef einer Gruppe ist, sonst <c>false</c>.
        /// </value>
        public bool IstGruppenchef
        {
            get
            {
                // member is group leader
                return (IstGruppenChefVon.Count > 0);
            }
        }

        /// <summary>
        /// Gets or sets den Eindeutigen Bezeichner des Mitarbeiters.
        /// </summary>
        public string USERNAME { get; set; } = string.Empty;

        /// <summary>
        /// Gets den Eindeutigen Identifikator des Mitarbeiters.
        /// </summary>
        public int USER_ID { get; protected set; }

        protected string _PASSWORD = "";
        /// <summary>
        /// Gets or sets das Passwort des Mitarbeiters.
        /// </summary>
        public string PASSWORD
        {
            get
            {
                return _PASSWORD;
            }
            set
            {
                _PASSWORD = Hilfsklassen.GetSHA1(value);
            }
        }

        /// <summary>
        /// Gets or sets die EMail-Adresse des Mitarbeiters.
        /// </summary>
        public string EMAIL { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets ein Wert, welcher angibt, ob der Mitarbeiter ein Administrator ist oder nicht.
        /// </summary>
        /// <value>
        ///   <c>true</c> wenn der Mitarbeiter Administrator ist, sonst <c>false</c>.
        /// </value>
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Gets or sets ein Wert, welcher angibt, ob der Mitarbeiter aktiv ist oder nicht.
        /// </summary>
        /// <value>
        ///   <c>true</c> wenn der Mitarbeiter aktiv ist, sonst <c>false</c>.
        /// </value>
        public bool IsActive { get; set; }
        /// <summary>
        /// Gets den letzten Zeitstempel, wann der Client die anderen Benutzer gepinged hat.
        /// </summary>
        public DateTime LASTONLINE { get; protected set; }
        /// <summary>
        /// Gets or sets den Stundenlohn des Mitarbeiters.
        /// </summary>
        public float STUNDENLOHN { get; set; }
        /// <summary>
        /// Gets or sets die maximale Anzahl von Stunden, die er pro Woche arbeiten kann.
        /// </summary>
        public float MAX_STUNDEN { get; set; }
        /// <summary>
        /// Gets or sets die maximale Anzahl von Aufgaben, die der Mitarbeiter annehmen kann. -1 bedeutet unendlich.
        /// </summary>
        public int MAX_AUFGABEN { get; set; }
        /// <summary>
        /// Gets or sets the GUTHABEN.
        /// </summary>
        /// <value>
        /// The GUTHABEN.
        /// </value>
        public int GUTHABEN { get; set; }
        /// <summary>
        /// Gets die user_ids aller Gruppen, die der Mitarbeiter leitet.
        /// </summary>
        public List<int> IstGruppenChefVon { get; protected set; } = new List<int>();
        /// <summary>
        /// Gets die user_ids aller Gruppen, denen der Mitarbeiter angehört.
        /// </summary>
        public List<int> GruppenMitgliedschaften { get; protected set; } = new List<int>();
        /// <summary>
        /// Gets a value indicating whether dieser Mitarbeiter in der Datenbank steht und git muss.
        /// </summary>
        public bool USER_EXISTS { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mitarbeiter"/> class.
        /// </summary>
        public Mitarbeiter() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mitarbeiter"/> class.
        /// </summary>
        /// <param name="dieserMitarbeiter">Der Mitarbeiter.</param>
        public Mitarbeiter(Mitarbeiter dieserMitarbeiter)
        {
            USER_ID = dieserMitarbeiter.USER_ID;
            USERNAME = dieserMitarbeiter.USERNAME;
            _PASSWORD = dieserMitarbeiter.PASSWORD;
            EMAIL = dieserMitarbeiter.EMAIL;
            IsActive = dieserMitarbeiter.IsActive;
            IsAdmin = dieserMitarbeiter.IsAdmin;
            LASTONLINE = dieserMitarbeiter.LASTONLINE;
            STUNDENLOHN = dieserMitarbeiter.STUNDENLOHN;
            MAX_STUNDEN = dieserMitarbeiter.MAX_STUNDEN;
            MAX_AUFGABEN = dieserMitarbeiter.MAX_AUFGABEN;
            GUTHABEN = dieserMitarbeiter.GUTHABEN;
            IstGruppenChefVon = dieserMitarbeiter.IstGruppenChefVon;
            GruppenMitgliedschaften = dieserMitarbeiter.GruppenMitgliedschaften;
            USER_EXISTS = dieserMitarbeiter.USER_EXISTS;
            IsOnline = dieserMitarbeiter.IsOnline;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return USERNAME;
        }
    }

    /// <summary>
    /// Eine Kollektion von Mitarbeitern, speziell entwickelt für den AufgabenVerwalter.
    /// </summary>
    public sealed class MitarbeiterCollection : List<Mitarbeiter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MitarbeiterCollection"/> class.
        /// </summary>
        public MitarbeiterCollection() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MitarbeiterCollection"/> class.
        /// </summary>
        /// <param name="mitarbeiter">Die Menge von Mitarbeiter.</param>
        public MitarbeiterCollection(Mitarbeiter[] mitarbeiter)
            : this()
        {
            if (mitarbeiter != null)
                this.AddRange(mitarbeiter);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MitarbeiterCollection"/> class.
        /// </summary>
        /// <param name="mitarbeiter">Die Menge von Mitarbeitern.</param>
        public MitarbeiterCollection(List<Mitarbeiter> mitarbeiter)
            : this()
        {
            if (mitarbeiter != null)
                AddRange(mitarbeiter);
        }

        /// <summary>
        /// Gets den Mitarbeiter mit dem angegenenen Benutzernamen.
        /// </summary>
        public Mitarbeiter this[string username]
        {
            get
            {
                return this.Where(x => x.USERNAME == username).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets den Mitarbeiter mit der angegebenen User-Id.
        /// </summary>
        public Mitarbeiter this[int user_id]
        {
            get
            {
                return this.Where(x => x.USER_ID == user_id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gibt true wenn der Mitarbeiter mit der angegebenen ID online ist.
        /// </summary>
        public bool IstOnline(int userID)
        {
            return !Contains(userID)
                ? false
                : this[userID].IsOnline;
        }

        /// <summary>
        /// Gibt true zurück, wenn der Mitarbeiter mit dem angegebenen Benutzernamen online ist.
        /// </summary>
        public bool IstOnline(string username)
        {
            return !Contains(username)
                ? false
                : this[username].IsOnline;
        }

        /// <summary>
        /// Gets die Anzahl der Mitarbeiter, die online sind.
        /// </summary>
        /// <returns></returns>
        internal int GetAnzahlSindOnline()
        {
            int anzahl = 0;
            foreach (var mitarbeiter in this)
            {
                if (mitarbeiter.IsOnline)
                {
                    anzahl++;
                }
            }

            return anzahl;
        }

        /// <summary>
        /// Gets die Mitarbeiter, die online sind.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Mitarbeiter> GetMitarbeiterOnline()
        {
            foreach (var mitarbeiter in this)
                if (mitarbeiter.IsOnline)
                    yield return mitarbeiter;
        }

        /// <summary>
        /// Gets liste der Administratoren.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Mitarbeiter> GetAdmins()
        {
            foreach (var mitarbeiter in this)
                if (mitarbeiter.IsAdmin)
                    yield return mitarbeiter;
        }

        /// <summary>
        /// Gets a list of all Mitarbeiter in the collection that are not the administrator.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Mitarbeiter> GetMitarbeiter()
        {
            foreach (var mitarbeiter in this)
                if (mitarbeiter.USERNAME.ToUpper() != "ADMIN")
                    yield return mitarbeiter;
        }

        /// <summary>
        /// Holt eine Liste aller Gruppenmitglieder
        /// </summary>
        /// <param name="gruppenId">Die Gruppen user_id.</param>
        /// <param name="nurOnline">Wenn true, nur die momentan Online befindlichen Mitglieder holen.</param>
        public IEnumerable<Mitarbeiter> GetMitarbeiter(int gruppenId, bool nurOnline = false)
        {
            var liste = nurOnline
                ? GetMitarbeiterOnline()
                : this;

            foreach (var mitarbeiter in liste)
                if (mitarbeiter.GruppenMitgliedschaften.Contains(gruppenId))
                    yield return mitarbeiter;
        }

        /// <summary>
        /// Returns true wenn der angegebene User in der Liste ist.
        /// </summary>
        public bool Contains(int userID)
        {
            return this[userID] != null;
        }

        /// <summary>
        /// Returns true wenn der Mitarbeiter mit dem angegebenen Benutzernamen in der Liste ist.
        /// </summary>
        public bool Contains(string username)
        {
            return this[username] != null;
        }

        public void RemoveId(int userID)
        {
            if (Contains(userID))
                Remove(this[userID]);
        }

        /// <summary>
        /// Sucht einen zufälligen Mitarbeiter aus er Liste aus und gibt ihn zurück.
        /// </summary>
        public Mitarbeiter RandomElement()
        {
            return this.RandomElementUsing(new Random());
        }

        /// <summary>
        /// Sucht einen zufälligen Mitarbeiter aus er Liste aus und gibt ihn zurück.
        /// </summary>
        public Mitarbeiter RandomElementUsing(Random rand)
        {
            int i = rand.Next(0, this.Count());
            return this.ElementAt(i);
        }
    }

    /// <summary>
    /// Beschreibt die Zeiterfassung zu einer Aufgabe.
    /// </summary>
    [Serializable]
    public class Zeiterfassung
    {
        private const int MaxLengthNotiz = 2048;
        private const int MaxLengthUnterschriftname = 200;

        private string _NOTIZ = string.Empty;
        /// <summary>
        /// Gets or sets die Notiz zur Zeiterfassung.
        /// </summary>
        public string NOTIZ
        {
            get
            {
                return _NOTIZ;
            }
            set
            {
                if (value != null && value.Length > MaxLengthNotiz)
                    throw new ArgumentOutOfRangeException($"Die Notiz darf maximal {MaxLengthNotiz} Zeichen lang sein.");

                _NOTIZ = value;
            }
        }

        /// <summary>
        /// Gets unique ID of the Zeiterfassung.
        /// </summary>
        public long Z_IDX
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets wenn diese Zeiterfessung schon in der Datenbank existiert und upgedatet werden muss.
        /// </summary>
        public bool ZEITERFASSUNG_EXISTIERT
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets wenn diese ZE schon abgelaufen ist, also eine Endzeit hat.
        /// </summary>
        public bool ZEITERFASSUNG_IST_AKTIV
        {
            get;
            internal set;
        }

        private byte[] _UNTERSCHRIFT = new byte[0];
        /// <summary>
        /// Gets or sets die Unterschrift zu der Erfassten Zeit.
        /// </summary>
        public byte[] UNTERSCHRIFT
        {
            get
            {
                return _UNTERSCHRIFT;
            }
            set
            {
                _UNTERSCHRIFT = value;
                UNTERSCHRIFTZEIT = DateTime.Now;
            }
        }

        private string _UNTERSCHIRTNAME = string.Empty;
        /// <summary>
        /// Gets or sets the name der Unterschrift der Zeiterfassung.
        /// </summary>
        /// <value>
        /// The unterschriftname.
        /// </value>
        public string UNTERSCHRIFTNAME
        {
            get
            {
                return _UNTERSCHIRTNAME;
            }
            set
            {
                if (value.Length > MaxLengthUnterschriftname)
                    throw new ArgumentOutOfRangeException($"Der Unterschriftname darf maximal {MaxLengthUnterschriftname} Zeichen lang sein.");

                _UNTERSCHIRTNAME = value;
            }
        }

        /// <summary>
        /// Gets die Zeit der Unterschrift.
        /// </summary>
        /// <value>
        /// Die Unterschriftzeit.
        /// </value>
        public DateTime UNTERSCHRIFTZEIT { get; protected set; }

        /// <summary>
        /// Gets unique A_NR der ursprünglichen Aufgabe.
        /// </summary>
        public long A_NR
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets die Id des Mitarbeiters, der die Zeiterfassung aktiviert hat.
        /// </summary>
        public int PERS_N_NR { get; set; }


        /// <summary>
        /// Gets die Endzeit der Zeiterfassung.
        /// </summary>
        public DateTime ENDZEIT { get; set; }

        /// <summary>
        /// Gets die Anfangszeit der Zeiterfassung.
        /// </summary>
        public DateTime ANFANGSZEIT { get; set; }

        public Zeiterfassung() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Zeiterfassung"/> class.
        /// </summary>
        /// <param name="A_NR">Die A_NR der Aufgabe auf welches diese Zeiterfassung zutrifft.</param>
        public Zeiterfassung(long A_NR)
        {
            this.A_NR = A_NR;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Zeiterfassung"/> class.
        /// </summary>
        /// <param name="serverZeiterfassung">The SERVER zeiterfassung.</param>
        public Zeiterfassung(Zeiterfassung serverZeiterfassung)
        {
            Z_IDX = serverZeiterfassung.Z_IDX;
            A_NR = serverZeiterfassung.A_NR;
            PERS_N_NR = serverZeiterfassung.PERS_N_NR;
            ANFANGSZEIT = serverZeiterfassung.ANFANGSZEIT;
            ENDZEIT = serverZeiterfassung.ENDZEIT;
            UNTERSCHRIFT = serverZeiterfassung.UNTERSCHRIFT;
            UNTERSCHRIFTNAME = serverZeiterfassung.UNTERSCHRIFTNAME;
            UNTERSCHRIFTZEIT = serverZeiterfassung.UNTERSCHRIFTZEIT;
            NOTIZ = serverZeiterfassung.NOTIZ;
            ZEITERFASSUNG_EXISTIERT = serverZeiterfassung.ZEITERFASSUNG_EXISTIERT;
            ZEITERFASSUNG_IST_AKTIV = serverZeiterfassung.ZEITERFASSUNG_IST_AKTIV;
        }

        /// <summary>
        /// Performs an implicit conversion from Zeiterfassung to <see cref="bool"/>.
        /// </summary>
        /// <param name="zt">The Zt.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator bool(Zeiterfassung zt)
        {
            return (zt.ZEITERFASSUNG_IST_AKTIV && zt.ZEITERFASSUNG_EXISTIERT);
        }
    }
}
