/*
 * Shows a time-tracking window for one task and keeps its entry in step with the server through
 * Program.AufgabenApi. The two radio buttons drive the state: checking Anwesend calls
 * ZeiterfassungStarten, and checking Abwesend ends the entry with the current note and closes the
 * window once the entry is no longer active. The first constructor starts a new entry; the second
 * resumes an entry that is already active. The note is sent on the save button, F2 or Ctrl+S, and
 * whenever the window loses focus. A stop by the server arrives through AufgabeUpdated and is
 * replayed as a click on Abwesend; that subscription is removed when the form closes.
 */
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary;
using AufgabenPlanung.Sprachen;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AufgabenPlanung.Zeiterfassung
{
    public partial class Zeiterfassung_Form : MetroForm
    {
        /// <summary>
        /// Task being tracked; its A_NR filters incoming update events and is passed when tracking
        /// starts.
        /// </summary>
        private Aufgabe dieseAufgabe;
        /// <summary>
        /// Current entry, replaced by what the API returns; null in the first constructor until a
        /// start succeeds.
        /// </summary>
        private AufgabenLibrary.Library.Zeiterfassung zeiterfassung;

        public Zeiterfassung_Form(Aufgabe dieseAufgabe)
        {
            this.dieseAufgabe = dieseAufgabe;
            InitializeComponent();
            lblNotiz.Text = string.Empty;
            Text = string.Format(Text, dieseAufgabe.A_NR.ToString());
            lblAufgabenTitel.Text = dieseAufgabe.TITEL;
            lblMitarbeiterId.Text = string.Format(lblMitarbeiterId.Text, Program.AufgabenApi.DieserMitarbeiter.USER_ID);
            lblStatus.Text = string.Empty;
            btnNotizSpeichern.Visible = false;
            // The handlers are attached before Anwesend is checked, so that assignment fires
            // RbAnwesend_CheckedChanged and starts tracking at once. The designer leaves Abwesend
            // checked, so the assignment is a real change.
            rbAnwesend.CheckedChanged += this.RbAnwesend_CheckedChanged;
            rbAbwesend.CheckedChanged += this.RbAbwesend_CheckedChanged;

            // per Voreinstellung ist Anwesend ausgewählt
            rbAnwesend.Checked = true;

            //Event für das Fremd-Beenden der eigenen Zeiterfassung
            Program.AufgabenApi.AufgabeUpdated += this.AufgabenApi_AufgabeUpdated;

            InitializeLanguage();
        }

        private void AufgabenApi_AufgabeUpdated(object sender, AufgabeEventArgs e)
        {
            // Only a server stop for this very task is handled; other tasks and other actions are
            // ignored. PerformClick checks Abwesend, which runs RbAbwesend_CheckedChanged and thus
            // ends and closes exactly as a user click would.
            if(e.Aufgabe.A_NR == dieseAufgabe.A_NR &&
                e.Aktion == AufgabenLibrary.ServerLibrary.NachrichtenTypen.AufgabeAktion.AufgabeZeiterfassungStopByServer)
            {
                //Ist das Fenster im eigenen Thread verarbeitet?
                if(rbAbwesend.InvokeRequired)
                {
                    // das Fenster muss hier über Invoke wegen Cross Thread geändert werden
                    rbAbwesend.Invoke(new MethodInvoker(() => rbAbwesend.PerformClick()));
                }
                else
                {
                    rbAbwesend.PerformClick();
                }
            }
        }

        private void InitializeLanguage()
        {
            // Applies only to the calling thread, so later time formatting and resource lookups on
            // this thread use the configured language.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(AufgabenPlanung.Properties.Settings.Default.LANG_CODE);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(AufgabenPlanung.Properties.Settings.Default.LANG_CODE);
        }

        public Zeiterfassung_Form(Aufgabe dieseAufgabe, AufgabenLibrary.Library.Zeiterfassung aktiveZeiterfassung)
        {
            this.dieseAufgabe = dieseAufgabe;
            InitializeComponent();
            // Checked is set before the handlers are attached further down, so resuming an active
            // entry does not start a second one.
            rbAnwesend.Checked = true;
            lblNotiz.Text = string.Empty;
            this.zeiterfassung = aktiveZeiterfassung;
            Text = string.Format(Text, dieseAufgabe.A_NR.ToString());
            lblAufgabenTitel.Text = dieseAufgabe.TITEL;
            tbNotiz.Text = aktiveZeiterfassung.NOTIZ;
            lblStatus.Text = string.Empty;
            metroStatusBar1.BackgroundStyle.BackColor = Color.Red;
            metroStatusBar1.BackgroundStyle.BackColor2 = Color.Yellow;
            // The start time is taken from the resumed entry, not from the current clock.
            lblAktivSeit.Text = string.Format(lblAktivSeit.Text, aktiveZeiterfassung.ANFANGSZEIT.ToShortTimeString());
            lblMitarbeiterId.Text = string.Format(Sprachen.Zeiterfassung_Form_lang.lblMitarbeiterId, Program.AufgabenApi.DieserMitarbeiter.USER_ID.ToString());
            metroStatusBar1.Refresh();
            btnNotizSpeichern.Visible = aktiveZeiterfassung.ZEITERFASSUNG_IST_AKTIV;
            rbAnwesend.CheckedChanged += this.RbAnwesend_CheckedChanged;
            rbAbwesend.CheckedChanged += this.RbAbwesend_CheckedChanged;
            Program.AufgabenApi.AufgabeUpdated += this.AufgabenApi_AufgabeUpdated;
        }

        private void RbAbwesend_CheckedChanged(object sender, EventArgs e)
        {
            if(rbAbwesend.Checked)
            {
                this.zeiterfassung.ENDZEIT = DateTime.Now;
                this.zeiterfassung.NOTIZ = tbNotiz.Text;
                // If the API returns null, the local entry with ENDZEIT and NOTIZ already set is
                // kept.
                this.zeiterfassung = Program.AufgabenApi.ZeiterfassungBeenden(zeiterfassung, false) ?? this.zeiterfassung;
                // Close raises FormClosing, which sees the inactive entry and lets the window
                // close without asking.
                if(this.zeiterfassung != null && !this.zeiterfassung.ZEITERFASSUNG_IST_AKTIV)
                    this.Close();
            }
        }

        private void RbAnwesend_CheckedChanged(object sender, EventArgs e)
        {
            if(rbAnwesend.Checked)
            {
                this.zeiterfassung = Program.AufgabenApi.ZeiterfassungStarten(dieseAufgabe.A_NR);
                if(this.zeiterfassung.ZEITERFASSUNG_IST_AKTIV)
                {
                    this.btnNotizSpeichern.Visible = true;
                    metroStatusBar1.BackgroundStyle.BackColor = Color.Red;
                    metroStatusBar1.BackgroundStyle.BackColor2 = Color.Yellow;
                    // The time shown comes from the local clock at the moment of the click, not
                    // from the returned entry.
                    lblAktivSeit.Text = string.Format(lblAktivSeit.Text, DateTime.Now.ToShortTimeString());
                    metroStatusBar1.Refresh();
                }
            }
        }

        private void Zeiterfassung_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an active entry prompts. Yes ends it and lets closing continue; No sets Cancel,
            // so the window stays open and tracking keeps running.
            if(this.zeiterfassung != null && this.zeiterfassung.ZEITERFASSUNG_IST_AKTIV)
            {
                if(MessageBox.Show(Zeiterfassung_Form_lang.MsgBoxZeiterfassungBeenden, Zeiterfassung_Form_lang.MsgBoxZeiterfassungBeendenTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Program.AufgabenApi.ZeiterfassungBeenden(this.zeiterfassung, false);
                    return;
                }

                e.Cancel = true;
                return;
            }
        }
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Ein geschlossenes Fenster hört nicht mehr auf den Stopp durch den Server.
            Program.AufgabenApi.AufgabeUpdated -= this.AufgabenApi_AufgabeUpdated;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// The API call runs synchronously on the UI thread. The method then returns to its caller
        /// at the await, so the "saved" status stays visible for about 1000 ms before it is
        /// cleared, without blocking the window.
        /// </summary>
        private async void NotizSpeichern()
        {
            this.lblStatus.Text = Zeiterfassung_Form_lang.lblStatusSpeichern;
            this.zeiterfassung.NOTIZ = tbNotiz.Text;
            this.zeiterfassung = Program.AufgabenApi.ZeiterfassungNotizUpdaten(this.zeiterfassung) ?? this.zeiterfassung;
            this.lblStatus.Text = Zeiterfassung_Form_lang.lblStatusGespeichert;
            await Task.Delay(1000);
            this.lblStatus.Text = string.Empty;
        }

        private void btnNotizSpeichern_Click(object sender, EventArgs e)
        {
            NotizSpeichern();
        }

        private void Zeiterfassung_Form_Deactivate(object sender, EventArgs e)
        {
            // Losing focus saves the note, so switching to another window keeps the typed text on
            // the server.
            NotizSpeichern();
        }

        private void Zeiterfassung_Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before the text box does. && binds tighter than
            // ||, so either F2 alone or Ctrl+S triggers a save.
            if (e.KeyCode == Keys.F2 || e.Control && e.KeyCode == Keys.S)
            {
                btnNotizSpeichern.PerformClick();
            }
        }
    }
}
