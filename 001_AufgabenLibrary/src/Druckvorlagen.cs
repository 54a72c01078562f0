using System;
using System.Collections.Generic;
using System.IO;
using AufgabenLibrary.Properties;

namespace AufgabenLibrary
{
    /// <summary>
    /// Eine Druckvorlage, wie sie zwischen Client und Server übertragen wird.
    /// </summary>
    [Serializable]
    public class Druckvorlage
    {
        public string Lst { get; private set; }
        public byte[] Lsp { get; private set; }
        public byte[] Lsv { get; private set; }
        public DateTime DateiDatum { get; private set; }

        public Druckvorlage(string lst, byte[] lsp, byte[] lsv, DateTime dateiDatum)
        {
            Lst = lst;
            Lsp = lsp;
            Lsv = lsv;
            DateiDatum = dateiDatum;
        }
    }

    /// <summary>
    /// Verwaltet die Druckvorlagen im Ordner "Druckvorlagen" neben dem Programm.
    /// </summary>
    public static class Druckvorlagen
    {
        /// <summary>
        /// Der Lizenzschlüssel des Berichtsdesigners; es wird keiner mitgeliefert.
        /// </summary>
        public static string LL_Key { get; set; } = string.Empty;

        public static string Verzeichnis => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Druckvorlagen");

        public static IDictionary<string, string> AufgabenVorlagePfade => Pfade(DruckvorlageType.Aufgabe);

        public static IDictionary<string, string> AufgabenlisteVorlagePfade => Pfade(DruckvorlageType.Aufgabenliste);

        static IDictionary<string, string> Pfade(DruckvorlageType type)
        {
            var basis = Path.Combine(Verzeichnis, type.ToString());
            return new Dictionary<string, string> { { "LST", basis + ".lst" }, { "LSP", basis + ".lsp" }, { "LSV", basis + ".lsv" } };
        }

        public static void PrüfeDirectory()
        {
            Directory.CreateDirectory(Verzeichnis);
        }

        /// <summary>
        /// Das Datum einer fehlend angelegten Standardvorlage: älter als jede geänderte Vorlage, damit ein neuer Client
        /// die Vorlage des Servers übernimmt, statt sie mit dem Standard zu überschreiben.
        /// </summary>
        static readonly DateTime StandardDatum = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Legt jede fehlende Vorlage mit ihrem Standard an.
        /// </summary>
        public static void PrüfeAufDruckVorlagen()
        {
            foreach (DruckvorlageType type in Enum.GetValues(typeof(DruckvorlageType)))
                if (!File.Exists(Pfade(type)["LST"]))
                    ResetVorlage(type, StandardDatum);
        }

        public static void ResetAufgabenVorlage() => ResetVorlage(DruckvorlageType.Aufgabe);

        public static void ResetAufgabenListeVorlage() => ResetVorlage(DruckvorlageType.Aufgabenliste);

        /// <summary>
        /// Setzt die Vorlage auf ihren Standard zurück (ohne Datum mit der jetzigen Zeit, damit die andere Seite sie übernimmt).
        /// </summary>
        public static void ResetVorlage(DruckvorlageType type, DateTime? datum = null)
        {
            SchreibeDruckVorlage(type, StandardVorlage(type, datum ?? DateTime.UtcNow));
        }

        static Druckvorlage StandardVorlage(DruckvorlageType type, DateTime datum)
        {
            switch (type)
            {
                case DruckvorlageType.Aufgabe: return new Druckvorlage(Resources.AufgabenLayoutLst, Resources.AufgabenLayoutLsp, Resources.AufgabenLayoutLsv, datum);
                case DruckvorlageType.Aufgabenliste: return new Druckvorlage(Resources.AufgabenListeLayoutLst, Resources.AufgabenListeLayoutLsp, Resources.AufgabenListeLayoutLsv, datum);
                case DruckvorlageType.AuswertungAufgabe: return new Druckvorlage(Resources.AuswertungAufgabeLst, Resources.AuswertungAufgabeLsp, Resources.AuswertungAufgabeLsv, datum);
                case DruckvorlageType.AuswertungKundennummer: return new Druckvorlage(Resources.AuswertungKundennummerLst, Resources.AuswertungKundennummerLsp, Resources.AuswertungKundennummerLsv, datum);
                default: return new Druckvorlage(Resources.AuswertungMitarbeiterLst, Resources.AuswertungMitarbeiterLsp, Resources.AuswertungMitarbeiterLsv, datum);
            }
        }

        public static void SchreibeDruckVorlage(DruckvorlageType type, Druckvorlage vorlage)
        {
            PrüfeDirectory();
            var pfade = Pfade(type);
            File.WriteAllText(pfade["LST"], vorlage.Lst ?? string.Empty);
            File.WriteAllBytes(pfade["LSP"], vorlage.Lsp ?? new byte[0]);
            File.WriteAllBytes(pfade["LSV"], vorlage.Lsv ?? new byte[0]);
            foreach (var pfad in pfade.Values)
                File.SetLastWriteTimeUtc(pfad, Sekundengenau(vorlage.DateiDatum));
        }

        public static Druckvorlage GetDruckvorlage(DruckvorlageType type)
        {
            var pfade = Pfade(type);
            return new Druckvorlage(File.ReadAllText(pfade["LST"]), File.ReadAllBytes(pfade["LSP"]), File.ReadAllBytes(pfade["LSV"]), GetVorlageDateTime(type));
        }

        /// <summary>
        /// Gibt das Datum der Vorlage (UTC, sekundengenau) zurück; eine fehlende Vorlage wird vorher angelegt.
        /// </summary>
        public static DateTime GetVorlageDateTime(DruckvorlageType type)
        {
            var lst = Pfade(type)["LST"];
            if (!File.Exists(lst))
                ResetVorlage(type, StandardDatum);
            return Sekundengenau(File.GetLastWriteTimeUtc(lst));
        }

        static DateTime Sekundengenau(DateTime zeit)
        {
            return new DateTime(zeit.Ticks - zeit.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        }
    }
}
