/*
 * Reassigns one task to a work group or an employee, or deletes it, and writes the change through
 * Program.AufgabenApi. Both constructors run the same steps: set the texts, show the title and
 * description, check the radio button that matches the task's current target, then fill both combo
 * boxes and recolor the description. The view (work group or employee) only decides which list
 * entry is left out. The radio buttons pick which combo box is visible, and a selection in that
 * box enables the assign button, which stores the choice and closes the dialog.
 */
using AufgabenLibrary.Library;
using AufgabenPlanung.CustomControls;
using KL_HilfsklassenBilbliothek;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AufgabenPlanung.Verwaltung
{
    public partial class Aufgabe_zuweisen : DevComponents.DotNetBar.Metro.MetroForm
    {
        /// <summary>
        /// The task being edited; the assign click changes this same object before passing it to
        /// UpdateAufgabe.
        /// </summary>
        private Aufgabe dieseAufgabe;
        private enum EditMode { Mitarbeiter, Arbeitsgruppe }
        /// <summary>
        /// Set once by the constructor; decides whether the current group or the viewed employee is
        /// left out of its list.
        /// </summary>
        EditMode _editMode;
        /// <summary>
        /// Only the two-argument constructor sets this, so it is null in the work-group view.
        /// </summary>
        Mitarbeiter _dieserMitarbeiter;
        /// <summary>
        /// Constructor von Arbeitsgruppensicht.
        /// </summary>
        /// <param name="dieseAufgabe">Welche Aufgabe..</param>
        public Aufgabe_zuweisen(Aufgabe dieseAufgabe)
        {
            // Work-group view: the current group is left out of the group list, and every employee
            // can be chosen.
            _editMode = EditMode.Arbeitsgruppe;
            this.dieseAufgabe = dieseAufgabe;
            InitializeComponent();
            // Must run before FormatTitle, since it also writes lblTitle and would otherwise
            // overwrite the task title.
            InitializeLanguage();
            lblTitle.Text = this.FormatTitle();
            rtbbeschreibung.Rtf = dieseAufgabe.BESCHREIBUNG_RTF;
            // Checking a radio button raises SwitchRadioButtons while both lists are still empty,
            // so the assign button starts disabled. Filling the lists afterwards can select the
            // current target and enable it through the selection handlers.
            if (dieseAufgabe.AUFGABE_AN_G_ODER_U == "G") { rbArbeitsgruppen.Checked = true; }
            else { rbMitarbeiter.Checked = true; }
            InitializeArbeitsgruppen();
            InitializeMitarbeiter();
            RtfColorFix();
        }
        /// <summary>
        /// Constructor von Mitarbeiter.
        /// </summary>
        /// <param name="dieseAufgabe">Welche Aufgabe.</param>
        /// <param name="dieserMitarbeiter">Mitarbeiter - Sicht</param>
        public Aufgabe_zuweisen(Aufgabe dieseAufgabe, Mitarbeiter dieserMitarbeiter)
        {
            // Employee view: the viewed employee is left out of the employee list, and every group
            // can be chosen.
            _dieserMitarbeiter = dieserMitarbeiter;
            _editMode = EditMode.Mitarbeiter;
            this.dieseAufgabe = dieseAufgabe;
            InitializeComponent();
            InitializeLanguage();
            lblTitle.Text = this.FormatTitle();
            rtbbeschreibung.Rtf = dieseAufgabe.BESCHREIBUNG_RTF;
            if (dieseAufgabe.AUFGABE_AN_G_ODER_U == "G") { rbArbeitsgruppen.Checked = true; }
            else { rbMitarbeiter.Checked = true; }
            InitializeArbeitsgruppen();
            InitializeMitarbeiter();
            // Runs last because it rewrites the RTF set above.
            RtfColorFix();
        }

        private string FormatTitle()
        {
            // Prefixes marks for a repeating task and a carousel task, e.g. WIEDERHOLUNG 2,
            // KARUSSEL_AUFGABE true and TITEL "Bericht" give "ʘ ↂ Bericht"; WIEDERHOLUNG 0 and
            // false give just the title.
            return (dieseAufgabe.WIEDERHOLUNG > 0 ? "ʘ " : "") + (dieseAufgabe.KARUSSEL_AUFGABE ? "ↂ " : "") + dieseAufgabe.TITEL;
        }

        private void RtfColorFix()
        {
            // Recolors the description RTF to suit the configured style: the dark variant only for
            // VisualStudio2012Dark, the light one for every other style.
            if (Properties.Settings.Default.StyleManagerStyle == eStyle.VisualStudio2012Dark)
            {
                rtbbeschreibung.Rtf = Hilfsklasse.RTFFarbenanpassenDarkTheme(rtbbeschreibung.Rtf);
            }
            else
            {
                rtbbeschreibung.Rtf = Hilfsklasse.RTFFarbenanpassenLightTheme(rtbbeschreibung.Rtf);
            }
        }

        private void InitializeLanguage()
        {
            // Changes the culture of the whole current thread, not only of this form, so it stays
            // in effect after the dialog closes.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
            btnLöschen.Text = Sprachen.Aufgabe_zuweisen_Form_lang.btnLöschen;
            btnZuweisen.Text = Sprachen.Aufgabe_zuweisen_Form_lang.btnZuweisen;
            this.Text = Sprachen.Aufgabe_zuweisen_Form_lang.formTitle;
            lblVerteilen.Text = Sprachen.Aufgabe_zuweisen_Form_lang.lblVerteilen;
            lblTitle.Text = Sprachen.Aufgabe_zuweisen_Form_lang.lblTitle;
            rbMitarbeiter.Text = Sprachen.Aufgabe_zuweisen_Form_lang.rbMitarbeiter;
            rbArbeitsgruppen.Text = Sprachen.Aufgabe_zuweisen_Form_lang.rbArbeitsgruppen;
        }

        /// <summary>
        /// Füllt die Arbeitsgruppenliste falls erforderlich.
        /// </summary>
        private void InitializeArbeitsgruppen()
        {
            cbArbeitsgruppen.Items.Clear();
            foreach (Arbeitsgruppe Gruppe in Program.AufgabenApi.Arbeitsgruppen)
            {
                bool hinzufügen = true;
                // In the work-group view the group being deleted is left out, so the task cannot
                // stay on it.
                if (_editMode == EditMode.Arbeitsgruppe && Gruppe.GRUPPEN_ID == dieseAufgabe.AUFGABE_AN_ID) { hinzufügen = false; }
                if (hinzufügen)
                {
                    ArbeitsgruppenComboBoxItem item = new ArbeitsgruppenComboBoxItem(Gruppe.GRUPPEN_ID, Gruppe.GRUPPEN_NAME);
                    cbArbeitsgruppen.Items.Add(item);
                    // Preselects the group the task is assigned to; setting SelectedItem raises
                    // SelectedValueChanged, which enables the assign button. In the work-group
                    // view that group was skipped above, so nothing is preselected.
                    if (dieseAufgabe.AUFGABE_AN_G_ODER_U == "G" && dieseAufgabe.AUFGABE_AN_ID == Gruppe.GRUPPEN_ID)
                    {
                        cbArbeitsgruppen.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Füllt falls erforderlich die Mitarbeiter Drop Down Box.
        /// </summary>
        private void InitializeMitarbeiter()
        {
            cbMitarbeiter.Items.Clear();
            // Copies the employee list before iterating it.
            List<Mitarbeiter> alleMitarbeiter = new List<Mitarbeiter>(Program.AufgabenApi.Mitarbeiterliste.GetMitarbeiter());
            foreach (Mitarbeiter mitarbeiter in alleMitarbeiter)
            {
                bool hinzufügen = true;
                // The mode check comes first, so _dieserMitarbeiter is only read in the employee
                // view, where it is set.
                if (_editMode == EditMode.Mitarbeiter && mitarbeiter.USER_ID == _dieserMitarbeiter.USER_ID) { hinzufügen = false; }
                if (hinzufügen)
                {
                    MitarbeiterComboBoxItem item = new MitarbeiterComboBoxItem(mitarbeiter);
                    cbMitarbeiter.Items.Add(item);
                    // Preselects the assigned employee when the task targets a user ("U");
                    // selecting raises SelectedIndexChanged, which enables the assign button.
                    if (dieseAufgabe.AUFGABE_AN_G_ODER_U == "U" && dieseAufgabe.AUFGABE_AN_ID == mitarbeiter.USER_ID)
                    {
                        cbMitarbeiter.SelectedItem = item;
                    }
                }
            }
        }

        private void btnLöschen_Click(object sender, EventArgs e)
        {
            DialogResult JaNein = MessageBox.Show(Sprachen.Aufgabe_zuweisen_Form_lang.MsgBoxAufgabeLöschen, Sprachen.Aufgabe_zuweisen_Form_lang.MsgBoxAufgabeLöschenTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The designer gives this button DialogResult.OK, so the form would close after any
            // click; the No branch resets DialogResult to None to stop that.
            if (JaNein == DialogResult.Yes)
            {
                // Closes the dialog only after a confirmed deletion; answering No keeps the dialog open.
                Program.AufgabenApi.DeleteAufgabe(dieseAufgabe);
                this.Close();
            }
            else this.DialogResult = DialogResult.None;

        }

        private void btnZuweisen_Click(object sender, EventArgs e)
        {
            if (rbArbeitsgruppen.Checked)
            {     
                // Assigning to a group stores the group id and resets BEARBEITET_USERID to 0,
                // while assigning to an employee stores the user id as both target and editor.
                dieseAufgabe.AUFGABE_AN_ID = ((ArbeitsgruppenComboBoxItem)cbArbeitsgruppen.SelectedItem).GRUPPEN_ID;
                dieseAufgabe.AUFGABE_AN_G_ODER_U = "G";
                dieseAufgabe.BEARBEITET_USERID = 0;
            }
            else
            {
                dieseAufgabe.AUFGABE_AN_ID = ((MitarbeiterComboBoxItem)cbMitarbeiter.SelectedItem).dieserMitarbeiter.USER_ID;
                dieseAufgabe.BEARBEITET_USERID = ((MitarbeiterComboBoxItem)cbMitarbeiter.SelectedItem).dieserMitarbeiter.USER_ID;
                dieseAufgabe.AUFGABE_AN_G_ODER_U = "U";
            }

            if (_editMode == EditMode.Mitarbeiter)
            {
                // In the employee view, if the viewed employee created the task, the current user
                // becomes its creator; e.g. viewed employee 7 created it and the current user is
                // 3, so ANLAGE_USERID becomes 3.
                if (_dieserMitarbeiter?.USER_ID == dieseAufgabe.ANLAGE_USERID) dieseAufgabe.ANLAGE_USERID = Program.AufgabenApi.DieserMitarbeiter.USER_ID;
            }
            Program.AufgabenApi.UpdateAufgabe(dieseAufgabe);
            // The button's designer DialogResult is OK, so a modal caller sees OK after the
            // update.
            this.Close();
        }


        private void GruppenaufgabeAendern_Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so Escape reaches the form even when a child
            // control has focus. Closing without a DialogResult makes a modal ShowDialog return
            // Cancel, and nothing is saved.
            if(e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void cbArbeitsgruppen_SelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the button is enabled only while a
            // group is chosen.
            this.btnZuweisen.Enabled = cbArbeitsgruppen.SelectedIndex >= 0;
        }

        private void cbMitarbeiter_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnZuweisen.Enabled = cbMitarbeiter.SelectedIndex >= 0;
        }

        private void SwitchRadioButtons(object sender, EventArgs e)
        {
            // Handles CheckedChanged of both radio buttons; the sender decides which combo box is
            // shown, and the assign button follows the selection in that box.
            RadioButton rb = sender as RadioButton;
            
            if (rb != null)
            {
                if (rb == this.rbMitarbeiter)
                {
                    cbArbeitsgruppen.Visible = false;
                    cbMitarbeiter.Visible = true;
                    btnZuweisen.Enabled = cbMitarbeiter.SelectedItem != null;
                }
                else if(rb == this.rbArbeitsgruppen)
                {
                    cbMitarbeiter.Visible = false;
                    cbArbeitsgruppen.Visible = true;
                    btnZuweisen.Enabled = cbArbeitsgruppen.SelectedItem != null;
                }
            }
        }
    }
}
