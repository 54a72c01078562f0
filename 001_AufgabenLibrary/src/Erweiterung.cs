using System;
using System.Collections.Generic;
using System.Linq;
using AufgabenLibrary.Library;

namespace AufgabenLibrary
{
    /// <summary>
    /// Zufallshilfen, u. a. für die Demodaten.
    /// </summary>
    public static class Erweiterung
    {
        static readonly Random random = new Random();

        public static float GetRandomNumber(double min, double max)
        {
            lock (random)
                return (float)(min + random.NextDouble() * (max - min));
        }

        /// <summary>
        /// Gibt ein zufälliges Element der Menge zurück.
        /// </summary>
        public static T GetRandomElement<T>(this IEnumerable<T> menge)
        {
            var liste = menge.ToList();
            lock (random)
                return liste[random.Next(liste.Count)];
        }

        /// <summary>
        /// Gibt <paramref name="anzahl"/> verschiedene Elemente der Menge in zufälliger Reihenfolge zurück.
        /// </summary>
        public static List<T> GetRandomElements<T>(this IEnumerable<T> menge, int anzahl)
        {
            lock (random)
                return menge.OrderBy(x => random.Next()).Take(anzahl).ToList();
        }

        /// <summary>
        /// Gibt einen zufälligen Mitarbeiter außer dem mit dem Benutzernamen <paramref name="ausser"/> zurück.
        /// </summary>
        public static Mitarbeiter randomUser(this AufgabenApi api, string ausser)
        {
            return api.Mitarbeiterliste.Where(x => x.USERNAME != ausser).GetRandomElement();
        }

        public static Arbeitsgruppe randomGruppe(this AufgabenApi api)
        {
            return api.Arbeitsgruppen.GetRandomElement();
        }
    }
}
