/*
 * Edits the user's personal settings, which live in Properties.Settings.Default, in a tabbed
 * dialog. The constructor first copies each saved value into its control. It then attaches the
 * change handlers, so loading does not trigger them, builds the theme and font-size lists, and
 * labels everything through InitializeLanguage. Theme and colour tint are applied as soon as they
 * change, and font size is also saved at once; all other values are written only by
 * Btn_save_Click. A language change relabels this form at once by switching the thread culture,
 * but it is stored only on save. The print tabs open the ListLabel designer on the task and
 * task-list templates and can reset them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

using System.Windows.Forms;

using AufgabenLibrary;
using AufgabenPlanung.CustomControls;
using AufgabenPlanung.Sprachen;
using combit.ListLabel20;
using combit.ListLabel20.DataProviders;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;

namespace AufgabenPlanung
{
    public partial class Persoenliche_Einstellungen : DevComponents.DotNetBar.Metro.MetroForm
    {
        /// <summary>
        /// Set only by Btn_save_Click, when the chosen language differs from the stored LANG_CODE;
        /// read from outside through LanguageChanged.
        /// </summary>
        private bool languageChanged = false;

        /// <summary>
        /// The main form passed in by the caller; used here only so a new font size can be applied
        /// to it at once.
        /// </summary>
        private Aufgabenplanung_Form mainForm;

        /// <summary>
        /// Set to true by a layout reset or by toggling the duration display, and never cleared
        /// here, so toggling twice still leaves it true; exposed for the code that opened this
        /// dialog.
        /// </summary>
        public bool ProgrammNeustart = false;
        public bool LanguageChanged => this.languageChanged;

        /// <summary>
        /// With no argument the culture comes from the saved LANG_CODE, otherwise from lang_code,
        /// e.g. "en-gb" from the language combo. Both CurrentCulture and CurrentUICulture of the
        /// calling thread are replaced and stay in effect after this form closes. The texts below
        /// are then read from the language resource for that UI culture, which is why the cultures
        /// are set first. An unknown culture name makes the CultureInfo constructor throw. Controls
        /// not relabeled here keep their designer resource text.
        /// </summary>
        private void InitializeLanguage(string lang_code = "")
        {
            if (string.IsNullOrWhiteSpace(lang_code))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(lang_code);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang_code);
            }


            // MetroForm.Text
            this.Text = Persönliche_Einstellungen_Form_lang.formTitle;

            // Label (gewöhnliches)

            lblAufgabendauer.Text = Persönliche_Einstellungen_Form_lang.lblAufgabendauer;
            lblSprache.Text = Persönliche_Einstellungen_Form_lang.lblSprache;
            lblStandardwichtigkeit.Text = Persönliche_Einstellungen_Form_lang.lblStandardwichtigkeit;
            lblTobitSync1.Text = Persönliche_Einstellungen_Form_lang.lblTobitSync1;
            lblTobitSync2.Text = Persönliche_Einstellungen_Form_lang.lblTobitSync2;
            lblTobitSyncInfo.Text = Persönliche_Einstellungen_Form_lang.lblTobitSyncInfo;
            lblZeichenGruppenchef.Text = Persönliche_Einstellungen_Form_lang.lblZeichenGruppenchef;


            // Tab-Überschriften

            stiAnsicht.Text = Persönliche_Einstellungen_Form_lang.stiAnsicht;
            stiNeueAufgaben.Text = Persönliche_Einstellungen_Form_lang.stiNeueAufgaben;
            stiTobitSync.Text = Persönliche_Einstellungen_Form_lang.stiTobitSync;

            // Tab: Drucken

            btnDruckAufgabenListeVorlageReset.Text = Persönliche_Einstellungen_Form_lang.btnDruckAufgabenListeVorlageReset;
            btnDruckAufgabenListeVorlageÄndern.Text = Persönliche_Einstellungen_Form_lang.btnDruckAufgabenListeVorlageÄndern;
            btnDruckAufgabeVorlageReset.Text = Persönliche_Einstellungen_Form_lang.btnDruckAufgabeVorlageReset;
            btnDruckAufgabeVorlageÄndern.Text = Persönliche_Einstellungen_Form_lang.btnDruckAufgabeVorlageÄndern;

            lblDruckAufgabe.Text = Persönliche_Einstellungen_Form_lang.lblDruckAufgabe;
            lblDruckAufgabenliste.Text = Persönliche_Einstellungen_Form_lang.lblDruckAufgabenliste;


            stiDrucken.Text = Persönliche_Einstellungen_Form_lang.stiDrucken;


            // Tab: Benachrichtigungen
            lblNotifyInfo.Text = Persönliche_Einstellungen_Form_lang.lblNotifyInfo;
            chkNotifyChat.Text = Persönliche_Einstellungen_Form_lang.chkNotifyChat;
            chkNotifyAufgabenEmail.Text = Persönliche_Einstellungen_Form_lang.chkNotifyAufgabenEmail;

            chkNotifyAufgaben.Text = Persönliche_Einstellungen_Form_lang.chkNotifyAufgaben;
            chkNotifyGruppenEmail.Text = Persönliche_Einstellungen_Form_lang.chkNotifyGruppenEmail;
            chkNotifyGruppen.Text = Persönliche_Einstellungen_Form_lang.chkNotifyGruppen;
            
            gpNotifyAufgaben.Text = Persönliche_Einstellungen_Form_lang.gpNotifyAufgaben;
            gpNotifyGruppen.Text = Persönliche_Einstellungen_Form_lang.gpNotifyGruppen;
            stiBenachrichtigungen.Text = Persönliche_Einstellungen_Form_lang.stiBenachrichtigungen;




            // Buttons

            btn_LayoutReset.Text = Persönliche_Einstellungen_Form_lang.btn_LayoutReset;
            btnSpeichern.Text = Persönliche_Einstellungen_Form_lang.btnSpeichern;
            btnSyncNow.Text = Persönliche_Einstellungen_Form_lang.btnSyncNow;

            // CheckBoxen

            chck_emailOnready.Text = Persönliche_Einstellungen_Form_lang.chck_emailOnready;
            chk_daueranzeigen.Text = Persönliche_Einstellungen_Form_lang.chk_daueranzeigen;
            chk_emailSenden.Text = Persönliche_Einstellungen_Form_lang.chk_emailSenden;
            chk_show_auslastung.Text = Persönliche_Einstellungen_Form_lang.chk_show_auslastung;
            chk_tobit_sync.Text = Persönliche_Einstellungen_Form_lang.chk_tobit_sync;
            chk_tobit_sync_GRP.Text = Persönliche_Einstellungen_Form_lang.chk_tobit_sync_GRP;
            chk_ToolTipsAnzeigen.Text = Persönliche_Einstellungen_Form_lang.chk_ToolTipsAnzeigen;

        }







        /// <summary>
        /// Order matters: the controls must exist (InitializeComponent) before values are loaded.
        /// Each handler attached by hand below is attached only after its control has received the
        /// saved value, so loading raises none of them.
        /// </summary>
        public Persoenliche_Einstellungen(Aufgabenplanung_Form mainForm)
        {
            this.mainForm = mainForm;

            InitializeComponent();
            chck_emailOnready.Checked = Properties.Settings.Default.my_sendEmail;
            // The designer limits numericUpDown1 to 1 through 5; a saved importance outside that
            // range makes the Value setter throw ArgumentOutOfRangeException.
            numericUpDown1.Value = Properties.Settings.Default.my_importance;
            // The duration is formatted with the culture active at this point, which is before
            // InitializeLanguage runs.
            tb_dauer.Text = Properties.Settings.Default.my_duration.ToString();
            chk_daueranzeigen.Checked = Properties.Settings.Default.DauerAnzeigen;
            // Subscribed only after the saved value is set, so loading it does not ask for a restart.
            chk_daueranzeigen.CheckedChanged += Chk_daueranzeigen_CheckedChanged;
            chk_emailSenden.Checked = Properties.Settings.Default.MailAnOffline;
            // This box's CheckedChanged handler is wired in InitializeComponent, so assigning true
            // here runs it and enables the sync controls; assigning false leaves Checked unchanged
            // and raises nothing.
            chk_tobit_sync.Checked = Properties.Settings.Default.TobitSync;
            timerTime.Value = Properties.Settings.Default.TobitSyncTime;
            // numericUpDown2 allows 0 to 20 (designer Maximum 20, default Minimum 0); any other
            // saved value throws in the Value setter.
            numericUpDown2.Value = Properties.Settings.Default.Anz_Gruppenchef_Zeichen;
            chk_show_auslastung.Checked = Properties.Settings.Default.chk_show_auslastung_bei_eigenen;
            // The box starts checked in the designer and its handler is wired there, so a saved
            // false runs Chk_ToolTipsAnzeigen_CheckedChanged and disables superTooltip1; the Load
            // handler later sets Enabled from the same setting again.
            chk_ToolTipsAnzeigen.Checked = Properties.Settings.Default.ToolTipsAnzeigen;

            // Benachrichtigungen Tab
            chkNotifyGruppen.Checked = Properties.Settings.Default.notifyNeueGruppenaufgabe;
            chkNotifyChat.Checked = Properties.Settings.Default.notifyNeueChatnachricht;
            chkNotifyAufgaben.Checked = Properties.Settings.Default.notifyNeueAufgabe;
            chkNotifyAufgabenEmail.Checked = Properties.Settings.Default.notifyAufgabenEmail;
            chkNotifyGruppenEmail.Checked = Properties.Settings.Default.notifyGruppenEmail;



            // Hintergrundfarbe für dunkles Design
            if (Properties.Settings.Default.StyleManagerStyle == eStyle.VisualStudio2012Dark)
            {
                // This choice rests on the saved style. SetBackgroundColor at the end of the
                // constructor overwrites BackColor from StyleManager.Style, so only the white text
                // of cbSprache is sure to remain from this block.
                this.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
                cbSprache.ForeColor = System.Drawing.Color.White;
            }
        


            // zur Initialisierung der aktuellen Sprache
            switch (Properties.Settings.Default.LANG_CODE)
            {
                // The switch compares exactly and case-sensitively: "en-gb" selects English, while
                // "en-GB" or any other code falls to the default and shows Deutsch.
                case "de-DE":
                    cbSprache.SelectedItem = cbItemDeutsch;
                    break;
                case "en-gb":
                    cbSprache.SelectedItem = cbItemEnglisch;
                    break;
                default:
                    cbSprache.SelectedItem = cbItemDeutsch;
                    break;
            }

            // Attached after the initial selection, so showing the saved language does not call
            // InitializeLanguage an extra time; the constructor calls it once at its end.
            cbSprache.SelectedIndexChanged += CbSprache_SelectedIndexChanged;






            // Theme-List aufbauen
            this.cbTheme.Items.Add(DevComponents.DotNetBar.eStyle.Windows8);
            this.cbTheme.Items.Add(DevComponents.DotNetBar.eStyle.Office2010Black);
            this.cbTheme.Items.Add(DevComponents.DotNetBar.eStyle.VisualStudio2012Dark);
            this.cbTheme.Items.Add(DevComponents.DotNetBar.eStyle.VisualStudio2012Light);
            this.cbTheme.Items.Add(DevComponents.DotNetBar.eStyle.Office2013);

            // zur Initialisierung des aktuellen Theme 
            this.cbTheme.SelectedItem = Properties.Settings.Default.StyleManagerStyle;
            this.cbTheme.SelectedIndexChanged += CbTheme_SelectedIndexChanged;

            // ColorPicker Color
            eStyle aktuellesTheme = Properties.Settings.Default.StyleManagerStyle;
            // All five themes offered in cbTheme are in this list, so for any of them the colour
            // picker is disabled; a few lines below it is hidden in any case.
            bool disabled = (aktuellesTheme == eStyle.Office2013 || aktuellesTheme == eStyle.Office2010Black 
                              || aktuellesTheme == eStyle.VisualStudio2012Dark || aktuellesTheme == eStyle.VisualStudio2012Light || aktuellesTheme == eStyle.Windows8);
            cpbFarben.Enabled = !disabled;
            cpbFarben.SelectedColor = Properties.Settings.Default.StyleManagerColorTint;
            cpbFarben.SelectedColorChanged += CpbFarben_SelectedColorChanged;
            cpbFarben.Visible = false;

            // FontSizePercentage
            ValueComboBoxItem<int> e75 = new ValueComboBoxItem<int>(75);
            ValueComboBoxItem<int> e80 = new ValueComboBoxItem<int>(80);
            ValueComboBoxItem<int> e90 = new ValueComboBoxItem<int>(90);
            ValueComboBoxItem<int> e100 = new ValueComboBoxItem<int>(100);
            ValueComboBoxItem<int> e125 = new ValueComboBoxItem<int>(125);
            ValueComboBoxItem<int> e150 = new ValueComboBoxItem<int>(150);
            ValueComboBoxItem<int> e175 = new ValueComboBoxItem<int>(175);
            ValueComboBoxItem<int> e200 = new ValueComboBoxItem<int>(200);
            comboBoxEx1.Items.Add(e75);
            comboBoxEx1.Items.Add(e80);
            comboBoxEx1.Items.Add(e90);
            comboBoxEx1.Items.Add(e100);
            comboBoxEx1.Items.Add(e125);
            comboBoxEx1.Items.Add(e150);
            comboBoxEx1.Items.Add(e175);
            comboBoxEx1.Items.Add(e200);

            // A saved percentage not in the list, such as 110, shows 100 without changing the
            // stored setting.
            switch (Properties.Settings.Default.fontSizePercentage)
            {
                case 75:
                    comboBoxEx1.SelectedItem = e75;
                    break;
                case 80:
                    comboBoxEx1.SelectedItem = e80;
                    break;
                case 90:
                    comboBoxEx1.SelectedItem = e90;
                    break;
                case 100:
                    comboBoxEx1.SelectedItem = e100;
                    break;
                case 125:
                    comboBoxEx1.SelectedItem = e125;
                    break;
                case 150:
                    comboBoxEx1.SelectedItem = e150;
                    break;
                case 175:
                    comboBoxEx1.SelectedItem = e175;
                    break;
                case 200:
                    comboBoxEx1.SelectedItem = e200;
                    break;
                default:
                    comboBoxEx1.SelectedItem = e100;
                    break;
            }
            // Attached only after the preselection, so opening the dialog neither saves nor
            // reapplies the font size.
            comboBoxEx1.SelectedIndexChanged += ComboBoxEx1_SelectedIndexChanged;
            // Runs with no argument, so the saved LANG_CODE decides the culture here, not the
            // combo selection.
            this.InitializeLanguage();

            this.SetBackgroundColor();
        }

        /// <summary>
        /// Uses the global StyleManager.Style, the theme currently applied, not the saved one.
        /// VisualStudio2012Dark gets RGB 45,45,48, VisualStudio2012Light gets the system Control
        /// colour, and every other style gets white.
        /// </summary>
        private void SetBackgroundColor()
        {
            if (DevComponents.DotNetBar.StyleManager.Style == eStyle.VisualStudio2012Dark)
            {
                this.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);

            }
            else if (DevComponents.DotNetBar.StyleManager.Style == eStyle.VisualStudio2012Light)
            {
                this.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                this.BackColor = System.Drawing.Color.White;
            }

        }

        /// <summary>
        /// The type check skips a selection that is not an eStyle, such as null. The style is
        /// applied at once through Program.SetStyleManagerStyle with the current colour tint kept,
        /// so closing with Escape does not undo it. The background is refreshed afterwards because
        /// SetBackgroundColor reads the newly applied style.
        /// </summary>
        private void CbTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            eStyle selectedTheme;
            object selectedItem = cbTheme.SelectedItem;
            if (selectedItem is eStyle)
            {
                selectedTheme = (eStyle)selectedItem;

                bool disabled = (selectedTheme == eStyle.Office2013 || selectedTheme == eStyle.Office2010Black
                                 || selectedTheme == eStyle.VisualStudio2012Dark || selectedTheme == eStyle.VisualStudio2012Light || selectedTheme == eStyle.Windows8);
                cpbFarben.Enabled = !disabled;
                Program.SetStyleManagerStyle(selectedTheme, StyleManager.ColorTint);
                this.SetBackgroundColor();
            }
        }


        /// <summary>
        /// Maps the displayed text of the chosen item to a culture code; any text other than
        /// "Deutsch" or "English" becomes "de-DE". This only relabels the form; LANG_CODE is
        /// written in Btn_save_Click.
        /// </summary>
        private void CbSprache_SelectedIndexChanged(object sender, EventArgs e)
        {

            string language = "";
            switch (cbSprache.Text)
            {
                case "Deutsch":
                    language = "de-DE";
                    break;
                case "English":
                    language = "en-gb";
                    break;
                default:
                    language = "de-DE";
                    break;
            }

            this.InitializeLanguage(language);

        }

        /// <summary>
        /// The font size is saved and applied to the main form as soon as it is chosen, and
        /// Btn_save_Click does not touch it. The cast relies on every entry being a
        /// ValueComboBoxItem&lt;int&gt;, as added in the constructor.
        /// </summary>
        private void ComboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.fontSizePercentage = ((ValueComboBoxItem<int>)this.comboBoxEx1.SelectedItem).Value;
            Properties.Settings.Default.Save();
            this.mainForm.SetFontSize();
        }

        /// <summary>
        /// Keeps the current style and changes only the tint; note that the constructor hides the
        /// picker.
        /// </summary>
        private void CpbFarben_SelectedColorChanged(object sender, EventArgs e)
        {
            Program.SetStyleManagerStyle(StyleManager.Style, cpbFarben.SelectedColor);
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches the form even when a child control
        /// has focus. Closing this way stores none of the values Btn_save_Click would have written.
        /// </summary>
        private void PersönlicheEinstellungenForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      
        {
            if (e.KeyData == Keys.Escape) { this.Close(); }
        }

        /// <summary>
        /// Copies every control value back into the settings, saves once, rebuilds the main form's
        /// tree view and closes the dialog.
        /// </summary>
        private void Btn_save_Click(object sender, EventArgs e)

        {
            //#########################
            // Aufgaben-Aktualisierung
            //#########################
            float dauer = -51;
            // TryParse uses the thread culture set by InitializeLanguage, so "1,5" gives 1.5 under
            // de-DE; for text that does not parse, dauer is set to 0 and 0 is stored.
            float.TryParse(this.tb_dauer.Text, out dauer);
            Properties.Settings.Default.my_duration = dauer;
            Properties.Settings.Default.my_importance = (int)this.numericUpDown1.Value;
            Properties.Settings.Default.my_sendEmail = this.chck_emailOnready.Checked;
            Properties.Settings.Default.DauerAnzeigen = this.chk_daueranzeigen.Checked;

            Properties.Settings.Default.TobitSync = this.chk_tobit_sync.Checked;
            Properties.Settings.Default.TobitSyncTime = Convert.ToInt32(this.timerTime.Value);
            Properties.Settings.Default.Anz_Gruppenchef_Zeichen = (int)this.numericUpDown2.Value;
            Properties.Settings.Default.chk_show_auslastung_bei_eigenen = this.chk_show_auslastung.Checked;
            Properties.Settings.Default.ToolTipsAnzeigen = this.chk_ToolTipsAnzeigen.Checked;

            Properties.Settings.Default.MailAnOffline = this.chk_emailSenden.Checked;

            Properties.Settings.Default.notifyNeueAufgabe = this.chkNotifyAufgaben.Checked;
            Properties.Settings.Default.notifyNeueChatnachricht = this.chkNotifyChat.Checked;
            Properties.Settings.Default.notifyNeueGruppenaufgabe = this.chkNotifyGruppen.Checked;

            Properties.Settings.Default.notifyGruppenEmail = this.chkNotifyGruppenEmail.Checked;
            Properties.Settings.Default.notifyAufgabenEmail = this.chkNotifyAufgabenEmail.Checked;

            string language = "";
            // Same mapping as CbSprache_SelectedIndexChanged; it is repeated here because the
            // language handler never stores anything.
            switch (cbSprache.Text)
            {
                case "Deutsch":
                    language = "de-DE";
                    break;
                case "English":
                    language = "en-gb";
                    break;
                default:
                    language = "de-DE";
                    break;
            }

            // Compared before LANG_CODE is overwritten, because afterwards the change could not be
            // detected; choosing the stored language again leaves languageChanged false.
            if (Properties.Settings.Default.LANG_CODE != language)
            {
                this.languageChanged = true;
            }

            Properties.Settings.Default.LANG_CODE = language;

            //- Done
            Properties.Settings.Default.Save();

            // The main form is looked up by name among the open forms rather than through the
            // mainForm field.
            Aufgabenplanung_Form frmNew = Application.OpenForms["Aufgabenplanung_Form"] as Aufgabenplanung_Form;
            frmNew.InitializeTreeView();

            this.Close();
        }

        private void Chk_emailSenden_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.MailAnOffline = this.chk_emailSenden.Checked;
            Properties.Settings.Default.Save();
        }

        private void Button1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Mirrors Checked onto the interval box, the three sync labels and the sync-now button;
        /// nothing is saved here.
        /// </summary>
        private void Chk_tobit_sync_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_tobit_sync.Checked)
            {
                timerTime.Enabled = true;
                lblTobitSync2.Enabled = true;
                lblTobitSyncInfo.Enabled = true;
                lblTobitSync1.Enabled = true;
                btnSyncNow.Enabled = true;
            }
            else
            {
                timerTime.Enabled = false;
                lblTobitSync2.Enabled = false;
                lblTobitSyncInfo.Enabled = false;
                lblTobitSync1.Enabled = false;
                btnSyncNow.Enabled = false;
            }
        }

        /// <summary>
        /// Recursively deletes a fixed folder name under both roaming and local application data.
        /// If the second delete fails, the first folder may already be gone. Any exception keeps
        /// the form open and shows the reset error; only full success sets ProgrammNeustart and
        /// closes the dialog.
        /// </summary>
        private void Btn_LayoutReset_Click(object sender, EventArgs e)
        {
            //	- Daten des Herstellers unter Roaming und Local aufrufen und löschen
            //		- Aufgabenplanung.exe
            //		- Local Station

            string appData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Ixnotor_Deutschland_GmbH");
            string appDataLocal = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Ixnotor_Deutschland_GmbH");

            try
            {
                if (Directory.Exists(appData))
                {
                    Directory.Delete(appData, true);
                }

                if (Directory.Exists(appDataLocal))
                {
                    Directory.Delete(appDataLocal, true);
                }

                MessageBox.Show(Persönliche_Einstellungen_Form_lang.MsgBoxNeustart, Persönliche_Einstellungen_Form_lang.MsgBoxNeustartTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.ProgrammNeustart = true;

                this.Close();
            }
            catch (Exception)
            {
                MessageBox.Show(Persönliche_Einstellungen_Form_lang.MsgBoxReset, Persönliche_Einstellungen_Form_lang.MsgBoxResetTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Tooltips follow the saved setting on load, whatever CheckedChanged did during
        /// construction.
        /// </summary>
        private void Persoenliche_Einstellungen_Load(object sender, EventArgs e)
        {
            superTooltip1.Enabled = Properties.Settings.Default.ToolTipsAnzeigen;
            superTooltip1.HoverDelayMultiplier = 1;
        }

        private void Chk_ToolTipsAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            superTooltip1.Enabled = chk_ToolTipsAnzeigen.Checked;
        }



        /// <summary>
        /// Attached in the constructor after the saved value is loaded; any toggle marks a restart
        /// as needed, even one the user then undoes.
        /// </summary>
        private void Chk_daueranzeigen_CheckedChanged(object sender, EventArgs e)
        {
            ProgrammNeustart = true;
        }

        /// <summary>
        /// The first template check runs before the try block, so its exceptions are not caught
        /// here. The designer gets an empty List&lt;string&gt; as data source and fixed sample
        /// values, e.g. a due date five days after now and a creation date five days before, so the
        /// layout can be previewed without a real task. The using declaration disposes LL at the
        /// end of the try block.
        /// </summary>
        private void BtnDruckAufgabeVorlageÄndern_Click(object sender, EventArgs e)
        {
            Program.AufgabenApi.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabe), DruckvorlageType.Aufgabe);

            try
            {
                using ListLabel LL = new ListLabel
                {
                    LicensingInfo = Druckvorlagen.LL_Key,
                    DataSource = new List<string>(),
                    AutoProjectFile = Druckvorlagen.AufgabenVorlagePfade["LST"],
                    AutoDestination = LlPrintMode.Preview,
                    AutoShowSelectFile = false
                };

                LL.Core.LlDefineVariable("AUFGABE_TITEL", "Titel der Aufgabe");
                LL.Core.LlDefineVariable("AUFGABE_BESCHREIBUNG", "Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores et ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est Lorem ipsum dolor sit amet. Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores et ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est Lorem ipsum dolor sit amet.");
                LL.Core.LlDefineVariable("AUFGABE_WICHTIGKEIT", "4");
                LL.Core.LlDefineVariable("AUFGABE_START", DateTime.Now.ToString());
                LL.Core.LlDefineVariable("AUFGABE_FAELLIG", DateTime.Now.AddDays(5).ToString());
                LL.Core.LlDefineVariable("ERLEDIGT_PROZENT", "32");
                LL.Core.LlDefineVariable("ANLAGE_DATUM", DateTime.Now.AddDays(-5).ToString());
                LL.Design();

                // Any exception from the designer or from this second check is shown in a message,
                // as in the task-list variant below.
                Program.AufgabenApi.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabe), DruckvorlageType.Aufgabe);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the single-task template, this one is designed against the main form's static
        /// view as data, together with the text of its current tree node and the USERNAME of
        /// DieserMitarbeiter. As above, the first check sits outside the try block and the second
        /// runs after Design returns.
        /// </summary>
        private void BtnDruckAufgabenListeVorlageÄndern_Click(object sender, EventArgs e)
        {


            Program.AufgabenApi.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabenliste), DruckvorlageType.Aufgabenliste);

            try
            {
                using ListLabel LL = new ListLabel
                {
                    LicensingInfo = Druckvorlagen.LL_Key,
                    DataSource = Aufgabenplanung_Form.view,
                    AutoProjectFile = Druckvorlagen.AufgabenlisteVorlagePfade["LST"],
                    AutoDestination = LlPrintMode.Preview,
                    AutoShowSelectFile = false
                };


                LL.Core.LlDefineVariable("AktuellerNode", Aufgabenplanung_Form.AktuellerNode.Text);
                LL.Core.LlDefineVariable("USERNAME", Program.AufgabenApi.DieserMitarbeiter.USERNAME);

                LL.Design();

                Program.AufgabenApi.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabenliste), DruckvorlageType.Aufgabenliste);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Restores the single-task template through Druckvorlagen and then checks it again; a
        /// failure in either step is shown as a German error prefix followed by the exception text.
        /// </summary>
        private void BtnDruckAufgabeVorlageReset_Click(object sender, EventArgs e)
        {
            try
            {
                Druckvorlagen.ResetAufgabenVorlage();

                Program.AufgabenApi.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabe), DruckvorlageType.Aufgabe);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim zurücksetzen der Vorlagen!" + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Same steps as the single-task reset, applied to the task-list template.
        /// </summary>
        private void BtnDruckAufgabenListeVorlageReset_Click(object sender, EventArgs e)
        {
            try
            {
                Druckvorlagen.ResetAufgabenListeVorlage();

                Program.AufgabenApi.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabenliste), DruckvorlageType.Aufgabenliste);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim zurücksetzen der Vorlagen!" + Environment.NewLine + ex.Message);
            }
        }
    }
}
