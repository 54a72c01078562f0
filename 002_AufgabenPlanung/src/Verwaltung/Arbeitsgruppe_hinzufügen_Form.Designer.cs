namespace AufgabenPlanung.Verwaltung
{
    partial class Arbeitsgruppe_hinzufügen_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Arbeitsgruppe_hinzufügen_Form));
            this.gpGruppeHinzufügen = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tbGruppenname = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblGruppenname = new DevComponents.DotNetBar.LabelX();
            this.lblGruppenchef = new DevComponents.DotNetBar.LabelX();
            this.cbGruppenchef = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnAdd = new DevComponents.DotNetBar.ButtonX();
            this.gpGruppeHinzufügen.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpGruppeHinzufügen
            // 
            this.gpGruppeHinzufügen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.gpGruppeHinzufügen.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpGruppeHinzufügen.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpGruppeHinzufügen.Controls.Add(this.tlpMain);
            this.gpGruppeHinzufügen.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpGruppeHinzufügen.Location = new System.Drawing.Point(4, 12);
            this.gpGruppeHinzufügen.Name = "gpGruppeHinzufügen";
            this.gpGruppeHinzufügen.Size = new System.Drawing.Size(486, 95);
            // 
            // 
            // 
            this.gpGruppeHinzufügen.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpGruppeHinzufügen.Style.BackColorGradientAngle = 90;
            this.gpGruppeHinzufügen.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpGruppeHinzufügen.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpGruppeHinzufügen.Style.BorderBottomWidth = 1;
            this.gpGruppeHinzufügen.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpGruppeHinzufügen.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpGruppeHinzufügen.Style.BorderLeftWidth = 1;
            this.gpGruppeHinzufügen.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpGruppeHinzufügen.Style.BorderRightWidth = 1;
            this.gpGruppeHinzufügen.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpGruppeHinzufügen.Style.BorderTopWidth = 1;
            this.gpGruppeHinzufügen.Style.CornerDiameter = 4;
            this.gpGruppeHinzufügen.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpGruppeHinzufügen.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpGruppeHinzufügen.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpGruppeHinzufügen.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.gpGruppeHinzufügen.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.gpGruppeHinzufügen.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpGruppeHinzufügen.TabIndex = 0;
            this.gpGruppeHinzufügen.Text = "Arbeitsgruppe hinzufügen";
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.45401F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.54599F));
            this.tlpMain.Controls.Add(this.tbGruppenname, 1, 0);
            this.tlpMain.Controls.Add(this.lblGruppenname, 0, 0);
            this.tlpMain.Controls.Add(this.lblGruppenchef, 0, 1);
            this.tlpMain.Controls.Add(this.cbGruppenchef, 1, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.ForeColor = System.Drawing.Color.White;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(480, 72);
            this.tlpMain.TabIndex = 1;
            // 
            // tbGruppenname
            // 
            // 
            // 
            // 
            // 
            this.tbGruppenname.Border.Class = "TextBoxBorder";
            this.tbGruppenname.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbGruppenname.BackColor = System.Drawing.Color.Black;
            this.tbGruppenname.DisabledBackColor = System.Drawing.Color.Black;
            this.tbGruppenname.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbGruppenname.ForeColor = System.Drawing.Color.White;
            this.tbGruppenname.Location = new System.Drawing.Point(153, 3);
            this.tbGruppenname.Name = "tbGruppenname";
            this.tbGruppenname.PreventEnterBeep = true;
            this.tbGruppenname.Size = new System.Drawing.Size(324, 22);
            this.tbGruppenname.TabIndex = 1;
            // 
            // lblGruppenname
            // 
            this.lblGruppenname.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblGruppenname.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblGruppenname.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGruppenname.ForeColor = System.Drawing.Color.White;
            this.lblGruppenname.Location = new System.Drawing.Point(3, 3);
            this.lblGruppenname.Name = "lblGruppenname";
            this.lblGruppenname.Size = new System.Drawing.Size(144, 23);
            this.lblGruppenname.TabIndex = 0;
            this.lblGruppenname.Text = "Gruppenname:";
            this.lblGruppenname.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblGruppenname.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblGruppenchef
            // 
            this.lblGruppenchef.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblGruppenchef.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblGruppenchef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGruppenchef.ForeColor = System.Drawing.Color.White;
            this.lblGruppenchef.Location = new System.Drawing.Point(3, 32);
            this.lblGruppenchef.Name = "lblGruppenchef";
            this.lblGruppenchef.Size = new System.Drawing.Size(144, 37);
            this.lblGruppenchef.TabIndex = 2;
            this.lblGruppenchef.Text = "Gruppenchef:";
            this.lblGruppenchef.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblGruppenchef.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // cbGruppenchef
            // 
            this.cbGruppenchef.DisplayMember = "Text";
            this.cbGruppenchef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbGruppenchef.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbGruppenchef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGruppenchef.ForeColor = System.Drawing.Color.White;
            this.cbGruppenchef.FormattingEnabled = true;
            this.cbGruppenchef.ItemHeight = 17;
            this.cbGruppenchef.Location = new System.Drawing.Point(153, 32);
            this.cbGruppenchef.Name = "cbGruppenchef";
            this.cbGruppenchef.Size = new System.Drawing.Size(324, 23);
            this.cbGruppenchef.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbGruppenchef.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(314, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "A&bbrechen";
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAdd.Location = new System.Drawing.Point(395, 116);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(95, 23);
            this.btnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Hin&zufügen";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // Arbeitsgruppe_hinzufügen_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 141);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.gpGruppeHinzufügen);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Arbeitsgruppe_hinzufügen_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Arbeitsgruppe hinzufügen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Arbeitsgruppe_hinzufügen_FormClosing);
            this.Load += new System.EventHandler(this.Arbeitsgruppe_hinzufügen_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Arbeitsgruppe_hinzufügen_Form_KeyDown);
            this.gpGruppeHinzufügen.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.GroupPanel gpGruppeHinzufügen;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private DevComponents.DotNetBar.Controls.TextBoxX tbGruppenname;
        private DevComponents.DotNetBar.LabelX lblGruppenname;
        private DevComponents.DotNetBar.LabelX lblGruppenchef;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbGruppenchef;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnAdd;
    }
}
