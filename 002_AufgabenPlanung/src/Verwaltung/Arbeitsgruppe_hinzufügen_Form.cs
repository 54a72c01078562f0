/*
 * Dialog that asks for a group name and a group leader, then exposes both through read-only
 * properties. The constructor builds the controls, fills the leader list from
 * Program.AufgabenApi.Mitarbeiterliste and then applies the configured culture and localized
 * texts. Because btnAdd carries DialogResult.OK, btnAdd_Click resets the result to None when input
 * is missing, which keeps the dialog open. Callers should read GRUPPENNAME and GRUPPENCHEF_ID only
 * after an OK result.
 */
using AufgabenLibrary.Library;
using AufgabenPlanung.CustomControls;
using System;
using System.Windows.Forms;

namespace AufgabenPlanung.Verwaltung
{
    public partial class Arbeitsgruppe_hinzufügen_Form : DevComponents.DotNetBar.Metro.MetroForm
    {
        // ATTRIBUTES
        private string _GRUPPENNAME = "";
        /// <summary>
        /// Stays 0 until a leader has been selected and confirmed.
        /// </summary>
        private int _GRUPPENCHEF_ID;

        // PROPERTIES
        public string GRUPPENNAME
        {
            get { return _GRUPPENNAME; }
        }

        public int GRUPPENCHEF_ID
        {
            get { return _GRUPPENCHEF_ID; }
        }

        // CONSTRUCTORS
        public Arbeitsgruppe_hinzufügen_Form()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because cbGruppenchef is created there.
            InitializeUserComboBox();
            InitializeLanguage();

            this.CenterToParent();
        }

        // METHODS
        private void InitializeLanguage()
        {
            // Changes the culture of the whole current thread, not only of this form.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);

            btnAdd.Text = Sprachen.Arbeitsgruppe_hinzufügen_Form_lang.btnAdd;
            btnCancel.Text = Sprachen.Arbeitsgruppe_hinzufügen_Form_lang.btnCancel;
            this.Text = Sprachen.Arbeitsgruppe_hinzufügen_Form_lang.formTitle;
            gpGruppeHinzufügen.Text = Sprachen.Arbeitsgruppe_hinzufügen_Form_lang.gpGruppeHinzufügen;
            lblGruppenchef.Text = Sprachen.Arbeitsgruppe_hinzufügen_Form_lang.lblGruppenchef;
            lblGruppenname.Text = Sprachen.Arbeitsgruppe_hinzufügen_Form_lang.lblGruppenname;
        }

        private void AufgabenApi_MitarbeiterlisteChanged(object sender, EventArgs e)
        {
            // Invoke runs the refill on the thread that owns the combo box.
            this.cbGruppenchef.Invoke(
                new MethodInvoker(delegate
                {
                    InitializeUserComboBox();
                }
            ));
        }

        private void Arbeitsgruppe_hinzufügen_Load(object sender, EventArgs e)
        {
        }

        private void InitializeUserComboBox()
        {
            // Clearing first keeps a refill from duplicating entries.
            cbGruppenchef.Items.Clear();
            foreach (Mitarbeiter m in Program.AufgabenApi.Mitarbeiterliste)
            {
                // ToUpper makes the match case-insensitive, so "admin" is excluded as well.
                if (m.USERNAME.ToUpper() != "ADMIN")
                    cbGruppenchef.Items.Add(new MitarbeiterComboBoxItem(m));
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Both fields are checked before reporting, so a single message covers either gap.
            bool error = false;
            if (!string.IsNullOrWhiteSpace(tbGruppenname.Text))
            {
                _GRUPPENNAME = tbGruppenname.Text;
            }
            else error = true;

            if (cbGruppenchef.SelectedItem != null)
            {
                _GRUPPENCHEF_ID = ((MitarbeiterComboBoxItem)cbGruppenchef.SelectedItem).dieserMitarbeiter.USER_ID;
            }
            else error = true;

            if (error)
            {
                // Cancels the close that btnAdd's DialogResult.OK would otherwise trigger.
                this.DialogResult = DialogResult.None;
                MessageBox.Show("Bitte füllen Sie alle Felder aus!", "Eingabe erforderlich", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Arbeitsgruppe_hinzufügen_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void Arbeitsgruppe_hinzufügen_Form_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape reaches the form even while a child control has focus, because KeyPreview is
            // set.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
