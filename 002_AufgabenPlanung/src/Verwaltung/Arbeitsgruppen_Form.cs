/*
 * Lists the work groups from Program.AufgabenApi, shows the selected one in an edit panel with its
 * name and chief, and lets the user add, save or delete groups. The constructor fills the list and
 * the chief combo box and subscribes to VerwaltungUpdated. That event rebuilds both controls,
 * which also clears the selection and hides the panel. The form never changes the list itself
 * after its create, update or delete calls; the list is refreshed only when VerwaltungUpdated
 * fires, until FormClosing removes the subscription.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Metro;
using DevComponents.DotNetBar;

namespace AufgabenPlanung.Verwaltung
{
	public partial class Arbeitsgruppen_Form : MetroForm
	{
		/// <summary>
		/// The group shown in the edit panel. ShowInfo sets it and InitializeListView resets it to
		/// null, and the save and delete buttons are hidden whenever it is null.
		/// </summary>
		private AufgabenLibrary.Library.Arbeitsgruppe editGruppe;

		public Arbeitsgruppen_Form()
		{
			InitializeComponent();
			InitializeListView();
			InitializeUserComboBox();
			Program.AufgabenApi.VerwaltungUpdated += AufgabenApi_VerwaltungUpdated;
			InitializeLanguage();
		}

		private void AufgabenApi_VerwaltungUpdated(object sender, EventArgs e)
		{
			InitializeListView();
			InitializeUserComboBox();
		}

		/// <summary>
		/// Inits the application language.
		/// </summary>
		private void InitializeLanguage()
		{
			// Both cultures are set from LANG_CODE before any Sprachen text below is read.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);

			btnAddArbeitsgruppe.Text = Sprachen.Arbeitsgruppen_Form_lang.btnAddArbeitsgruppe;
			btnDeleteArbeitsgruppe.Text = Sprachen.Arbeitsgruppen_Form_lang.btnDeleteArbeitsgruppe;
			btnSave.Text = Sprachen.Arbeitsgruppen_Form_lang.btnSave;
			Text = Sprachen.Arbeitsgruppen_Form_lang.formTitle;
			// The ID reads 0 until a group is selected.
			lblID.Text = string.Format(Sprachen.Arbeitsgruppen_Form_lang.lblID, 0);
			lblGruppenname.Text = Sprachen.Arbeitsgruppen_Form_lang.lblGruppenname;
			lblGruppenchef.Text = Sprachen.Arbeitsgruppen_Form_lang.lblGruppenchef;
			gpArbeitsgruppe.Text = Sprachen.Arbeitsgruppen_Form_lang.gpArbeitsgruppe;
			btnClose.Text = Sprachen.Arbeitsgruppen_Form_lang.btnClose;
		}

		/// <summary>
		/// Populates the listview with all Arbeitsgruppen.
		/// </summary>
		private void InitializeListView()
		{
			// Each control access checks InvokeRequired, so the method also works when the
			// VerwaltungUpdated handler runs it off the UI thread.
			if (lvArbeitsgruppen.InvokeRequired)
				lvArbeitsgruppen.Invoke(new Action(lvArbeitsgruppen.Clear));
			else
				lvArbeitsgruppen.Clear();

			// Clearing the list drops the selection, so the edited group and its panel are reset
			// to match.
			editGruppe = null;
			if (gpArbeitsgruppe.InvokeRequired)
				gpArbeitsgruppe.Invoke(new Action(() => gpArbeitsgruppe.Visible = btnDeleteArbeitsgruppe.Visible = false));
			else
				gpArbeitsgruppe.Visible = btnDeleteArbeitsgruppe.Visible = false;

			// Each item wraps its group object, which ShowInfo reads back through dieseGruppe.
			foreach (AufgabenLibrary.Library.Arbeitsgruppe gruppe in Program.AufgabenApi.Arbeitsgruppen)
			{
				if (lvArbeitsgruppen.InvokeRequired)
					lvArbeitsgruppen.Invoke(new Action(() => lvArbeitsgruppen.Items.Add(new AufgabenPlanung.CustomControls.ArbeitsgruppeListViewItem(gruppe) { Text=gruppe.GRUPPEN_NAME })));
				else
					lvArbeitsgruppen.Items.Add(new AufgabenPlanung.CustomControls.ArbeitsgruppeListViewItem(gruppe) { Text = gruppe.GRUPPEN_NAME });
			}
		}

		
		/// <summary>
		/// Populates the combobox with all users.
		/// </summary>
		private void InitializeUserComboBox()
		{
			if (cbGruppenchef.InvokeRequired)
				cbGruppenchef.Invoke(new Action(cbGruppenchef.Items.Clear));
			else
				cbGruppenchef.Items.Clear();

			// The combo displays each item's Text, which ShowInfo matches exactly against the
			// group's GRUPPENCHEF_NAME.
			foreach (AufgabenLibrary.Library.Mitarbeiter dieserMitarbeiter in Program.AufgabenApi.Mitarbeiterliste.GetMitarbeiter())
			{
				if (cbGruppenchef.InvokeRequired)
					cbGruppenchef.Invoke(new Action(()=>cbGruppenchef.Items.Add(new AufgabenPlanung.CustomControls.MitarbeiterComboBoxItem(dieserMitarbeiter))));
				else
					cbGruppenchef.Items.Add(new AufgabenPlanung.CustomControls.MitarbeiterComboBoxItem(dieserMitarbeiter));
			}
		}

		private void ShowInfo()
		{
			// With zero or several items selected nothing changes, so the panel keeps showing the
			// last group.
			if (lvArbeitsgruppen.SelectedItems.Count == 1)
			{
				btnDeleteArbeitsgruppe.Visible = true;
				gpArbeitsgruppe.Visible = true;
				AufgabenPlanung.CustomControls.ArbeitsgruppeListViewItem tagObj = lvArbeitsgruppen.SelectedItems[0] as AufgabenPlanung.CustomControls.ArbeitsgruppeListViewItem;
				editGruppe = tagObj.dieseGruppe;
				lblID.Text = string.Format(Sprachen.Arbeitsgruppen_Form_lang.lblID, editGruppe.GRUPPEN_ID);
				tbGruppenname.Text = editGruppe.GRUPPEN_NAME;
				// If no item text matches, FindStringExact returns -1 and the combo is left empty,
				// which BtnSave_Click then rejects.
				cbGruppenchef.SelectedIndex = cbGruppenchef.FindStringExact(editGruppe.GRUPPENCHEF_NAME);
			}
		}

		private void LvArbeitsgruppen_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowInfo();
		}

		private void BtnAddArbeitsgruppe_Click(object sender, EventArgs e)
		{
			Arbeitsgruppe_hinzufügen_Form form = new Arbeitsgruppe_hinzufügen_Form();
			
			if (form.ShowDialog() == DialogResult.OK)
			{
				AufgabenLibrary.Library.Arbeitsgruppe gruppe = new AufgabenLibrary.Library.Arbeitsgruppe();
				gruppe.GRUPPEN_NAME = form.GRUPPENNAME;
				gruppe.GRUPPENCHEF_ID = form.GRUPPENCHEF_ID;
			
				Program.AufgabenApi.CreateArbeitsgruppe(gruppe);
			}
		}

		private void BtnSave_Click(object sender, EventArgs e)
		{
			if (cbGruppenchef.SelectedItem == null)
			{
				MessageBox.Show(Sprachen.Arbeitsgruppen_Form_lang.error_gruppenchef_empty, Sprachen.Arbeitsgruppen_Form_lang.error_gruppenchef_empty_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (string.IsNullOrWhiteSpace(tbGruppenname.Text))
			{
				MessageBox.Show(Sprachen.Arbeitsgruppen_Form_lang.error_gruppenname_empty, Sprachen.Arbeitsgruppen_Form_lang.error_gruppenname_empty_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The values are written into the same group object that the list item holds, and only
			// then sent to UpdateArbeitsgruppe.
			editGruppe.GRUPPEN_NAME = tbGruppenname.Text;
			editGruppe.GRUPPENCHEF_ID = ((AufgabenPlanung.CustomControls.MitarbeiterComboBoxItem)cbGruppenchef.SelectedItem).dieserMitarbeiter.USER_ID;

			Program.AufgabenApi.UpdateArbeitsgruppe(editGruppe);
		}

		private void BtnDeleteArbeitsgruppe_Click(object sender, EventArgs e)
		{
			// Every task of the group must go through a confirmed reassignment dialog before the
			// group can be deleted.
			DataTable dtAufgaben = Program.AufgabenApi.GetAufgaben(editGruppe.GRUPPEN_ID, AufgabenLibrary.SubNodeType.KeinSubNode, false, true);
			int zuweisungCount = 0;
			foreach (DataRow drAufgabe in dtAufgaben.Rows)
			{
				long aufgabe_nr;
				// If A_NR does not parse, aufgabe_nr stays 0 and that value is passed to
				// GetAufgabe.
				long.TryParse(drAufgabe["A_NR"].ToString(), out aufgabe_nr);
				
				using Aufgabe_zuweisen form = new Aufgabe_zuweisen(Program.AufgabenApi.GetAufgabe(aufgabe_nr, true));
				if (form.ShowDialog() != DialogResult.OK)
				{
					// Cancelling one dialog stops the loop, so the count falls short of the row
					// count.
					break;
				}

				zuweisungCount++;
			}


			// With 3 tasks and a cancel on the second dialog, the count is 1, not 3, so deletion
			// is aborted, although the first dialog was already confirmed.
			if (zuweisungCount != dtAufgaben.Rows.Count)
			{
				MessageBox.Show(Sprachen.Arbeitsgruppen_Form_lang.MsgBoxArbeitsgruppeLöschenAbgebrochen, Sprachen.Arbeitsgruppen_Form_lang.MsgBoxArbeitsgruppeLöschenAbgebrochenTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// A group with no tasks skips the loop (0 equals 0) and goes straight to this
			// confirmation.
			if (MessageBox.Show(string.Format(Sprachen.Arbeitsgruppen_Form_lang.MsgBoxBestätigungLöschen, editGruppe.GRUPPEN_NAME), Sprachen.Arbeitsgruppen_Form_lang.MsgBoxBestätigungLöschenTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Program.AufgabenApi.DeleteArbeitsgruppe(editGruppe);
		}

		private void BtnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Arbeitsgruppen_Form_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes the form through the close button's own click handler.
			if (e.KeyCode == Keys.Escape)
				btnClose.PerformClick();
		}

		private void Arbeitsgruppen_Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Unsubscribing keeps a closed form from rebuilding its controls when later updates
			// are raised.
			Program.AufgabenApi.VerwaltungUpdated -= AufgabenApi_VerwaltungUpdated;
		}
	}
}
