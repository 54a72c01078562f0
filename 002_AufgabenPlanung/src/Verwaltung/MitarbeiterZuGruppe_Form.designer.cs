namespace AufgabenPlanung.Verwaltung
{
    partial class MitarbeiterZuGruppe_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MitarbeiterZuGruppe_Form));
            this.cbMitarbeiter = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnSpeichern = new DevComponents.DotNetBar.ButtonX();
            this.lbAktiveGruppen = new DevComponents.DotNetBar.ListBoxAdv();
            this.lbInaktiveGruppen = new DevComponents.DotNetBar.ListBoxAdv();
            this.btnAktiv = new DevComponents.DotNetBar.ButtonX();
            this.btnInaktiv = new DevComponents.DotNetBar.ButtonX();
            this.gpGruppenZuordnen = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblAktiveGruppen = new DevComponents.DotNetBar.LabelX();
            this.lblInaktiveGruppen = new DevComponents.DotNetBar.LabelX();
            this.lblMitarbeiterAuswählen = new DevComponents.DotNetBar.LabelX();
            this.btnSchliessen = new DevComponents.DotNetBar.ButtonX();
            this.gpGruppenZuordnen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbMitarbeiter
            // 
            resources.ApplyResources(this.cbMitarbeiter, "cbMitarbeiter");
            this.cbMitarbeiter.DisplayMember = "Text";
            this.cbMitarbeiter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMitarbeiter.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(88)))));
            this.cbMitarbeiter.ForeColor = System.Drawing.Color.Black;
            this.cbMitarbeiter.FormattingEnabled = true;
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbMitarbeiter.SelectionChangeCommitted += new System.EventHandler(this.cbMitarbeiter_SelectionChangeCommitted);
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnSpeichern, "btnSpeichern");
            this.btnSpeichern.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // lbAktiveGruppen
            // 
            this.lbAktiveGruppen.AllowDrop = true;
            resources.ApplyResources(this.lbAktiveGruppen, "lbAktiveGruppen");
            // 
            // 
            // 
            this.lbAktiveGruppen.BackgroundStyle.Class = "ListBoxAdv";
            this.lbAktiveGruppen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbAktiveGruppen.CheckStateMember = null;
            this.lbAktiveGruppen.ContainerControlProcessDialogKey = true;
            this.lbAktiveGruppen.DragDropSupport = true;
            this.lbAktiveGruppen.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.lbAktiveGruppen.Name = "lbAktiveGruppen";
            this.lbAktiveGruppen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.lbAktiveGruppen.SelectedIndexChanged += new System.EventHandler(this.lbAktiveGruppen_SelectedIndexChanged);
            this.lbAktiveGruppen.ItemAdded += new System.EventHandler(this.lbAktiveGruppen_ItemAdded);
            this.lbAktiveGruppen.DragDrop += new System.Windows.Forms.DragEventHandler(this.lbAktiveGruppen_DragDrop);
            this.lbAktiveGruppen.DragOver += new System.Windows.Forms.DragEventHandler(this.lbAktiveGruppen_DragOver);
            this.lbAktiveGruppen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAktiveGruppen_MouseDown);
            // 
            // lbInaktiveGruppen
            // 
            this.lbInaktiveGruppen.AllowDrop = true;
            resources.ApplyResources(this.lbInaktiveGruppen, "lbInaktiveGruppen");
            // 
            // 
            // 
            this.lbInaktiveGruppen.BackgroundStyle.Class = "ListBoxAdv";
            this.lbInaktiveGruppen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbInaktiveGruppen.CheckStateMember = null;
            this.lbInaktiveGruppen.ContainerControlProcessDialogKey = true;
            this.lbInaktiveGruppen.DragDropSupport = true;
            this.lbInaktiveGruppen.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.lbInaktiveGruppen.Name = "lbInaktiveGruppen";
            this.lbInaktiveGruppen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.lbInaktiveGruppen.SelectedIndexChanged += new System.EventHandler(this.lbInaktiveGruppen_SelectedIndexChanged);
            this.lbInaktiveGruppen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbInaktiveGruppen_MouseDown);
            this.lbInaktiveGruppen.ItemAdded += new System.EventHandler(this.lbInaktiveGruppen_ItemAdded);
            this.lbInaktiveGruppen.ItemClick += new System.EventHandler(this.lbInaktiveGruppen_ItemClick);
            this.lbInaktiveGruppen.DragDrop += new System.Windows.Forms.DragEventHandler(this.lbInaktiveGruppen_DragDrop);
            this.lbInaktiveGruppen.DragOver += new System.Windows.Forms.DragEventHandler(this.lbInaktiveGruppen_DragOver);
            // 
            // btnAktiv
            // 
            this.btnAktiv.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnAktiv, "btnAktiv");
            this.btnAktiv.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAktiv.Image = global::AufgabenPlanung.Properties.Resources.arrow_left;
            this.btnAktiv.Name = "btnAktiv";
            this.btnAktiv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAktiv.Click += new System.EventHandler(this.btnAktiv_Click);
            // 
            // btnInaktiv
            // 
            this.btnInaktiv.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnInaktiv, "btnInaktiv");
            this.btnInaktiv.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnInaktiv.Image = global::AufgabenPlanung.Properties.Resources.arrow_right;
            this.btnInaktiv.Name = "btnInaktiv";
            this.btnInaktiv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnInaktiv.Click += new System.EventHandler(this.btnInaktiv_Click);
            // 
            // gpGruppenZuordnen
            // 
            resources.ApplyResources(this.gpGruppenZuordnen, "gpGruppenZuordnen");
            this.gpGruppenZuordnen.BackColor = System.Drawing.Color.Transparent;
            this.gpGruppenZuordnen.Controls.Add(this.splitContainer1);
            this.gpGruppenZuordnen.Controls.Add(this.lblMitarbeiterAuswählen);
            this.gpGruppenZuordnen.Controls.Add(this.cbMitarbeiter);
            this.gpGruppenZuordnen.Controls.Add(this.btnSpeichern);
            this.gpGruppenZuordnen.Name = "gpGruppenZuordnen";
            this.gpGruppenZuordnen.TabStop = false;
            this.gpGruppenZuordnen.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox1_Paint);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.lbAktiveGruppen);
            this.splitContainer1.Panel1.Controls.Add(this.lblAktiveGruppen);
            this.splitContainer1.Panel1.Controls.Add(this.btnAktiv);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel2.Controls.Add(this.lbInaktiveGruppen);
            this.splitContainer1.Panel2.Controls.Add(this.lblInaktiveGruppen);
            this.splitContainer1.Panel2.Controls.Add(this.btnInaktiv);
            this.splitContainer1.TabStop = false;
            // 
            // lblAktiveGruppen
            // 
            this.lblAktiveGruppen.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAktiveGruppen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.lblAktiveGruppen, "lblAktiveGruppen");
            this.lblAktiveGruppen.Name = "lblAktiveGruppen";
            // 
            // lblInaktiveGruppen
            // 
            this.lblInaktiveGruppen.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblInaktiveGruppen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.lblInaktiveGruppen, "lblInaktiveGruppen");
            this.lblInaktiveGruppen.Name = "lblInaktiveGruppen";
            // 
            // lblMitarbeiterAuswählen
            // 
            // 
            // 
            // 
            this.lblMitarbeiterAuswählen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.lblMitarbeiterAuswählen, "lblMitarbeiterAuswählen");
            this.lblMitarbeiterAuswählen.Name = "lblMitarbeiterAuswählen";
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnSchliessen, "btnSchliessen");
            this.btnSchliessen.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // MitarbeiterZuGruppe_Form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSchliessen);
            this.Controls.Add(this.gpGruppenZuordnen);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.KeyPreview = true;
            this.Name = "MitarbeiterZuGruppe_Form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MitarbeiterZuGruppe_Form_FormClosing);
            this.Load += new System.EventHandler(this.MitarbeiterZuGruppeForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MitarbeiterZuGruppe_Form_KeyDown);
            this.gpGruppenZuordnen.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ComboBoxEx cbMitarbeiter;
        private DevComponents.DotNetBar.ButtonX btnSpeichern;
        private DevComponents.DotNetBar.ListBoxAdv lbAktiveGruppen;
        private DevComponents.DotNetBar.ListBoxAdv lbInaktiveGruppen;
        private DevComponents.DotNetBar.ButtonX btnAktiv;
        private DevComponents.DotNetBar.ButtonX btnInaktiv;
        private System.Windows.Forms.GroupBox gpGruppenZuordnen;
        private DevComponents.DotNetBar.ButtonX btnSchliessen;
        private DevComponents.DotNetBar.LabelX lblInaktiveGruppen;
        private DevComponents.DotNetBar.LabelX lblAktiveGruppen;
        private DevComponents.DotNetBar.LabelX lblMitarbeiterAuswählen;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
