namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Die Klasse für das Item in der ComboBox im EditorBereich
    /// </summary>
    class ValueComboBoxItem<T>
    {
        /// <summary>
        /// Der Wert der Aufgabe
        /// </summary>
        public T Value { get; private set; }

        /// <summary>
        /// Initialisiert die Inhalte der Listitems
        /// </summary>
        /// <param name="value">Der Wert der Aufgabe</param>
        public ValueComboBoxItem (T value)
        {
            this.Value = value;
        }

        public override string ToString ()
        {
            // Int values are shown as percentages, e.g. 75 gives "75 %". Other types use their own
            // ToString, and a null value throws.
            if (this.Value is int)
                return this.Value.ToString() + " %";
            else
                return this.Value.ToString();
        }
    }
}
