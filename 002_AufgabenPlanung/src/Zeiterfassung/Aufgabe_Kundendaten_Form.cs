/*
 * Edits a task's customer number and billing flag. The constructor copies both from the task into
 * the controls. Save checks through Program.AufgabenApi.GetKunde that the entered customer exists,
 * then writes both values back to the task and to Kundennummer. For an unknown number it opens
 * Kunden_Daten_Form to create that customer, and writes back only if that dialog returns OK.
 * Otherwise it keeps this dialog open. The search button and leaving the text box fill in the
 * customer name.
 */
using System;
using System.Windows.Forms;
using AufgabenLibrary.Library;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using AufgabenPlanung.Sprachen;

namespace AufgabenPlanung.Zeiterfassung
{
    /// <summary>
    /// Das Form für die Bearbeitung der Kundendaten für eine Aufgabe
    /// </summary>
    public partial class Aufgabe_Kundendaten_Form : MetroForm
    {
        /// <summary>
        /// Die aktive Aufgabe
        /// </summary>
        private Aufgabe dieseAufgabe;


        /// <summary>
        /// Die endgültige Kundennummer
        /// </summary>
        public string Kundennummer { get; set; }


        /// <summary>
        /// Erstellt das Bearbeitungsfenster für die Kundendaten
        /// </summary>
        /// <param name="dieseAufgabe">Die aktive Aufgabe</param>
        public Aufgabe_Kundendaten_Form (ref Aufgabe dieseAufgabe)
        {
            // Controls must exist before they are filled. Setting tbKundennummer.Text raises
            // TextChanged, which enables Save for a non-empty number, since the designer starts
            // Save disabled.
            this.InitializeComponent();
            this.dieseAufgabe = dieseAufgabe;

            this.chkAufgabeWirdAbgerechnet.Checked = dieseAufgabe.AUFGABE_WIRD_ABGERECHNET;
            this.Kundennummer = dieseAufgabe.KUNDENNUMMER;
            this.tbKundennummer.Text = dieseAufgabe.KUNDENNUMMER;

            // Runs last, so the language resources overwrite the designer's default texts.
            this.InitializeLanguage();
        }

        
        /// <summary>
        /// Initialisiert alle sprachabhängigen Elemente in diesem Form
        /// </summary>
        private void InitializeLanguage()
        {
            // Changes the culture of the whole current thread, not just this form, so the resource
            // lookups below return texts in the configured language.
            System.Threading.Thread.CurrentThread.CurrentCulture   = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);

			this.Text                         = Aufgabe_Kundendaten_Form_lang.Fenstertitel;
			this.lblKundennummer.Text         = Aufgabe_Kundendaten_Form_lang.lblKundennummer;
			// This placeholder stays until a customer name is found; TbKundennummer_Leave resets
			// the label to the same text.
			this.lblKundenname.Text           = Aufgabe_Kundendaten_Form_lang.lblKundenname;
			this.chkAufgabeWirdAbgerechnet.Text = Aufgabe_Kundendaten_Form_lang.chkAufgabeWirdAbgerechnet;
			this.btnAbbrechen.Text            = Aufgabe_Kundendaten_Form_lang.btnAbbrechen;
			this.btnSpeichern.Text            = Aufgabe_Kundendaten_Form_lang.btnSpeichern;
		}


        #region Eventhandling
        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The button's designer DialogResult of OK closes the form once this handler returns,
        /// unless the handler resets it.
        /// </summary>
        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            // Prüfen, ob der Kunde existiert
            if (Program.AufgabenApi.GetKunde(this.tbKundennummer.Text) != null)
            {
                this.dieseAufgabe.AUFGABE_WIRD_ABGERECHNET = this.chkAufgabeWirdAbgerechnet.Checked;
                this.dieseAufgabe.KUNDENNUMMER = this.tbKundennummer.Text;
                this.Kundennummer = this.tbKundennummer.Text;
            }
            else
            {
                // Neuanlage des Kunden
                using Kunden_Daten_Form kundenDatenForm = new Kunden_Daten_Form(this.tbKundennummer.Text);
                // Only a confirmed new customer leads to the task being updated with the entered
                // number.
                if (kundenDatenForm.ShowDialog() == DialogResult.OK)
                {
                    this.dieseAufgabe.AUFGABE_WIRD_ABGERECHNET = this.chkAufgabeWirdAbgerechnet.Checked;
                    this.dieseAufgabe.KUNDENNUMMER = this.tbKundennummer.Text;
                    this.Kundennummer = this.tbKundennummer.Text;
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // None replaces the OK set by the button, so the dialog stays open and the
                    // task is not changed.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
        }

        /// <summary>
        /// The search dialog opens with the current text as its starting value.
        /// </summary>
        private void btnSucheKundennummer_Click(object sender, EventArgs e)
        {
            using Kunden_Form kundenForm = new Kunden_Form(true, this.tbKundennummer.Text);
            if (kundenForm.ShowDialog() == DialogResult.OK)
            {
                // Setting the text raises TextChanged and so enables Save.
                this.tbKundennummer.Text       = kundenForm.SelectedKunde.Kundennummer;
                this.lblKundenname.Text         = kundenForm.SelectedKunde.Kundenname;
            }
        }

        private void tbKundennummer_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text enables Save, even if it is only whitespace; whether the customer
            // exists is checked only on save.
            this.btnSpeichern.Enabled = (this.tbKundennummer.Text.Length > 0);
        }

        private void tbKundennummer_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the customer search instead of saving.
            if (e.KeyCode == Keys.Enter)
                this.btnSucheKundennummer.PerformClick();
        }

        private void TbKundennummer_Leave(object sender, EventArgs e)
        {
            // An empty field or an unknown number falls through and resets the label to the
            // placeholder.
            if (this.tbKundennummer.Text.Length > 0)
            {
                IKunde kunde = Program.AufgabenApi.GetKunde(this.tbKundennummer.Text);
                if (kunde != null)
                {
                    this.lblKundenname.Text = kunde.Kundenname;
                    return;
                }
            }

            this.lblKundenname.Text = Aufgabe_Kundendaten_Form_lang.lblKundenname;
        }
        #endregion
    }
}
