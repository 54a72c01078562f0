namespace AufgabenPlanung.Verwaltung
{
	partial class Arbeitsgruppen_Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Arbeitsgruppen_Form));
			this.btnAddArbeitsgruppe = new DevComponents.DotNetBar.ButtonX();
			this.lvArbeitsgruppen = new DevComponents.DotNetBar.Controls.ListViewEx();
			this.btnDeleteArbeitsgruppe = new DevComponents.DotNetBar.ButtonX();
			this.gpArbeitsgruppe = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.btnSave = new DevComponents.DotNetBar.ButtonX();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblGruppenchef = new DevComponents.DotNetBar.LabelX();
			this.tbGruppenname = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lblGruppenname = new DevComponents.DotNetBar.LabelX();
			this.cbGruppenchef = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.lblID = new DevComponents.DotNetBar.LabelX();
			this.btnClose = new DevComponents.DotNetBar.ButtonX();
			this.gpArbeitsgruppe.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnAddArbeitsgruppe
			// 
			this.btnAddArbeitsgruppe.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnAddArbeitsgruppe.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnAddArbeitsgruppe.Location = new System.Drawing.Point(12, 12);
			this.btnAddArbeitsgruppe.Name = "btnAddArbeitsgruppe";
			this.btnAddArbeitsgruppe.Size = new System.Drawing.Size(150, 23);
			this.btnAddArbeitsgruppe.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnAddArbeitsgruppe.TabIndex = 1;
			this.btnAddArbeitsgruppe.Text = "&Arbeitsgruppe hinzufügen";
			this.btnAddArbeitsgruppe.Click += new System.EventHandler(this.BtnAddArbeitsgruppe_Click);
			// 
			// lvArbeitsgruppen
			// 
			this.lvArbeitsgruppen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvArbeitsgruppen.BackColor = System.Drawing.Color.Black;
			// 
			// 
			// 
			this.lvArbeitsgruppen.Border.Class = "ListViewBorder";
			this.lvArbeitsgruppen.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lvArbeitsgruppen.DisabledBackColor = System.Drawing.Color.Empty;
			this.lvArbeitsgruppen.ForeColor = System.Drawing.Color.White;
			this.lvArbeitsgruppen.Location = new System.Drawing.Point(12, 41);
			this.lvArbeitsgruppen.Name = "lvArbeitsgruppen";
			this.lvArbeitsgruppen.Size = new System.Drawing.Size(206, 399);
			this.lvArbeitsgruppen.TabIndex = 3;
			this.lvArbeitsgruppen.UseCompatibleStateImageBehavior = false;
			this.lvArbeitsgruppen.View = System.Windows.Forms.View.List;
			this.lvArbeitsgruppen.SelectedIndexChanged += new System.EventHandler(this.LvArbeitsgruppen_SelectedIndexChanged);
			// 
			// btnDeleteArbeitsgruppe
			// 
			this.btnDeleteArbeitsgruppe.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnDeleteArbeitsgruppe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDeleteArbeitsgruppe.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnDeleteArbeitsgruppe.Location = new System.Drawing.Point(721, 12);
			this.btnDeleteArbeitsgruppe.Name = "btnDeleteArbeitsgruppe";
			this.btnDeleteArbeitsgruppe.Size = new System.Drawing.Size(158, 23);
			this.btnDeleteArbeitsgruppe.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnDeleteArbeitsgruppe.TabIndex = 6;
			this.btnDeleteArbeitsgruppe.Text = "Arbeitsgruppe &löschen";
			this.btnDeleteArbeitsgruppe.Visible = false;
			this.btnDeleteArbeitsgruppe.Click += new System.EventHandler(this.BtnDeleteArbeitsgruppe_Click);
			// 
			// gpArbeitsgruppe
			// 
			this.gpArbeitsgruppe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gpArbeitsgruppe.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
			this.gpArbeitsgruppe.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
			this.gpArbeitsgruppe.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.gpArbeitsgruppe.Controls.Add(this.btnSave);
			this.gpArbeitsgruppe.Controls.Add(this.tableLayoutPanel1);
			this.gpArbeitsgruppe.Controls.Add(this.lblID);
			this.gpArbeitsgruppe.DisabledBackColor = System.Drawing.Color.Empty;
			this.gpArbeitsgruppe.Location = new System.Drawing.Point(224, 41);
			this.gpArbeitsgruppe.Name = "gpArbeitsgruppe";
			this.gpArbeitsgruppe.Size = new System.Drawing.Size(655, 370);
			// 
			// 
			// 
			this.gpArbeitsgruppe.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.gpArbeitsgruppe.Style.BackColorGradientAngle = 90;
			this.gpArbeitsgruppe.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.gpArbeitsgruppe.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpArbeitsgruppe.Style.BorderBottomWidth = 1;
			this.gpArbeitsgruppe.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.gpArbeitsgruppe.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpArbeitsgruppe.Style.BorderLeftWidth = 1;
			this.gpArbeitsgruppe.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpArbeitsgruppe.Style.BorderRightWidth = 1;
			this.gpArbeitsgruppe.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpArbeitsgruppe.Style.BorderTopWidth = 1;
			this.gpArbeitsgruppe.Style.CornerDiameter = 4;
			this.gpArbeitsgruppe.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.gpArbeitsgruppe.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.gpArbeitsgruppe.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.gpArbeitsgruppe.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.gpArbeitsgruppe.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.gpArbeitsgruppe.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.gpArbeitsgruppe.TabIndex = 7;
			this.gpArbeitsgruppe.Text = "Arbeitsgruppe";
			// 
			// btnSave
			// 
			this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnSave.Location = new System.Drawing.Point(555, 319);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(91, 23);
			this.btnSave.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "S&peichern";
			this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.60461F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80.39539F));
			this.tableLayoutPanel1.Controls.Add(this.lblGruppenchef, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tbGruppenname, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblGruppenname, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.cbGruppenchef, 1, 1);
			this.tableLayoutPanel1.ForeColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(13, 32);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(622, 269);
			this.tableLayoutPanel1.TabIndex = 9;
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
			this.lblGruppenchef.Size = new System.Drawing.Size(115, 234);
			this.lblGruppenchef.TabIndex = 10;
			this.lblGruppenchef.Text = "Gruppenchef:";
			this.lblGruppenchef.TextAlignment = System.Drawing.StringAlignment.Far;
			this.lblGruppenchef.TextLineAlignment = System.Drawing.StringAlignment.Near;
			// 
			// tbGruppenname
			// 
			this.tbGruppenname.BackColor = System.Drawing.Color.Black;
			// 
			// 
			// 
			this.tbGruppenname.Border.Class = "TextBoxBorder";
			this.tbGruppenname.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tbGruppenname.DisabledBackColor = System.Drawing.Color.Black;
			this.tbGruppenname.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbGruppenname.ForeColor = System.Drawing.Color.White;
			this.tbGruppenname.Location = new System.Drawing.Point(124, 3);
			this.tbGruppenname.Name = "tbGruppenname";
			this.tbGruppenname.PreventEnterBeep = true;
			this.tbGruppenname.Size = new System.Drawing.Size(495, 22);
			this.tbGruppenname.TabIndex = 4;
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
			this.lblGruppenname.Size = new System.Drawing.Size(115, 23);
			this.lblGruppenname.TabIndex = 9;
			this.lblGruppenname.Text = "Gruppenname:";
			this.lblGruppenname.TextAlignment = System.Drawing.StringAlignment.Far;
			this.lblGruppenname.TextLineAlignment = System.Drawing.StringAlignment.Near;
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
			this.cbGruppenchef.Location = new System.Drawing.Point(124, 32);
			this.cbGruppenchef.Name = "cbGruppenchef";
			this.cbGruppenchef.Size = new System.Drawing.Size(495, 23);
			this.cbGruppenchef.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbGruppenchef.TabIndex = 11;
			// 
			// lblID
			// 
			this.lblID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblID.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblID.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblID.ForeColor = System.Drawing.Color.White;
			this.lblID.Location = new System.Drawing.Point(13, 3);
			this.lblID.Name = "lblID";
			this.lblID.Size = new System.Drawing.Size(622, 23);
			this.lblID.TabIndex = 2;
			this.lblID.Text = "ID:";
			// 
			// btnClose
			// 
			this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnClose.Location = new System.Drawing.Point(790, 417);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(89, 23);
			this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "&Schließen";
			this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// Arbeitsgruppen_Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(891, 452);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.gpArbeitsgruppe);
			this.Controls.Add(this.btnDeleteArbeitsgruppe);
			this.Controls.Add(this.lvArbeitsgruppen);
			this.Controls.Add(this.btnAddArbeitsgruppe);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "Arbeitsgruppen_Form";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Arbeitsgruppen verwalten";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Arbeitsgruppen_Form_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Arbeitsgruppen_Form_KeyDown);
			this.gpArbeitsgruppe.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.ButtonX btnAddArbeitsgruppe;
		private DevComponents.DotNetBar.Controls.ListViewEx lvArbeitsgruppen;
		private DevComponents.DotNetBar.ButtonX btnDeleteArbeitsgruppe;
		private DevComponents.DotNetBar.Controls.GroupPanel gpArbeitsgruppe;
		private DevComponents.DotNetBar.ButtonX btnSave;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private DevComponents.DotNetBar.LabelX lblGruppenchef;
		private DevComponents.DotNetBar.Controls.TextBoxX tbGruppenname;
		private DevComponents.DotNetBar.LabelX lblGruppenname;
		private DevComponents.DotNetBar.LabelX lblID;
		private DevComponents.DotNetBar.ButtonX btnClose;
		private DevComponents.DotNetBar.Controls.ComboBoxEx cbGruppenchef;
	}
}
