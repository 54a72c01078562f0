/*
 * Models a work group (id, name, leader id and name, member ids) and a list of groups that finds
 * entries by name or id. Both lookups scan the list and return the first match, or null when none
 * fits. The Contains overloads build on that null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AufgabenLibrary.Library
{
	[Serializable]
	public class Arbeitsgruppe
	{
		/// <summary>
		/// Outside code cannot assign it, so a group created with the parameterless constructor
		/// keeps id 0 until this class or a subclass sets it.
		/// </summary>
		public int GRUPPEN_ID
		{
			get;
			protected set;
		}

		public string GRUPPEN_NAME
		{
			get; set;
		} = "";

		public int GRUPPENCHEF_ID
		{
			get; set;
		}

		public string GRUPPENCHEF_NAME
		{
			get; set;
		} = "";


		public List<int> Mitglieder
		{
			get;
			protected set;
		} = new List<int>();

		public Arbeitsgruppe()
		{

		}

		/// <summary>
		/// Copies the scalar fields but assigns the same Mitglieder list object, so adding or
		/// removing members on the copy also changes the source group.
		/// </summary>
		public Arbeitsgruppe(Arbeitsgruppe dieseGruppe)
		{
			GRUPPEN_ID = dieseGruppe.GRUPPEN_ID;
			GRUPPEN_NAME = dieseGruppe.GRUPPEN_NAME;
			GRUPPENCHEF_ID = dieseGruppe.GRUPPENCHEF_ID;
			GRUPPENCHEF_NAME = dieseGruppe.GRUPPENCHEF_NAME;
			Mitglieder = dieseGruppe.Mitglieder;
		}

		public override string ToString()
		{
			return GRUPPEN_NAME;
		}
	}

	/// <summary>
	/// Contains a List with all Groups in AufgabenDB
	/// </summary>
	public sealed class ArbeitsgruppeCollection : List<Arbeitsgruppe>
	{
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public ArbeitsgruppeCollection()
		{
		}

		/// <summary>
		/// Gets a new instance of the ArbeitsgruppeCollection class with the specified Arbeitsgruppen
		/// </summary>
		/// <param name="gruppen">array of Arbeitsgruppen to initialize the collection with</param>
		public ArbeitsgruppeCollection(Arbeitsgruppe[] gruppen)
		{
			// A null array leaves the collection empty instead of throwing.
			if (gruppen != null)
			{
				AddRange(gruppen);
			}
		}

		/// <summary>
		/// Gets a new instance of the ArbeitsgruppeCollection class with the specified Arbeitsgruppen
		/// </summary>
		/// <param name="gruppen">Collection to initialize the collection with</param>
		public ArbeitsgruppeCollection(List<Arbeitsgruppe> gruppen)
		{
			if (gruppen != null)
			{
				AddRange(gruppen);
			}
		}
		#endregion Constructors

		/// <summary>
		/// Holt die Arbeitsgruppe mit dem angegebenen gruppenname
		/// </summary>
		/// <returns>Arbeitsgruppe</returns>
		public Arbeitsgruppe this[string gruppenname] => this.FirstOrDefault(x => x.GRUPPEN_NAME == gruppenname);

		/// <summary>
		/// Holt die Arbeitsgruppe mit der angegebenen gruppen_id
		/// </summary>
		public Arbeitsgruppe this[int gruppen_id] => this.FirstOrDefault(x => x.GRUPPEN_ID == gruppen_id);


		/// <summary>
		/// Überprüft, ob die Collection eine Arbeitsgruppe mit der angegebenen ID enthält
		/// </summary>
		public bool Contains(int gruppenId)
		{
			// Goes through the id indexer, which hides List's positional indexer on this type. So
			// this[3] here means the group with GRUPPEN_ID 3, not the fourth element.
			return (this[gruppenId] != null);
		}

		/// <summary>
		/// Überprüft, ob die Collection eine Arbeitsgruppe mit dem angegebenen Namen enthält
		/// </summary>
		public bool Contains(string gruppenname)
		{
			// Compares names with ordinal string equality, so case and spacing must match exactly.
			return (this[gruppenname] != null);
		}
	}
}
