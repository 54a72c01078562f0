/*
 * Provides a dialog in which the current employee changes their password. The old entry is
 * accepted only when Hilfsklassen.GetSHA1 of it equals DieserMitarbeiter.PASSWORD, and the new
 * entry must equal its repetition. The TextChanged handlers enable saving only while both checks
 * hold, and the Leave handlers show the red error labels. Saving writes the new text to PASSWORD,
 * calls UpdateMitarbeiter and closes the form.
 */
using AufgabenLibrary;
using DevComponents.DotNetBar.Metro;
using System;
using System.Windows.Forms;
using AufgabenPlanung.Sprachen;
using System.ComponentModel;
using DevComponents.DotNetBar;
using System.Drawing;
using System.Threading;
using System.Globalization;
using AufgabenPlanung.Properties;

namespace AufgabenPlanung.Verwaltung
{
	public class Passwort_Ändern_Form : DevComponents.DotNetBar.Metro.MetroForm
	{
		/// <summary>
		/// Set only by the Leave check of tb_altes and read on save, so it stays false until that
		/// box has lost focus once.
		/// </summary>
		bool Fehler = false;

		private IContainer components;
		private Label lblAltesPasswort;
		private Label lblNeuesPasswort;
		private Label lblNeuesPasswortWDH;
		private TextBox tb_altes;
		private TextBox tb_wiederholung;
		private TextBox tb_neues;
		private Label lbl_fehler_alt;
		private Label lbl_fehlerNeu;
		private ButtonX btnSpeichern;
		private ButtonX btnAbbrechen;

		private void InitializeLanguage()
		{
			// The culture is set before reading Passwort_Ändern_Form_lang so that its strings come
			// in the LANG_CODE language.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.LANG_CODE);
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.LANG_CODE);
			lblAltesPasswort.Text = Passwort_Ändern_Form_lang.lblAltesPasswort;
			lblNeuesPasswort.Text = Passwort_Ändern_Form_lang.lblNeuesPasswort;
			lblNeuesPasswortWDH.Text = Passwort_Ändern_Form_lang.lblNeuesPasswortWDH;
			lbl_fehler_alt.Text = Passwort_Ändern_Form_lang.lbl_fehler_alt;
			lbl_fehlerNeu.Text = Passwort_Ändern_Form_lang.lbl_fehlerNeu;
			btnAbbrechen.Text = Passwort_Ändern_Form_lang.btnAbbruch;
			btnSpeichern.Text = Passwort_Ändern_Form_lang.btnSpeichern;
			Text = Passwort_Ändern_Form_lang.formTitle;
		}

		public Passwort_Ändern_Form()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it writes into controls created there.
			InitializeLanguage();
		}

		/// <summary>
		/// Escape also works while a text box has focus, because KeyPreview is true.
		/// </summary>
		private void PasswortÄndernFRM_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void textBox1_Leave(object sender, EventArgs e)
		{
			if (AufgabenLibrary.Hilfsklassen.GetSHA1(tb_altes.Text) != Program.AufgabenApi.DieserMitarbeiter.PASSWORD)
			{
				Fehler = true;
				lbl_fehler_alt.Visible = true;
				return;
			}
			else
			{
				Fehler = lbl_fehler_alt.Visible = false;
			}
		}

		private void tb_wiederholung_Leave(object sender, EventArgs e)
		{
			if (tb_neues.Text != tb_wiederholung.Text)
			{
				lbl_fehlerNeu.Visible = true;
				return;
			}
			else
			{
				lbl_fehlerNeu.Visible = false;
			}
		}

		private void PasswortÄndernFRM_Load(object sender, EventArgs e)
		{
		}

		private void btnSpeichern_Click(object sender, EventArgs e)
		{
			if (Fehler)
			{
				lbl_fehler_alt.Visible = true;
				tb_altes.Focus();
				return;
			}

			if (tb_neues.Text != tb_wiederholung.Text)
			{
				lbl_fehlerNeu.Visible = true;
				return;
			}

			lbl_fehlerNeu.Visible = false;
			Program.AufgabenApi.DieserMitarbeiter.PASSWORD = tb_neues.Text;
			Program.AufgabenApi.UpdateMitarbeiter(Program.AufgabenApi.DieserMitarbeiter);
			Close();
		}

		private void tb_altes_TextChanged(object sender, EventArgs e)
		{
			// tb_neues has no TextChanged handler, so edits there update the save button only
			// after another box changes.
			tb_wiederholung_TextChanged(sender, e);
		}

		private void btnAbbrechen_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void tb_wiederholung_TextChanged(object sender, EventArgs e)
		{
			// For example, new "abc" and repetition "abc" with a correct old entry enable saving;
			// any mismatch disables it.
			btnSpeichern.Enabled = (tb_neues.Text == tb_wiederholung.Text && AufgabenLibrary.Hilfsklassen.GetSHA1(tb_altes.Text) == Program.AufgabenApi.DieserMitarbeiter.PASSWORD);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Passwort_Ändern_Form));
			lblAltesPasswort = new Label();
			lblNeuesPasswort = new Label();
			lblNeuesPasswortWDH = new Label();
			tb_altes = new TextBox();
			tb_wiederholung = new TextBox();
			tb_neues = new TextBox();
			lbl_fehler_alt = new Label();
			lbl_fehlerNeu = new Label();
			btnSpeichern = new ButtonX();
			btnAbbrechen = new ButtonX();
			SuspendLayout();
			// 
			// lblAltesPasswort
			// 
			lblAltesPasswort.AutoSize = true;
			lblAltesPasswort.BackColor = Color.Transparent;
			lblAltesPasswort.Location = new Point(36, 36);
			lblAltesPasswort.Margin = new Padding(4, 0, 4, 0);
			lblAltesPasswort.Name = "lblAltesPasswort";
			lblAltesPasswort.Size = new Size(76, 13);
			lblAltesPasswort.TabIndex = 0;
			lblAltesPasswort.Text = "Altes Passwort";
			// 
			// lblNeuesPasswort
			// 
			lblNeuesPasswort.AutoSize = true;
			lblNeuesPasswort.BackColor = Color.Transparent;
			lblNeuesPasswort.Location = new Point(25, 101);
			lblNeuesPasswort.Margin = new Padding(4, 0, 4, 0);
			lblNeuesPasswort.Name = "lblNeuesPasswort";
			lblNeuesPasswort.Size = new Size(84, 13);
			lblNeuesPasswort.TabIndex = 1;
			lblNeuesPasswort.Text = "Neues Passwort";
			// 
			// lblNeuesPasswortWDH
			// 
			lblNeuesPasswortWDH.AutoSize = true;
			lblNeuesPasswortWDH.BackColor = Color.Transparent;
			lblNeuesPasswortWDH.Location = new Point(40, 154);
			lblNeuesPasswortWDH.Margin = new Padding(4, 0, 4, 0);
			lblNeuesPasswortWDH.Name = "lblNeuesPasswortWDH";
			lblNeuesPasswortWDH.Size = new Size(73, 13);
			lblNeuesPasswortWDH.TabIndex = 2;
			lblNeuesPasswortWDH.Text = "Wiederholung";
			// 
			// tb_altes
			// 
			tb_altes.Location = new Point(161, 32);
			tb_altes.Margin = new Padding(4);
			tb_altes.Name = "tb_altes";
			tb_altes.PasswordChar = '*';
			tb_altes.Size = new Size(209, 20);
			tb_altes.TabIndex = 1;
			tb_altes.TextChanged += new EventHandler(tb_altes_TextChanged);
			tb_altes.Leave += new EventHandler(textBox1_Leave);
			// 
			// tb_wiederholung
			// 
			tb_wiederholung.Location = new Point(161, 150);
			tb_wiederholung.Margin = new Padding(4);
			tb_wiederholung.Name = "tb_wiederholung";
			tb_wiederholung.PasswordChar = '*';
			tb_wiederholung.Size = new Size(209, 20);
			tb_wiederholung.TabIndex = 3;
			tb_wiederholung.TextChanged += new EventHandler(tb_wiederholung_TextChanged);
			tb_wiederholung.Leave += new EventHandler(tb_wiederholung_Leave);
			// 
			// tb_neues
			// 
			tb_neues.Location = new Point(161, 97);
			tb_neues.Margin = new Padding(4);
			tb_neues.Name = "tb_neues";
			tb_neues.PasswordChar = '*';
			tb_neues.Size = new Size(209, 20);
			tb_neues.TabIndex = 2;
			// 
			// lbl_fehler_alt
			// 
			lbl_fehler_alt.AutoSize = true;
			lbl_fehler_alt.BackColor = Color.Transparent;
			lbl_fehler_alt.ForeColor = Color.Red;
			lbl_fehler_alt.Location = new Point(380, 36);
			lbl_fehler_alt.Margin = new Padding(4, 0, 4, 0);
			lbl_fehler_alt.Name = "lbl_fehler_alt";
			lbl_fehler_alt.Size = new Size(36, 13);
			lbl_fehler_alt.TabIndex = 6;
			lbl_fehler_alt.Text = "Fehler";
			lbl_fehler_alt.Visible = false;
			// 
			// lbl_fehlerNeu
			// 
			lbl_fehlerNeu.AutoSize = true;
			lbl_fehlerNeu.BackColor = Color.Transparent;
			lbl_fehlerNeu.ForeColor = Color.Red;
			lbl_fehlerNeu.Location = new Point(380, 128);
			lbl_fehlerNeu.Margin = new Padding(4, 0, 4, 0);
			lbl_fehlerNeu.Name = "lbl_fehlerNeu";
			lbl_fehlerNeu.Size = new Size(36, 13);
			lbl_fehlerNeu.TabIndex = 7;
			lbl_fehlerNeu.Text = "Fehler";
			lbl_fehlerNeu.Visible = false;
			// 
			// btnSpeichern
			// 
			btnSpeichern.AccessibleRole = AccessibleRole.PushButton;
			btnSpeichern.ColorTable = eButtonColor.OrangeWithBackground;
			btnSpeichern.Enabled = false;
			btnSpeichern.Location = new Point(359, 189);
			btnSpeichern.Name = "btnSpeichern";
			btnSpeichern.Size = new Size(105, 38);
			btnSpeichern.Style = eDotNetBarStyle.StyleManagerControlled;
			btnSpeichern.TabIndex = 8;
			btnSpeichern.Text = "&Speichern";
			btnSpeichern.Click += new EventHandler(btnSpeichern_Click);
			// 
			// btnAbbrechen
			// 
			btnAbbrechen.AccessibleRole = AccessibleRole.PushButton;
			btnAbbrechen.ColorTable = eButtonColor.OrangeWithBackground;
			btnAbbrechen.Location = new Point(278, 189);
			btnAbbrechen.Name = "btnAbbrechen";
			btnAbbrechen.Size = new Size(75, 38);
			btnAbbrechen.Style = eDotNetBarStyle.StyleManagerControlled;
			btnAbbrechen.TabIndex = 9;
			btnAbbrechen.Text = "&Abbrechen";
			btnAbbrechen.Click += new EventHandler(btnAbbrechen_Click);
			// 
			// Passwort_Ändern_Form
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(465, 228);
			Controls.Add(btnAbbrechen);
			Controls.Add(btnSpeichern);
			Controls.Add(lbl_fehlerNeu);
			Controls.Add(lbl_fehler_alt);
			Controls.Add(tb_neues);
			Controls.Add(tb_wiederholung);
			Controls.Add(tb_altes);
			Controls.Add(lblNeuesPasswortWDH);
			Controls.Add(lblNeuesPasswort);
			Controls.Add(lblAltesPasswort);
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Icon = (Icon)resources.GetObject("$this.Icon");
			KeyPreview = true;
			Margin = new Padding(4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "Passwort_Ändern_Form";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Persönliches Passwort ändern";
			Load += new EventHandler(PasswortÄndernFRM_Load);
			KeyDown += new KeyEventHandler(PasswortÄndernFRM_KeyDown);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
