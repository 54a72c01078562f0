/*
 * A ListView entry that carries a registry value name and a client count, both fixed once by the
 * constructor.
 */
using System.Windows.Forms;

namespace AufgabenServerManager.CustomControls
{
	/// <summary>
	/// Enthält alle Infos für die Aufgabenpool-Liste
	/// </summary>
	internal class RegistryListBoxItem : ListViewItem
	{
		public string RegistryValueName { get; private set; }
		public int ClientsAnzahl { get; private set; }

		/// <summary>
		/// Text is not set here, so callers assign whatever the list should show.
		/// </summary>
		public RegistryListBoxItem(string registryValueName, int clientsAnzahl)
		{
			RegistryValueName = registryValueName;
			ClientsAnzahl = clientsAnzahl;
		}
	}
}
