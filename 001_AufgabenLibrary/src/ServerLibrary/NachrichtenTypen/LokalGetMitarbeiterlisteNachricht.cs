/*
 * Declares three internal, non-serializable message types that pass employee collections or the
 * group array within this assembly. Their getters are public but their setters internal, so code
 * outside the library can read a filled message but never fill one. Each property stays null until
 * assembly code sets it.
 */
using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	/// <summary>
	/// Wird von AdminTool.Login gesetzt und von AdminTool.MainForm ausgewertet.
	/// Zweck: Kommunikation zwischen Login und MainForm, OHNE Target-Methode, also nicht öffentlich
	/// </summary>
	internal class LokalGetMitarbeiterlisteNachricht : ILokaleNachricht
	{
		public MitarbeiterCollection Mitarbeiter
		{
			get;
			internal set;
		}
	}

	/// <summary>
	/// Wird von AdminTool.Login gesetzt und von AdminTool.MainForm ausgewertet.
	/// Zweck: Kommunikation zwischen Login und MainForm, OHNE Target-Methode, also nicht öffentlich
	/// </summary>
	internal class LokalGetMitarbeiterlisteAlleNachricht : ILokaleNachricht
	{
		public MitarbeiterCollection Mitarbeiter
		{
			get;
			internal set;
		}
	}

	/// <summary>
	/// Wird von AdminTool.Login gesetzt und von AdminTool.MainForm ausgewertet.
	/// Zweck: Kommunikation zwischen Login und MainForm, OHNE Target-Methode, also nicht öffentlich
	/// </summary>
	internal class LokalGetArbeitsgruppenNachricht : ILokaleNachricht
	{
		public Arbeitsgruppe[] Arbeitsgruppen
		{
			get;
			internal set;
		}
	}
}
