/*
 * Shown for a time entry left open by a faulty logout: the constructor fills the labels and note
 * from that entry and its task, then the user either saves the note and lets the timer keep
 * running via a flag on Program, or ends the entry at the time chosen in dtpEndzeit. Both buttons
 * copy the note text into the entry before calling the API, then close the dialog.
 */
using System;
using System.Windows.Forms;
using AufgabenLibrary.Library;

namespace AufgabenPlanung.Zeiterfassung
{
    public partial class Zeiterfassung_Fehlerhafter_Logout_Form : DevComponents.DotNetBar.Metro.MetroForm
    {
        AufgabenLibrary.Library.Zeiterfassung zeiterfassung;
        Aufgabe dieseAufgabe;

        /// <summary>
        /// Fragt ob die Zeit fortgeführt werden soll.
        /// </summary>
        public Zeiterfassung_Fehlerhafter_Logout_Form(
            AufgabenLibrary.Library.Zeiterfassung zeiterfassung
            )
        {
            InitializeComponent();

            this.zeiterfassung = zeiterfassung;

            // The task is looked up with true first, and again with false only when that result
            // reports AUFGABE_EXISTIERT as false.
            dieseAufgabe = Program.AufgabenApi.GetAufgabe(zeiterfassung.A_NR, true);
            if (dieseAufgabe.AUFGABE_EXISTIERT == false)
            {
                dieseAufgabe = Program.AufgabenApi.GetAufgabe(zeiterfassung.A_NR, false);
            }

            tbNotiz.Text = zeiterfassung.NOTIZ;
            lblAnfangszeitText.Text = zeiterfassung.ANFANGSZEIT.ToString();
            lblMitarbeiterText.Text = Program.AufgabenApi.DieserMitarbeiter.USERNAME;
            lblAufgabeTitel.Text = dieseAufgabe.TITEL;
        }

        private void btnWeiterlaufen_Click(object sender, EventArgs e)
        {
            zeiterfassung.NOTIZ = tbNotiz.Text;
            // The entry returned by the API replaces the held one.
            zeiterfassung = Program.AufgabenApi.ZeiterfassungNotizUpdaten(zeiterfassung);

            // Zeiterfassung läuft intern wieder beim öffnen des Programms weiter,
            // wenn dieser Wert auf true gesetzt wird.
            Program.zeiterfassungLäuftWeiter = true;

            Close();
        }

        private void btnNachtragen_Click(object sender, EventArgs e)
        {
            zeiterfassung.NOTIZ = tbNotiz.Text;
            // The end time comes only from the picker; the note is saved in the same call.
            zeiterfassung.ENDZEIT = dtpEndzeit.Value;
            Program.AufgabenApi.ZeiterfassungBeenden(zeiterfassung, true);

            Close();
        }
    }
}
