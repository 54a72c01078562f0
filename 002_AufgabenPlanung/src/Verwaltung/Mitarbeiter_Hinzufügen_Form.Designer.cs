namespace AufgabenPlanung.Verwaltung
{
    partial class Mitarbeiter_Hinzufügen_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mitarbeiter_Hinzufügen_Form));
            this.btnAddFromDomäne = new DevComponents.DotNetBar.ButtonX();
            this.tbUsername = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tbEmail = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tbPasswort = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.cbAdmin = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblEmail = new DevComponents.DotNetBar.LabelX();
            this.lblLoginname = new DevComponents.DotNetBar.LabelX();
            this.lblPasswort = new DevComponents.DotNetBar.LabelX();
            this.gpAddMitarbeiter = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.btnAdd = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.cbShowPassword = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.tlpMain.SuspendLayout();
            this.gpAddMitarbeiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddFromDomäne
            // 
            this.btnAddFromDomäne.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnAddFromDomäne, "btnAddFromDomäne");
            this.btnAddFromDomäne.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAddFromDomäne.Name = "btnAddFromDomäne";
            this.btnAddFromDomäne.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddFromDomäne.Click += new System.EventHandler(this.btnAddFromDomäne_Click);
            // 
            // tbUsername
            // 
            this.tbUsername.BackColor = System.Drawing.Color.Black;
            this.tbUsername.Border.Class = "TextBoxBorder";
            this.tbUsername.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbUsername.DisabledBackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tbUsername, "tbUsername");
            this.tbUsername.ForeColor = System.Drawing.Color.White;
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.PreventEnterBeep = true;
            // 
            // tbEmail
            // 
            this.tbEmail.BackColor = System.Drawing.Color.Black;
            this.tbEmail.Border.Class = "TextBoxBorder";
            this.tbEmail.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbEmail.DisabledBackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tbEmail, "tbEmail");
            this.tbEmail.ForeColor = System.Drawing.Color.White;
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.PreventEnterBeep = true;
            // 
            // tbPasswort
            // 
            this.tbPasswort.BackColor = System.Drawing.Color.Black;
            this.tbPasswort.Border.Class = "TextBoxBorder";
            this.tbPasswort.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbPasswort.DisabledBackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tbPasswort, "tbPasswort");
            this.tbPasswort.ForeColor = System.Drawing.Color.White;
            this.tbPasswort.Name = "tbPasswort";
            this.tbPasswort.PreventEnterBeep = true;
            this.tbPasswort.UseSystemPasswordChar = true;
            // 
            // cbAdmin
            // 
            resources.ApplyResources(this.cbAdmin, "cbAdmin");
            this.cbAdmin.BackColor = System.Drawing.Color.Transparent;
            this.cbAdmin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbAdmin.ForeColor = System.Drawing.Color.White;
            this.cbAdmin.Name = "cbAdmin";
            this.cbAdmin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.lblEmail, 0, 2);
            this.tlpMain.Controls.Add(this.tbUsername, 1, 0);
            this.tlpMain.Controls.Add(this.cbAdmin, 1, 3);
            this.tlpMain.Controls.Add(this.tbPasswort, 1, 1);
            this.tlpMain.Controls.Add(this.tbEmail, 1, 2);
            this.tlpMain.Controls.Add(this.lblLoginname, 0, 0);
            this.tlpMain.Controls.Add(this.lblPasswort, 0, 1);
            this.tlpMain.ForeColor = System.Drawing.Color.White;
            this.tlpMain.Name = "tlpMain";
            // 
            // lblEmail
            // 
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.ForeColor = System.Drawing.Color.White;
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblEmail.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblLoginname
            // 
            this.lblLoginname.BackColor = System.Drawing.Color.Transparent;
            this.lblLoginname.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.lblLoginname, "lblLoginname");
            this.lblLoginname.ForeColor = System.Drawing.Color.White;
            this.lblLoginname.Name = "lblLoginname";
            this.lblLoginname.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblLoginname.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lblPasswort
            // 
            this.lblPasswort.BackColor = System.Drawing.Color.Transparent;
            this.lblPasswort.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.lblPasswort, "lblPasswort");
            this.lblPasswort.ForeColor = System.Drawing.Color.White;
            this.lblPasswort.Name = "lblPasswort";
            this.lblPasswort.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblPasswort.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // gpAddMitarbeiter
            // 
            resources.ApplyResources(this.gpAddMitarbeiter, "gpAddMitarbeiter");
            this.gpAddMitarbeiter.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.gpAddMitarbeiter.CanvasColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.gpAddMitarbeiter.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpAddMitarbeiter.Controls.Add(this.tlpMain);
            this.gpAddMitarbeiter.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpAddMitarbeiter.Name = "gpAddMitarbeiter";
            this.gpAddMitarbeiter.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpAddMitarbeiter.Style.BackColorGradientAngle = 90;
            this.gpAddMitarbeiter.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpAddMitarbeiter.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpAddMitarbeiter.Style.BorderBottomWidth = 1;
            this.gpAddMitarbeiter.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpAddMitarbeiter.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpAddMitarbeiter.Style.BorderLeftWidth = 1;
            this.gpAddMitarbeiter.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpAddMitarbeiter.Style.BorderRightWidth = 1;
            this.gpAddMitarbeiter.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpAddMitarbeiter.Style.BorderTopWidth = 1;
            this.gpAddMitarbeiter.Style.CornerDiameter = 4;
            this.gpAddMitarbeiter.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpAddMitarbeiter.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpAddMitarbeiter.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpAddMitarbeiter.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpAddMitarbeiter.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpAddMitarbeiter.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // cbShowPassword
            // 
            resources.ApplyResources(this.cbShowPassword, "cbShowPassword");
            this.cbShowPassword.BackColor = System.Drawing.Color.Transparent;
            this.cbShowPassword.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbShowPassword.ForeColor = System.Drawing.Color.White;
            this.cbShowPassword.Name = "cbShowPassword";
            this.cbShowPassword.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbShowPassword.CheckedChanged += new System.EventHandler(this.cbShowPassword_CheckedChanged);
            // 
            // Mitarbeiter_Hinzufügen_Form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbShowPassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.gpAddMitarbeiter);
            this.Controls.Add(this.btnAddFromDomäne);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Name = "Mitarbeiter_Hinzufügen_Form";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Mitarbeiter_Hinzufügen_Form_KeyDown);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.gpAddMitarbeiter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.ButtonX btnAddFromDomäne;
        private DevComponents.DotNetBar.Controls.TextBoxX tbUsername;
        private DevComponents.DotNetBar.Controls.TextBoxX tbEmail;
        private DevComponents.DotNetBar.Controls.TextBoxX tbPasswort;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbAdmin;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private DevComponents.DotNetBar.LabelX lblEmail;
        private DevComponents.DotNetBar.LabelX lblLoginname;
        private DevComponents.DotNetBar.LabelX lblPasswort;
        private DevComponents.DotNetBar.Controls.GroupPanel gpAddMitarbeiter;
        private DevComponents.DotNetBar.ButtonX btnAdd;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbShowPassword;
    }
}
