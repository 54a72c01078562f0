using System.IO;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das Item in der FilterComboBox
    /// </summary>
    class FilterComboBoxItem
    {
        /// <summary>
        /// Der Pfad der Datei
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Der Name der Datei
        /// </summary>
        public string FileName { get; private set; }


        /// <summary>
        /// Initialisiert das Item
        /// </summary>
        /// <param name="path">Der Pfad der Datei</param>
        public FilterComboBoxItem (string path)
        {
            this.Path     = path;
            // Only the name without folder and extension is shown, e.g. "Filter\Offen.xml" gives
            // "Offen". Path keeps the full value.
            this.FileName = System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public override string ToString ()
        {
            return this.FileName;
        }
    }
}
