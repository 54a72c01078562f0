namespace AufgabenPlanung.Zeiterfassung
{
    partial class Zeiterfassung_Fehlerhafter_Logout_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zeiterfassung_Fehlerhafter_Logout_Form));
            this.lblEndzeit = new DevComponents.DotNetBar.LabelX();
            this.lblAnfangszeit = new DevComponents.DotNetBar.LabelX();
            this.lblMitarbeiter = new DevComponents.DotNetBar.LabelX();
            this.lblMitarbeiterText = new DevComponents.DotNetBar.LabelX();
            this.lblAufgabe = new DevComponents.DotNetBar.LabelX();
            this.lblAufgabeTitel = new DevComponents.DotNetBar.LabelX();
            this.lblAnfangszeitText = new DevComponents.DotNetBar.LabelX();
            this.lblNotiz = new DevComponents.DotNetBar.LabelX();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dtpEndzeit = new System.Windows.Forms.DateTimePicker();
            this.tbNotiz = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnNachtragen = new DevComponents.DotNetBar.ButtonX();
            this.btnWeiter = new DevComponents.DotNetBar.ButtonX();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEndzeit
            // 
            this.lblEndzeit.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblEndzeit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblEndzeit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEndzeit.ForeColor = System.Drawing.Color.Black;
            this.lblEndzeit.Location = new System.Drawing.Point(3, 126);
            this.lblEndzeit.Name = "lblEndzeit";
            this.lblEndzeit.Size = new System.Drawing.Size(89, 36);
            this.lblEndzeit.TabIndex = 0;
            this.lblEndzeit.Text = "Endzeit:";
            this.lblEndzeit.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblEndzeit.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblAnfangszeit
            // 
            this.lblAnfangszeit.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAnfangszeit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAnfangszeit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAnfangszeit.ForeColor = System.Drawing.Color.Black;
            this.lblAnfangszeit.Location = new System.Drawing.Point(3, 44);
            this.lblAnfangszeit.Name = "lblAnfangszeit";
            this.lblAnfangszeit.Size = new System.Drawing.Size(89, 35);
            this.lblAnfangszeit.TabIndex = 1;
            this.lblAnfangszeit.Text = "Anfangszeit:";
            this.lblAnfangszeit.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblAnfangszeit.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblMitarbeiter
            // 
            this.lblMitarbeiter.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblMitarbeiter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMitarbeiter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMitarbeiter.ForeColor = System.Drawing.Color.Black;
            this.lblMitarbeiter.Location = new System.Drawing.Point(3, 85);
            this.lblMitarbeiter.Name = "lblMitarbeiter";
            this.lblMitarbeiter.Size = new System.Drawing.Size(89, 35);
            this.lblMitarbeiter.TabIndex = 2;
            this.lblMitarbeiter.Text = "Mitarbeiter:";
            this.lblMitarbeiter.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblMitarbeiter.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblMitarbeiterText
            // 
            this.lblMitarbeiterText.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblMitarbeiterText.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMitarbeiterText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMitarbeiterText.ForeColor = System.Drawing.Color.Black;
            this.lblMitarbeiterText.Location = new System.Drawing.Point(98, 85);
            this.lblMitarbeiterText.Name = "lblMitarbeiterText";
            this.lblMitarbeiterText.Size = new System.Drawing.Size(376, 35);
            this.lblMitarbeiterText.TabIndex = 3;
            this.lblMitarbeiterText.Text = "lblMitarbeiterText";
            this.lblMitarbeiterText.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblAufgabe
            // 
            this.lblAufgabe.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAufgabe.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAufgabe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAufgabe.ForeColor = System.Drawing.Color.Black;
            this.lblAufgabe.Location = new System.Drawing.Point(3, 3);
            this.lblAufgabe.Name = "lblAufgabe";
            this.lblAufgabe.Size = new System.Drawing.Size(89, 35);
            this.lblAufgabe.TabIndex = 5;
            this.lblAufgabe.Text = "Aufgabe:";
            this.lblAufgabe.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblAufgabe.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblAufgabeTitel
            // 
            this.lblAufgabeTitel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAufgabeTitel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAufgabeTitel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAufgabeTitel.ForeColor = System.Drawing.Color.Black;
            this.lblAufgabeTitel.Location = new System.Drawing.Point(98, 3);
            this.lblAufgabeTitel.Name = "lblAufgabeTitel";
            this.lblAufgabeTitel.Size = new System.Drawing.Size(376, 35);
            this.lblAufgabeTitel.TabIndex = 6;
            this.lblAufgabeTitel.Text = "lblAufgabeTitel";
            this.lblAufgabeTitel.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblAnfangszeitText
            // 
            this.lblAnfangszeitText.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblAnfangszeitText.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAnfangszeitText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAnfangszeitText.ForeColor = System.Drawing.Color.Black;
            this.lblAnfangszeitText.Location = new System.Drawing.Point(98, 44);
            this.lblAnfangszeitText.Name = "lblAnfangszeitText";
            this.lblAnfangszeitText.Size = new System.Drawing.Size(376, 35);
            this.lblAnfangszeitText.TabIndex = 7;
            this.lblAnfangszeitText.Text = "lblAnfangszeitText";
            this.lblAnfangszeitText.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblNotiz
            // 
            this.lblNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNotiz.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblNotiz.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblNotiz.ForeColor = System.Drawing.Color.Black;
            this.lblNotiz.Location = new System.Drawing.Point(12, 183);
            this.lblNotiz.Name = "lblNotiz";
            this.lblNotiz.Size = new System.Drawing.Size(477, 14);
            this.lblNotiz.TabIndex = 8;
            this.lblNotiz.Text = "Notiz:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel1.Controls.Add(this.lblAufgabe, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblAnfangszeit, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblAnfangszeitText, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMitarbeiterText, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblMitarbeiter, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblAufgabeTitel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblEndzeit, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.dtpEndzeit, 1, 3);
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(477, 165);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // dtpEndzeit
            // 
            this.dtpEndzeit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dtpEndzeit.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpEndzeit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpEndzeit.ForeColor = System.Drawing.Color.Black;
            this.dtpEndzeit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndzeit.Location = new System.Drawing.Point(98, 126);
            this.dtpEndzeit.Name = "dtpEndzeit";
            this.dtpEndzeit.Size = new System.Drawing.Size(376, 22);
            this.dtpEndzeit.TabIndex = 8;
            // 
            // tbNotiz
            // 
            this.tbNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNotiz.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.tbNotiz.Border.Class = "TextBoxBorder";
            this.tbNotiz.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbNotiz.DisabledBackColor = System.Drawing.Color.Black;
            this.tbNotiz.ForeColor = System.Drawing.Color.Black;
            this.tbNotiz.Location = new System.Drawing.Point(12, 203);
            this.tbNotiz.Multiline = true;
            this.tbNotiz.Name = "tbNotiz";
            this.tbNotiz.PreventEnterBeep = true;
            this.tbNotiz.Size = new System.Drawing.Size(477, 217);
            this.tbNotiz.TabIndex = 10;
            // 
            // btnNachtragen
            // 
            this.btnNachtragen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnNachtragen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNachtragen.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnNachtragen.Location = new System.Drawing.Point(377, 426);
            this.btnNachtragen.Name = "btnNachtragen";
            this.btnNachtragen.Size = new System.Drawing.Size(112, 23);
            this.btnNachtragen.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            this.btnNachtragen.TabIndex = 11;
            this.btnNachtragen.Text = "Zeit nachtragen";
            this.btnNachtragen.Click += new System.EventHandler(this.btnNachtragen_Click);
            // 
            // btnWeiter
            // 
            this.btnWeiter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWeiter.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnWeiter.Location = new System.Drawing.Point(233, 426);
            this.btnWeiter.Name = "btnWeiter";
            this.btnWeiter.Size = new System.Drawing.Size(138, 23);
            this.btnWeiter.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            this.btnWeiter.TabIndex = 12;
            this.btnWeiter.Text = "Zeit weiter laufen lassen";
            this.btnWeiter.Click += new System.EventHandler(this.btnWeiterlaufen_Click);
            // 
            // Zeiterfassung_Fehlerhafter_Logout_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 458);
            this.Controls.Add(this.btnWeiter);
            this.Controls.Add(this.btnNachtragen);
            this.Controls.Add(this.tbNotiz);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblNotiz);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Zeiterfassung_Fehlerhafter_Logout_Form";
            this.Text = "Fehlerhafter Logout";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX lblEndzeit;
        private DevComponents.DotNetBar.LabelX lblAnfangszeit;
        private DevComponents.DotNetBar.LabelX lblMitarbeiter;
        private DevComponents.DotNetBar.LabelX lblMitarbeiterText;
        private DevComponents.DotNetBar.LabelX lblAufgabe;
        private DevComponents.DotNetBar.LabelX lblAufgabeTitel;
        private DevComponents.DotNetBar.LabelX lblAnfangszeitText;
        private DevComponents.DotNetBar.LabelX lblNotiz;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.Controls.TextBoxX tbNotiz;
        private DevComponents.DotNetBar.ButtonX btnNachtragen;
        private DevComponents.DotNetBar.ButtonX btnWeiter;
        private System.Windows.Forms.DateTimePicker dtpEndzeit;
    }
}
