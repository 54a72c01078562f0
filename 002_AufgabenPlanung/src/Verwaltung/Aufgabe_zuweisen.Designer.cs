namespace AufgabenPlanung.Verwaltung
{
    partial class Aufgabe_zuweisen
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Aufgabe_zuweisen));
            this.cbArbeitsgruppen = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnLöschen = new DevComponents.DotNetBar.ButtonX();
            this.btnZuweisen = new DevComponents.DotNetBar.ButtonX();
            this.lblVerteilen = new DevComponents.DotNetBar.LabelX();
            this.lblTitle = new DevComponents.DotNetBar.LabelX();
            this.cbMitarbeiter = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rtbbeschreibung = new AufgabenPlanung.CustomControls.ExRichTextBox();
            this.rbMitarbeiter = new System.Windows.Forms.RadioButton();
            this.rbArbeitsgruppen = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbArbeitsgruppen
            // 
            this.cbArbeitsgruppen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.cbArbeitsgruppen.Border.Class = "TextBoxBorder";
            this.cbArbeitsgruppen.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbArbeitsgruppen.ButtonDropDown.ShowUp = true;
            this.cbArbeitsgruppen.DisplayMember = "Text";
            this.cbArbeitsgruppen.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbArbeitsgruppen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbArbeitsgruppen.ForeColor = System.Drawing.Color.Black;
            this.cbArbeitsgruppen.FormattingEnabled = true;
            this.cbArbeitsgruppen.ItemHeight = 15;
            this.cbArbeitsgruppen.Location = new System.Drawing.Point(111, 68);
            this.cbArbeitsgruppen.Name = "cbArbeitsgruppen";
            this.cbArbeitsgruppen.Size = new System.Drawing.Size(227, 21);
            this.cbArbeitsgruppen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbArbeitsgruppen.TabIndex = 0;
            this.cbArbeitsgruppen.SelectedValueChanged += new System.EventHandler(this.cbArbeitsgruppen_SelectedValueChanged);
            // 
            // btnLöschen
            // 
            this.btnLöschen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLöschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLöschen.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnLöschen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnLöschen.Location = new System.Drawing.Point(331, 430);
            this.btnLöschen.Name = "btnLöschen";
            this.btnLöschen.Size = new System.Drawing.Size(113, 23);
            this.btnLöschen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnLöschen.TabIndex = 1;
            this.btnLöschen.Text = "Aufgabe Löschen";
            this.btnLöschen.Click += new System.EventHandler(this.btnLöschen_Click);
            // 
            // btnZuweisen
            // 
            this.btnZuweisen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnZuweisen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZuweisen.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnZuweisen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZuweisen.Enabled = false;
            this.btnZuweisen.Location = new System.Drawing.Point(450, 430);
            this.btnZuweisen.Name = "btnZuweisen";
            this.btnZuweisen.Size = new System.Drawing.Size(116, 23);
            this.btnZuweisen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnZuweisen.TabIndex = 2;
            this.btnZuweisen.Text = "Aufgabe Zuweisen";
            this.btnZuweisen.Click += new System.EventHandler(this.btnZuweisen_Click);
            // 
            // lblVerteilen
            // 
            // 
            // 
            // 
            this.lblVerteilen.BackgroundStyle.Class = "";
            this.lblVerteilen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblVerteilen.Location = new System.Drawing.Point(12, 12);
            this.lblVerteilen.Name = "lblVerteilen";
            this.lblVerteilen.Size = new System.Drawing.Size(108, 23);
            this.lblVerteilen.TabIndex = 5;
            this.lblVerteilen.Text = "Verteile an:";
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.lblTitle.BackgroundStyle.Class = "";
            this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTitle.Location = new System.Drawing.Point(12, 113);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(554, 23);
            this.lblTitle.TabIndex = 7;
            this.lblTitle.Text = "Titel der Aufgabe";
            // 
            // cbMitarbeiter
            // 
            this.cbMitarbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.cbMitarbeiter.Border.Class = "TextBoxBorder";
            this.cbMitarbeiter.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbMitarbeiter.ButtonDropDown.ShowUp = true;
            this.cbMitarbeiter.DisplayMember = "Text";
            this.cbMitarbeiter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMitarbeiter.ForeColor = System.Drawing.Color.Black;
            this.cbMitarbeiter.FormattingEnabled = true;
            this.cbMitarbeiter.ItemHeight = 15;
            this.cbMitarbeiter.Location = new System.Drawing.Point(111, 41);
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Size = new System.Drawing.Size(227, 21);
            this.cbMitarbeiter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbMitarbeiter.TabIndex = 11;
            this.cbMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMitarbeiter_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rtbbeschreibung);
            this.panel1.Location = new System.Drawing.Point(12, 142);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(554, 282);
            this.panel1.TabIndex = 14;
            // 
            // rtbbeschreibung
            // 
            // 
            // 
            // 
            this.rtbbeschreibung.BackgroundStyle.Class = "RichTextBoxBorder";
            this.rtbbeschreibung.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rtbbeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbbeschreibung.Location = new System.Drawing.Point(0, 0);
            this.rtbbeschreibung.Name = "rtbbeschreibung";
            this.rtbbeschreibung.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans" +
    " Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.rtbbeschreibung.Size = new System.Drawing.Size(552, 280);
            this.rtbbeschreibung.TabIndex = 13;
            // 
            // rbMitarbeiter
            // 
            this.rbMitarbeiter.AutoSize = true;
            this.rbMitarbeiter.Location = new System.Drawing.Point(13, 41);
            this.rbMitarbeiter.Name = "rbMitarbeiter";
            this.rbMitarbeiter.Size = new System.Drawing.Size(74, 17);
            this.rbMitarbeiter.TabIndex = 15;
            this.rbMitarbeiter.TabStop = true;
            this.rbMitarbeiter.Text = "Mitarbeiter";
            this.rbMitarbeiter.UseVisualStyleBackColor = true;
            this.rbMitarbeiter.CheckedChanged += new System.EventHandler(this.SwitchRadioButtons);
            // 
            // rbArbeitsgruppen
            // 
            this.rbArbeitsgruppen.AutoSize = true;
            this.rbArbeitsgruppen.Location = new System.Drawing.Point(13, 69);
            this.rbArbeitsgruppen.Name = "rbArbeitsgruppen";
            this.rbArbeitsgruppen.Size = new System.Drawing.Size(90, 17);
            this.rbArbeitsgruppen.TabIndex = 16;
            this.rbArbeitsgruppen.TabStop = true;
            this.rbArbeitsgruppen.Text = "Arbeitsgruppe";
            this.rbArbeitsgruppen.UseVisualStyleBackColor = true;
            this.rbArbeitsgruppen.CheckedChanged += new System.EventHandler(this.SwitchRadioButtons);
            // 
            // Aufgabe_zuweisen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 465);
            this.Controls.Add(this.rbArbeitsgruppen);
            this.Controls.Add(this.rbMitarbeiter);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbMitarbeiter);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblVerteilen);
            this.Controls.Add(this.btnZuweisen);
            this.Controls.Add(this.btnLöschen);
            this.Controls.Add(this.cbArbeitsgruppen);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Aufgabe_zuweisen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Aufgabe neu verteilen";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GruppenaufgabeAendern_Form_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ComboBoxEx cbArbeitsgruppen;
        private DevComponents.DotNetBar.ButtonX btnLöschen;
        private DevComponents.DotNetBar.ButtonX btnZuweisen;
        private DevComponents.DotNetBar.LabelX lblVerteilen;
        private DevComponents.DotNetBar.LabelX lblTitle;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbMitarbeiter;
        private CustomControls.ExRichTextBox rtbbeschreibung;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbMitarbeiter;
        private System.Windows.Forms.RadioButton rbArbeitsgruppen;
    }
}
