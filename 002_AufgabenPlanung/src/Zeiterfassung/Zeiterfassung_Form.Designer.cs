namespace AufgabenPlanung.Zeiterfassung
{
    partial class Zeiterfassung_Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zeiterfassung_Form));
            this.rbAnwesend = new System.Windows.Forms.RadioButton();
            this.rbAbwesend = new System.Windows.Forms.RadioButton();
            this.lblAufgabenTitel = new DevComponents.DotNetBar.LabelX();
            this.lblNotiz = new DevComponents.DotNetBar.LabelX();
            this.btnUnterschrift = new DevComponents.DotNetBar.ButtonX();
            this.tbNotiz = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.metroStatusBar1 = new DevComponents.DotNetBar.Metro.MetroStatusBar();
            this.lblMitarbeiterId = new DevComponents.DotNetBar.LabelItem();
            this.lblAktivSeit = new DevComponents.DotNetBar.LabelItem();
            this.lblStatus = new DevComponents.DotNetBar.LabelItem();
            this.btnNotizSpeichern = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // rbAnwesend
            // 
            this.rbAnwesend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbAnwesend.AutoSize = true;
            this.rbAnwesend.BackColor = System.Drawing.Color.Transparent;
            this.rbAnwesend.ForeColor = System.Drawing.Color.White;
            this.rbAnwesend.Location = new System.Drawing.Point(450, 12);
            this.rbAnwesend.Name = "rbAnwesend";
            this.rbAnwesend.Size = new System.Drawing.Size(79, 17);
            this.rbAnwesend.TabIndex = 1;
            this.rbAnwesend.Text = "Anwesend";
            this.rbAnwesend.UseVisualStyleBackColor = false;
            // 
            // rbAbwesend
            // 
            this.rbAbwesend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbAbwesend.AutoSize = true;
            this.rbAbwesend.BackColor = System.Drawing.Color.Transparent;
            this.rbAbwesend.Checked = true;
            this.rbAbwesend.ForeColor = System.Drawing.Color.White;
            this.rbAbwesend.Location = new System.Drawing.Point(450, 35);
            this.rbAbwesend.Name = "rbAbwesend";
            this.rbAbwesend.Size = new System.Drawing.Size(79, 17);
            this.rbAbwesend.TabIndex = 2;
            this.rbAbwesend.TabStop = true;
            this.rbAbwesend.Text = "Abwesend";
            this.rbAbwesend.UseVisualStyleBackColor = false;
            // 
            // lblAufgabenTitel
            // 
            this.lblAufgabenTitel.BackColor = System.Drawing.Color.Transparent;
            this.lblAufgabenTitel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAufgabenTitel.ForeColor = System.Drawing.Color.White;
            this.lblAufgabenTitel.Location = new System.Drawing.Point(0, 12);
            this.lblAufgabenTitel.Name = "lblAufgabenTitel";
            this.lblAufgabenTitel.Size = new System.Drawing.Size(444, 40);
            this.lblAufgabenTitel.TabIndex = 0;
            this.lblAufgabenTitel.Text = "Titel der Aufgabe";
            this.lblAufgabenTitel.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.lblAufgabenTitel.WordWrap = true;
            // 
            // lblNotiz
            // 
            this.lblNotiz.BackColor = System.Drawing.Color.Transparent;
            this.lblNotiz.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblNotiz.ForeColor = System.Drawing.Color.White;
            this.lblNotiz.Location = new System.Drawing.Point(0, 58);
            this.lblNotiz.Name = "lblNotiz";
            this.lblNotiz.Size = new System.Drawing.Size(75, 23);
            this.lblNotiz.TabIndex = 3;
            this.lblNotiz.Text = "Notiz:";
            // 
            // btnUnterschrift
            // 
            this.btnUnterschrift.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnUnterschrift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnterschrift.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnUnterschrift.Location = new System.Drawing.Point(324, 58);
            this.btnUnterschrift.Name = "btnUnterschrift";
            this.btnUnterschrift.Size = new System.Drawing.Size(97, 23);
            this.btnUnterschrift.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnUnterschrift.TabIndex = 4;
            this.btnUnterschrift.Text = "Unterschrift";
            this.btnUnterschrift.Visible = false;
            // 
            // tbNotiz
            // 
            this.tbNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNotiz.BackColor = System.Drawing.Color.Black;
            this.tbNotiz.Border.Class = "TextBoxBorder";
            this.tbNotiz.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbNotiz.DisabledBackColor = System.Drawing.Color.Black;
            this.tbNotiz.ForeColor = System.Drawing.Color.White;
            this.tbNotiz.Location = new System.Drawing.Point(0, 87);
            this.tbNotiz.Multiline = true;
            this.tbNotiz.Name = "tbNotiz";
            this.tbNotiz.PreventEnterBeep = true;
            this.tbNotiz.Size = new System.Drawing.Size(529, 327);
            this.tbNotiz.TabIndex = 5;
            this.tbNotiz.WatermarkText = "Bitte beachten Sie, dass diese Notiz nur für diesen Eintrag in der Zeiterfassung gilt. \r\n\r\nAlle Notizen können Sie später in der Auswertung einsehen.";
            // 
            // metroStatusBar1
            // 
            this.metroStatusBar1.BackColor = System.Drawing.Color.Transparent;
            this.metroStatusBar1.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.metroStatusBar1.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.metroStatusBar1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.metroStatusBar1.ContainerControlProcessDialogKey = true;
            this.metroStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.metroStatusBar1.DragDropSupport = true;
            this.metroStatusBar1.Font = new System.Drawing.Font("Segoe UI", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.metroStatusBar1.ForeColor = System.Drawing.Color.White;
            this.metroStatusBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblMitarbeiterId,
            this.lblAktivSeit,
            this.lblStatus});
            this.metroStatusBar1.ItemSpacing = 10;
            this.metroStatusBar1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.metroStatusBar1.Location = new System.Drawing.Point(0, 417);
            this.metroStatusBar1.Margin = new System.Windows.Forms.Padding(0);
            this.metroStatusBar1.Name = "metroStatusBar1";
            this.metroStatusBar1.ResizeHandleVisible = false;
            this.metroStatusBar1.Size = new System.Drawing.Size(529, 22);
            this.metroStatusBar1.TabIndex = 6;
            this.metroStatusBar1.Text = "metroStatusBar1";
            // 
            // lblMitarbeiterId
            // 
            this.lblMitarbeiterId.Name = "lblMitarbeiterId";
            this.lblMitarbeiterId.Text = "Mitarbeiter-ID: {0}";
            // 
            // lblAktivSeit
            // 
            this.lblAktivSeit.Name = "lblAktivSeit";
            this.lblAktivSeit.Text = "Aktiv seit: {0}";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Stretch = true;
            this.lblStatus.Text = "Status";
            this.lblStatus.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // btnNotizSpeichern
            // 
            this.btnNotizSpeichern.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnNotizSpeichern.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnNotizSpeichern.Location = new System.Drawing.Point(427, 58);
            this.btnNotizSpeichern.Name = "btnNotizSpeichern";
            this.btnNotizSpeichern.Size = new System.Drawing.Size(102, 23);
            this.btnNotizSpeichern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnNotizSpeichern.TabIndex = 7;
            this.btnNotizSpeichern.Text = "Notiz speichern";
            this.btnNotizSpeichern.Click += new System.EventHandler(this.btnNotizSpeichern_Click);
            // 
            // Zeiterfassung_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BottomLeftCornerSize = 1;
            this.BottomRightCornerSize = 1;
            this.ClientSize = new System.Drawing.Size(529, 439);
            this.Controls.Add(this.btnNotizSpeichern);
            this.Controls.Add(this.rbAbwesend);
            this.Controls.Add(this.rbAnwesend);
            this.Controls.Add(this.metroStatusBar1);
            this.Controls.Add(this.tbNotiz);
            this.Controls.Add(this.btnUnterschrift);
            this.Controls.Add(this.lblNotiz);
            this.Controls.Add(this.lblAufgabenTitel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Zeiterfassung_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zeiterfassung für Aufgabe {0}";
            this.TopLeftCornerSize = 1;
            this.TopRightCornerSize = 1;
            this.Deactivate += new System.EventHandler(this.Zeiterfassung_Form_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Zeiterfassung_Form_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Zeiterfassung_Form_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbAnwesend;
        private System.Windows.Forms.RadioButton rbAbwesend;
        private DevComponents.DotNetBar.LabelX lblAufgabenTitel;
        private DevComponents.DotNetBar.LabelX lblNotiz;
        private DevComponents.DotNetBar.ButtonX btnUnterschrift;
        private DevComponents.DotNetBar.Controls.TextBoxX tbNotiz;
        private DevComponents.DotNetBar.Metro.MetroStatusBar metroStatusBar1;
        private DevComponents.DotNetBar.LabelItem lblMitarbeiterId;
        private DevComponents.DotNetBar.LabelItem lblAktivSeit;
        private DevComponents.DotNetBar.ButtonX btnNotizSpeichern;
        private DevComponents.DotNetBar.LabelItem lblStatus;
    }
}
