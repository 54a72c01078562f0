// Stand-in for the maker's own helper library KL_HilfsklassenBilbliothek (not to be had): the three helpers
// the client calls, written from their callers.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace KL_HilfsklassenBilbliothek
{
    public static class Hilfsklasse
    {
        /// <summary>
        /// Ob in den Ordner geschrieben werden darf: legt dort eine Datei an und löscht sie wieder.
        /// </summary>
        public static bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                string datei = Path.Combine(folderPath, Path.GetRandomFileName());
                using (File.Create(datei, 1, FileOptions.DeleteOnClose)) { }
                return true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Macht schwarzen Text in der Farbtabelle des RTF weiß, damit er auf dunklem Grund lesbar ist.
        /// </summary>
        public static string RTFFarbenanpassenDarkTheme(string rtf) => ErsetzeFarbe(rtf, 0, 255);

        /// <summary>
        /// Macht weißen Text in der Farbtabelle des RTF schwarz, damit er auf hellem Grund lesbar ist.
        /// </summary>
        public static string RTFFarbenanpassenLightTheme(string rtf) => ErsetzeFarbe(rtf, 255, 0);

        static string ErsetzeFarbe(string rtf, int von, int nach)
        {
            if (string.IsNullOrEmpty(rtf))
                return rtf;
            var tabelle = Regex.Match(rtf, @"\{\\colortbl[^}]*\}");
            if (!tabelle.Success)
                return rtf;
            string alt = $@"\red{von}\green{von}\blue{von}", neu = $@"\red{nach}\green{nach}\blue{nach}";
            return rtf.Substring(0, tabelle.Index) + Regex.Replace(tabelle.Value, Regex.Escape(alt) + @"(?=;)", neu.Replace(@"\", @"\\")) + rtf.Substring(tabelle.Index + tabelle.Length);
        }
    }
}
