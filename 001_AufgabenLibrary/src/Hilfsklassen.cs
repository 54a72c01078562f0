using System;
using System.Security.Cryptography;
using System.Text;

namespace AufgabenLibrary
{
    public static class Hilfsklassen
    {
        /// <summary>
        /// Liefert das Text-Format (RTF oder einfacher Text) zurück.
        /// </summary>
        /// <param name="text">Der zu überprüfende String.</param>
        /// <returns>TextFormat.RichText oder TextFormat.PlainText.</returns>
        public static TextFormat GetFormat(string text)
        {
            // Ordinal comparison and leading whitespace ignored, so "  {\rtf1..." counts as RTF; a
            // null text throws.
            return text.TrimStart().StartsWith(@"{\rtf1", StringComparison.Ordinal) ? TextFormat.RichText 
                                                                                    : TextFormat.PlainText;
        }

        /// <summary>
        /// Returns 40 lowercase hex characters, two per hash byte. Encoding.Default is the
        /// machine's ANSI code page, so the same text can hash differently on machines with another
        /// code page.
        /// </summary>
        public static string GetSHA1(string input)
        {
            var sha1Hasher = new SHA1CryptoServiceProvider();

            // Wandeln eingegebenen String in ein Byte-Array und Berechnung des Hashwertes
            var data = sha1Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Ausgabe ist immer ein 20-Byte HashCode
            var result = new StringBuilder();

            foreach (var b in data)
                // ReSharper disable once SpecifyACultureInStringConversionExplicitly
                result.Append(b.ToString("x2").ToLower());

            return result.ToString();
        }
    }
}
