// Stand-in for the customer import plug-in KundenImport.dll (an IKundenImport that the server loads from its folder; none ships with the code):
// reads the customers from the local file KundenImport.csv beside the dll (one customer a line, fields separated by ';':
// Kundennummer;Kundenname;Ansprechpartner;Strasse;Postleitzahl;Ort;Land;Telefonnummer) and keeps those whose number or name contains the filter.
using System;
using System.Collections.Generic;
using System.IO;
using AufgabenLibrary;
using AufgabenLibrary.Library;

namespace KundenImport
{
    public class CsvKundenImport : IKundenImport
    {
        public List<IKunde> GetKundenListe(string filter = "")
        {
            var datei = Path.Combine(Path.GetDirectoryName(typeof(CsvKundenImport).Assembly.Location), "KundenImport.csv");
            var kunden = new List<IKunde>();
            foreach (var zeile in File.ReadAllLines(datei))
            {
                var felder = (zeile + ";;;;;;;").Split(';');
                if (felder[0].Trim().Length == 0)
                    continue;
                var kunde = new Kunde
                {
                    Kundennummer = felder[0].Trim(), Kundenname = felder[1].Trim(), Ansprechpartner = felder[2].Trim(), Strasse = felder[3].Trim(),
                    Postleitzahl = felder[4].Trim(), Ort = felder[5].Trim(), Land = felder[6].Trim(), Telefonnummer = felder[7].Trim(),
                };
                if (string.IsNullOrEmpty(filter)
                    || kunde.Kundennummer.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
                    || kunde.Kundenname.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    kunden.Add(kunde);
            }
            return kunden;
        }
    }
}
