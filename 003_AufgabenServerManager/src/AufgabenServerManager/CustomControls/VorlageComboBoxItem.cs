/*
 * Wraps a print-template type so a combo box can hold it and show the label that ToString picks
 * for each value.
 */
using AufgabenLibrary;

namespace AufgabenServerManager.CustomControls
{
	/// <summary>
	/// Enthält Infos für die Druckvorlagen-Komboboxen
	/// </summary>
	internal class VorlageComboBoxItem
	{
		public DruckvorlageType Vorlage { get; private set; }

		public VorlageComboBoxItem(DruckvorlageType vorlage)
		{
			Vorlage = vorlage;
		}

		public override string ToString()
		{
			switch (Vorlage)
			{
				case DruckvorlageType.Aufgabe:
					return "Aufgabe";
				case DruckvorlageType.Aufgabenliste:
					return "Aufgabenliste";
				case DruckvorlageType.AuswertungAufgabe:
					return "Auswertung Aufgabe";
				case DruckvorlageType.AuswertungMitarbeiter:
					return "Auswertung Mitarbeiter";
				case DruckvorlageType.AuswertungKundennummer: // Name bezieht sich zwar noch auf Kundennummer, aber OK
					return "Auswertung Kundennummer";
				// Any value not listed falls back to object.ToString, which shows the class's full
				// type name instead of a label.
				default:
					return base.ToString();
			}
		}
	}
}
