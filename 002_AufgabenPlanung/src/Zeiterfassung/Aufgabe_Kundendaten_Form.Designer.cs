namespace AufgabenPlanung.Zeiterfassung
{
    partial class Aufgabe_Kundendaten_Form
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
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Aufgabe_Kundendaten_Form));
            this.lblKundennummer = new DevComponents.DotNetBar.LabelX();
            this.chkAufgabeWirdAbgerechnet = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnAbbrechen = new DevComponents.DotNetBar.ButtonX();
            this.btnSpeichern = new DevComponents.DotNetBar.ButtonX();
            this.tbKundennummer = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnSucheKundennummer = new DevComponents.DotNetBar.ButtonX();
            this.lblKundenname = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // lblKundennummer
            // 
            this.lblKundennummer.BackColor = System.Drawing.Color.Transparent;
            this.lblKundennummer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblKundennummer.ForeColor = System.Drawing.Color.Black;
            this.lblKundennummer.Location = new System.Drawing.Point(12, 2);
            this.lblKundennummer.Name = "lblKundennummer";
            this.lblKundennummer.Size = new System.Drawing.Size(118, 23);
            this.lblKundennummer.TabIndex = 0;
            this.lblKundennummer.Text = "Kundennummer:";
            // 
            // chkAufgabeWirdAbgerechnet
            // 
            this.chkAufgabeWirdAbgerechnet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAufgabeWirdAbgerechnet.BackColor = System.Drawing.Color.Transparent;
            this.chkAufgabeWirdAbgerechnet.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkAufgabeWirdAbgerechnet.ForeColor = System.Drawing.Color.White;
            this.chkAufgabeWirdAbgerechnet.Location = new System.Drawing.Point(12, 60);
            this.chkAufgabeWirdAbgerechnet.Name = "chkAufgabeWirdAbgerechnet";
            this.chkAufgabeWirdAbgerechnet.Size = new System.Drawing.Size(280, 23);
            this.chkAufgabeWirdAbgerechnet.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkAufgabeWirdAbgerechnet.TabIndex = 3;
            this.chkAufgabeWirdAbgerechnet.Text = "Aufgabe wird abgerechnet";
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(136, 116);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.btnAbbrechen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "&Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpeichern.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSpeichern.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSpeichern.Enabled = false;
            this.btnSpeichern.Location = new System.Drawing.Point(217, 116);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(75, 23);
            this.btnSpeichern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSpeichern.TabIndex = 4;
            this.btnSpeichern.Text = "&Speichern";
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // tbKundennummer
            // 
            this.tbKundennummer.BackColor = System.Drawing.Color.White;
            this.tbKundennummer.Border.Class = "TextBoxBorder";
            this.tbKundennummer.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbKundennummer.DisabledBackColor = System.Drawing.Color.White;
            this.tbKundennummer.ForeColor = System.Drawing.Color.Black;
            this.tbKundennummer.Location = new System.Drawing.Point(136, 3);
            this.tbKundennummer.Name = "tbKundennummer";
            this.tbKundennummer.PreventEnterBeep = true;
            this.tbKundennummer.Size = new System.Drawing.Size(107, 22);
            this.tbKundennummer.TabIndex = 0;
            this.tbKundennummer.TextChanged += new System.EventHandler(this.tbKundennummer_TextChanged);
            this.tbKundennummer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbKundennummer_KeyDown);
            this.tbKundennummer.Leave += new System.EventHandler(this.TbKundennummer_Leave);
            // 
            // btnSucheKundennummer
            // 
            this.btnSucheKundennummer.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSucheKundennummer.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSucheKundennummer.Location = new System.Drawing.Point(249, 3);
            this.btnSucheKundennummer.Name = "btnSucheKundennummer";
            this.btnSucheKundennummer.Size = new System.Drawing.Size(37, 22);
            this.btnSucheKundennummer.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSucheKundennummer.TabIndex = 1;
            this.btnSucheKundennummer.Text = "...";
            this.btnSucheKundennummer.Click += new System.EventHandler(this.btnSucheKundennummer_Click);
            // 
            // lblKundenname
            // 
            this.lblKundenname.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblKundenname.Location = new System.Drawing.Point(12, 31);
            this.lblKundenname.Name = "lblKundenname";
            this.lblKundenname.Size = new System.Drawing.Size(274, 23);
            this.lblKundenname.TabIndex = 2;
            this.lblKundenname.Text = "Kundenname";
            // 
            // Aufgabe_Kundendaten_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 147);
            this.Controls.Add(this.lblKundenname);
            this.Controls.Add(this.btnSucheKundennummer);
            this.Controls.Add(this.tbKundennummer);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.lblKundennummer);
            this.Controls.Add(this.chkAufgabeWirdAbgerechnet);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Aufgabe_Kundendaten_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kundendaten";
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX lblKundennummer;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAufgabeWirdAbgerechnet;
        private DevComponents.DotNetBar.ButtonX btnAbbrechen;
        private DevComponents.DotNetBar.ButtonX btnSpeichern;
        private DevComponents.DotNetBar.Controls.TextBoxX tbKundennummer;
        private DevComponents.DotNetBar.ButtonX btnSucheKundennummer;
        private DevComponents.DotNetBar.LabelX lblKundenname;
    }
}
