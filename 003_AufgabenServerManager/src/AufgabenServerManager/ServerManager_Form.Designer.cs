namespace AufgabenServerManager
{
    partial class ServerManager_Form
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
            this.tcManager = new System.Windows.Forms.TabControl();
            this.tpEinstellungen = new System.Windows.Forms.TabPage();
            this.lvEinstellungen = new System.Windows.Forms.ListView();
            this.chEinstellung = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.lblWert = new System.Windows.Forms.Label();
            this.tbWert = new System.Windows.Forms.TextBox();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.lblLetzterArbeitstag = new System.Windows.Forms.Label();
            this.cbLetzterArbeitstag = new System.Windows.Forms.ComboBox();
            this.tpDruckvorlagen = new System.Windows.Forms.TabPage();
            this.lblVorlage = new System.Windows.Forms.Label();
            this.cbVorlage = new System.Windows.Forms.ComboBox();
            this.btnVorlageReset = new System.Windows.Forms.Button();
            this.lblOrdner = new System.Windows.Forms.Label();
            this.lblVorlagenOrdner = new System.Windows.Forms.Label();
            this.tpFirewall = new System.Windows.Forms.TabPage();
            this.lblFirewall = new System.Windows.Forms.Label();
            this.btnFirewallHinzufügen = new System.Windows.Forms.Button();
            this.btnFirewallEntfernen = new System.Windows.Forms.Button();
            this.tcManager.SuspendLayout();
            this.tpEinstellungen.SuspendLayout();
            this.tpDruckvorlagen.SuspendLayout();
            this.tpFirewall.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcManager
            // 
            this.tcManager.Controls.Add(this.tpEinstellungen);
            this.tcManager.Controls.Add(this.tpDruckvorlagen);
            this.tcManager.Controls.Add(this.tpFirewall);
            this.tcManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcManager.Location = new System.Drawing.Point(0, 0);
            this.tcManager.Name = "tcManager";
            this.tcManager.SelectedIndex = 0;
            this.tcManager.Size = new System.Drawing.Size(540, 400);
            this.tcManager.TabIndex = 0;
            // 
            // tpEinstellungen
            // 
            this.tpEinstellungen.Controls.Add(this.lvEinstellungen);
            this.tpEinstellungen.Controls.Add(this.lblWert);
            this.tpEinstellungen.Controls.Add(this.tbWert);
            this.tpEinstellungen.Controls.Add(this.btnSpeichern);
            this.tpEinstellungen.Controls.Add(this.lblLetzterArbeitstag);
            this.tpEinstellungen.Controls.Add(this.cbLetzterArbeitstag);
            this.tpEinstellungen.Location = new System.Drawing.Point(4, 22);
            this.tpEinstellungen.Name = "tpEinstellungen";
            this.tpEinstellungen.Padding = new System.Windows.Forms.Padding(3);
            this.tpEinstellungen.Size = new System.Drawing.Size(532, 374);
            this.tpEinstellungen.Text = "Einstellungen";
            // 
            // lvEinstellungen
            // 
            this.lvEinstellungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEinstellungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEinstellung,
            this.chWert});
            this.lvEinstellungen.FullRowSelect = true;
            this.lvEinstellungen.HideSelection = false;
            this.lvEinstellungen.Location = new System.Drawing.Point(6, 6);
            this.lvEinstellungen.MultiSelect = false;
            this.lvEinstellungen.Name = "lvEinstellungen";
            this.lvEinstellungen.Size = new System.Drawing.Size(512, 290);
            this.lvEinstellungen.TabIndex = 0;
            this.lvEinstellungen.View = System.Windows.Forms.View.Details;
            this.lvEinstellungen.SelectedIndexChanged += new System.EventHandler(this.lvEinstellungen_SelectedIndexChanged);
            // 
            // chEinstellung
            // 
            this.chEinstellung.Text = "Einstellung";
            this.chEinstellung.Width = 250;
            // 
            // chWert
            // 
            this.chWert.Text = "Wert";
            this.chWert.Width = 240;
            // 
            // lblWert
            // 
            this.lblWert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWert.AutoSize = true;
            this.lblWert.Location = new System.Drawing.Point(6, 306);
            this.lblWert.Name = "lblWert";
            this.lblWert.Text = "Wert:";
            // 
            // tbWert
            // 
            this.tbWert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWert.Location = new System.Drawing.Point(120, 303);
            this.tbWert.Name = "tbWert";
            this.tbWert.Size = new System.Drawing.Size(310, 20);
            this.tbWert.TabIndex = 1;
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpeichern.Location = new System.Drawing.Point(436, 301);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(82, 23);
            this.btnSpeichern.TabIndex = 2;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // lblLetzterArbeitstag
            // 
            this.lblLetzterArbeitstag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLetzterArbeitstag.AutoSize = true;
            this.lblLetzterArbeitstag.Location = new System.Drawing.Point(6, 338);
            this.lblLetzterArbeitstag.Name = "lblLetzterArbeitstag";
            this.lblLetzterArbeitstag.Text = "Letzter Arbeitstag:";
            // 
            // cbLetzterArbeitstag
            // 
            this.cbLetzterArbeitstag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbLetzterArbeitstag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLetzterArbeitstag.Location = new System.Drawing.Point(120, 335);
            this.cbLetzterArbeitstag.Name = "cbLetzterArbeitstag";
            this.cbLetzterArbeitstag.Size = new System.Drawing.Size(150, 21);
            this.cbLetzterArbeitstag.TabIndex = 3;
            this.cbLetzterArbeitstag.SelectionChangeCommitted += new System.EventHandler(this.cbLetzterArbeitstag_SelectionChangeCommitted);
            // 
            // tpDruckvorlagen
            // 
            this.tpDruckvorlagen.Controls.Add(this.lblVorlage);
            this.tpDruckvorlagen.Controls.Add(this.cbVorlage);
            this.tpDruckvorlagen.Controls.Add(this.btnVorlageReset);
            this.tpDruckvorlagen.Controls.Add(this.lblOrdner);
            this.tpDruckvorlagen.Controls.Add(this.lblVorlagenOrdner);
            this.tpDruckvorlagen.Location = new System.Drawing.Point(4, 22);
            this.tpDruckvorlagen.Name = "tpDruckvorlagen";
            this.tpDruckvorlagen.Padding = new System.Windows.Forms.Padding(3);
            this.tpDruckvorlagen.Size = new System.Drawing.Size(532, 374);
            this.tpDruckvorlagen.Text = "Druckvorlagen";
            // 
            // lblVorlage
            // 
            this.lblVorlage.AutoSize = true;
            this.lblVorlage.Location = new System.Drawing.Point(6, 12);
            this.lblVorlage.Name = "lblVorlage";
            this.lblVorlage.Text = "Druckvorlage:";
            // 
            // cbVorlage
            // 
            this.cbVorlage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVorlage.Location = new System.Drawing.Point(120, 9);
            this.cbVorlage.Name = "cbVorlage";
            this.cbVorlage.Size = new System.Drawing.Size(200, 21);
            this.cbVorlage.TabIndex = 0;
            // 
            // btnVorlageReset
            // 
            this.btnVorlageReset.Location = new System.Drawing.Point(330, 8);
            this.btnVorlageReset.Name = "btnVorlageReset";
            this.btnVorlageReset.Size = new System.Drawing.Size(188, 23);
            this.btnVorlageReset.TabIndex = 1;
            this.btnVorlageReset.Text = "Auf Standard zurücksetzen";
            this.btnVorlageReset.Click += new System.EventHandler(this.btnVorlageReset_Click);
            // 
            // lblOrdner
            // 
            this.lblOrdner.AutoSize = true;
            this.lblOrdner.Location = new System.Drawing.Point(6, 44);
            this.lblOrdner.Name = "lblOrdner";
            this.lblOrdner.Text = "Ordner des Servers:";
            // 
            // lblVorlagenOrdner
            // 
            this.lblVorlagenOrdner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVorlagenOrdner.Location = new System.Drawing.Point(120, 44);
            this.lblVorlagenOrdner.Name = "lblVorlagenOrdner";
            this.lblVorlagenOrdner.Size = new System.Drawing.Size(398, 40);
            // 
            // tpFirewall
            // 
            this.tpFirewall.Controls.Add(this.lblFirewall);
            this.tpFirewall.Controls.Add(this.btnFirewallHinzufügen);
            this.tpFirewall.Controls.Add(this.btnFirewallEntfernen);
            this.tpFirewall.Location = new System.Drawing.Point(4, 22);
            this.tpFirewall.Name = "tpFirewall";
            this.tpFirewall.Padding = new System.Windows.Forms.Padding(3);
            this.tpFirewall.Size = new System.Drawing.Size(532, 374);
            this.tpFirewall.Text = "Firewall";
            // 
            // lblFirewall
            // 
            this.lblFirewall.AutoSize = true;
            this.lblFirewall.Location = new System.Drawing.Point(6, 12);
            this.lblFirewall.Name = "lblFirewall";
            // 
            // btnFirewallHinzufügen
            // 
            this.btnFirewallHinzufügen.Location = new System.Drawing.Point(6, 40);
            this.btnFirewallHinzufügen.Name = "btnFirewallHinzufügen";
            this.btnFirewallHinzufügen.Size = new System.Drawing.Size(150, 23);
            this.btnFirewallHinzufügen.TabIndex = 0;
            this.btnFirewallHinzufügen.Text = "Regel hinzufügen";
            this.btnFirewallHinzufügen.Click += new System.EventHandler(this.btnFirewallHinzufügen_Click);
            // 
            // btnFirewallEntfernen
            // 
            this.btnFirewallEntfernen.Location = new System.Drawing.Point(162, 40);
            this.btnFirewallEntfernen.Name = "btnFirewallEntfernen";
            this.btnFirewallEntfernen.Size = new System.Drawing.Size(150, 23);
            this.btnFirewallEntfernen.TabIndex = 1;
            this.btnFirewallEntfernen.Text = "Regel entfernen";
            this.btnFirewallEntfernen.Click += new System.EventHandler(this.btnFirewallEntfernen_Click);
            // 
            // ServerManager_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 400);
            this.Controls.Add(this.tcManager);
            this.Name = "ServerManager_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AufgabenServerManager";
            this.tcManager.ResumeLayout(false);
            this.tpEinstellungen.ResumeLayout(false);
            this.tpEinstellungen.PerformLayout();
            this.tpDruckvorlagen.ResumeLayout(false);
            this.tpDruckvorlagen.PerformLayout();
            this.tpFirewall.ResumeLayout(false);
            this.tpFirewall.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tcManager;
        private System.Windows.Forms.TabPage tpEinstellungen;
        private System.Windows.Forms.ListView lvEinstellungen;
        private System.Windows.Forms.ColumnHeader chEinstellung;
        private System.Windows.Forms.ColumnHeader chWert;
        private System.Windows.Forms.Label lblWert;
        private System.Windows.Forms.TextBox tbWert;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Label lblLetzterArbeitstag;
        private System.Windows.Forms.ComboBox cbLetzterArbeitstag;
        private System.Windows.Forms.TabPage tpDruckvorlagen;
        private System.Windows.Forms.Label lblVorlage;
        private System.Windows.Forms.ComboBox cbVorlage;
        private System.Windows.Forms.Button btnVorlageReset;
        private System.Windows.Forms.Label lblOrdner;
        private System.Windows.Forms.Label lblVorlagenOrdner;
        private System.Windows.Forms.TabPage tpFirewall;
        private System.Windows.Forms.Label lblFirewall;
        private System.Windows.Forms.Button btnFirewallHinzufügen;
        private System.Windows.Forms.Button btnFirewallEntfernen;
    }
}
