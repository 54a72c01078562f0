namespace AufgabenPlanung
{
    partial class Persoenliche_Einstellungen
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Persoenliche_Einstellungen));
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.chk_ToolTipsAnzeigen = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btn_LayoutReset = new DevComponents.DotNetBar.ButtonX();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.lblStandardwichtigkeit = new DevComponents.DotNetBar.LabelX();
            this.lblAufgabendauer = new DevComponents.DotNetBar.LabelX();
            this.tb_dauer = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.chck_emailOnready = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chk_show_auslastung = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.chk_emailSenden = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.stiNeueAufgaben = new DevComponents.DotNetBar.SuperTabItem();
            this.chk_tobit_sync_GRP = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chk_tobit_sync = new System.Windows.Forms.CheckBox();
            this.lblTobitSyncInfo = new DevComponents.DotNetBar.LabelX();
            this.lblTobitSync2 = new DevComponents.DotNetBar.LabelX();
            this.lblTobitSync1 = new DevComponents.DotNetBar.LabelX();
            this.btnSyncNow = new DevComponents.DotNetBar.ButtonX();
            this.timerTime = new System.Windows.Forms.NumericUpDown();
            this.chkNotifyAufgabenEmail = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkNotifyGruppenEmail = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.superTabControl1 = new DevComponents.DotNetBar.SuperTabControl();
            this.superTabControlPanel4 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.cpbFarben = new DevComponents.DotNetBar.ColorPickerButton();
            this.lblTheme = new DevComponents.DotNetBar.LabelX();
            this.cbTheme = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblSprache = new DevComponents.DotNetBar.LabelX();
            this.cbSprache = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbItemDeutsch = new DevComponents.Editors.ComboItem();
            this.cbItemEnglisch = new DevComponents.Editors.ComboItem();
            this.lblZeichenGruppenchef = new DevComponents.DotNetBar.LabelX();
            this.chk_daueranzeigen = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.stiAnsicht = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel5 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.gpNotifyGruppen = new System.Windows.Forms.GroupBox();
            this.chkNotifyGruppen = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.gpNotifyAufgaben = new System.Windows.Forms.GroupBox();
            this.chkNotifyAufgaben = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkNotifyChat = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblNotifyInfo = new DevComponents.DotNetBar.LabelX();
            this.stiBenachrichtigungen = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel3 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.stiTobitSync = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.btnDruckAufgabeVorlageÄndern = new DevComponents.DotNetBar.ButtonX();
            this.btnDruckAufgabeVorlageReset = new DevComponents.DotNetBar.ButtonX();
            this.btnDruckAufgabenListeVorlageReset = new DevComponents.DotNetBar.ButtonX();
            this.btnDruckAufgabenListeVorlageÄndern = new DevComponents.DotNetBar.ButtonX();
            this.lblDruckAufgabenliste = new DevComponents.DotNetBar.LabelX();
            this.lblDruckAufgabe = new DevComponents.DotNetBar.LabelX();
            this.stiDrucken = new DevComponents.DotNetBar.SuperTabItem();
            this.btnSpeichern = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.superTabControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.chk_tobit_sync_GRP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.superTabControl1)).BeginInit();
            this.superTabControl1.SuspendLayout();
            this.superTabControlPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            this.superTabControlPanel5.SuspendLayout();
            this.gpNotifyGruppen.SuspendLayout();
            this.gpNotifyAufgaben.SuspendLayout();
            this.superTabControlPanel3.SuspendLayout();
            this.superTabControlPanel2.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // superTooltip1
            // 
            resources.ApplyResources(this.superTooltip1, "superTooltip1");
            this.superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // chk_ToolTipsAnzeigen
            // 
            resources.ApplyResources(this.chk_ToolTipsAnzeigen, "chk_ToolTipsAnzeigen");
            // 
            // 
            // 
            this.chk_ToolTipsAnzeigen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chk_ToolTipsAnzeigen.BackColor = System.Drawing.Color.Transparent;
            this.chk_ToolTipsAnzeigen.Checked = true;
            this.chk_ToolTipsAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_ToolTipsAnzeigen.CheckValue = "Y";
            this.chk_ToolTipsAnzeigen.ForeColor = System.Drawing.Color.Black;
            this.chk_ToolTipsAnzeigen.Name = "chk_ToolTipsAnzeigen";
            this.superTooltip1.SetSuperTooltip(this.chk_ToolTipsAnzeigen, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chk_ToolTipsAnzeigen.SuperTooltip"), resources.GetString("chk_ToolTipsAnzeigen.SuperTooltip1"), resources.GetString("chk_ToolTipsAnzeigen.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chk_ToolTipsAnzeigen.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chk_ToolTipsAnzeigen.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chk_ToolTipsAnzeigen.SuperTooltip5")))));
            this.chk_ToolTipsAnzeigen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chk_ToolTipsAnzeigen.CheckedChanged += new System.EventHandler(this.Chk_ToolTipsAnzeigen_CheckedChanged);
            // 
            // btn_LayoutReset
            // 
            this.btn_LayoutReset.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_LayoutReset.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btn_LayoutReset, "btn_LayoutReset");
            this.btn_LayoutReset.Name = "btn_LayoutReset";
            this.btn_LayoutReset.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.superTooltip1.SetSuperTooltip(this.btn_LayoutReset, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("btn_LayoutReset.SuperTooltip"), resources.GetString("btn_LayoutReset.SuperTooltip1"), resources.GetString("btn_LayoutReset.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("btn_LayoutReset.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("btn_LayoutReset.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("btn_LayoutReset.SuperTooltip5")))));
            this.btn_LayoutReset.Click += new System.EventHandler(this.Btn_LayoutReset_Click);
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.CanvasColor = System.Drawing.Color.Transparent;
            this.superTabControlPanel1.Controls.Add(this.lblStandardwichtigkeit);
            this.superTabControlPanel1.Controls.Add(this.lblAufgabendauer);
            this.superTabControlPanel1.Controls.Add(this.tb_dauer);
            this.superTabControlPanel1.Controls.Add(this.chck_emailOnready);
            this.superTabControlPanel1.Controls.Add(this.chk_show_auslastung);
            this.superTabControlPanel1.Controls.Add(this.numericUpDown1);
            this.superTabControlPanel1.Controls.Add(this.chk_emailSenden);
            resources.ApplyResources(this.superTabControlPanel1, "superTabControlPanel1");
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTooltip1.SetSuperTooltip(this.superTabControlPanel1, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("superTabControlPanel1.SuperTooltip"), resources.GetString("superTabControlPanel1.SuperTooltip1"), resources.GetString("superTabControlPanel1.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("superTabControlPanel1.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("superTabControlPanel1.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("superTabControlPanel1.SuperTooltip5"))), ((bool)(resources.GetObject("superTabControlPanel1.SuperTooltip6"))), ((bool)(resources.GetObject("superTabControlPanel1.SuperTooltip7"))), ((System.Drawing.Size)(resources.GetObject("superTabControlPanel1.SuperTooltip8")))));
            this.superTabControlPanel1.TabItem = this.stiNeueAufgaben;
            // 
            // lblStandardwichtigkeit
            // 
            // 
            // 
            // 
            this.lblStandardwichtigkeit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblStandardwichtigkeit.BackColor = System.Drawing.Color.Transparent;
            this.lblStandardwichtigkeit.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblStandardwichtigkeit, "lblStandardwichtigkeit");
            this.lblStandardwichtigkeit.Name = "lblStandardwichtigkeit";
            this.lblStandardwichtigkeit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // lblAufgabendauer
            // 
            // 
            // 
            // 
            this.lblAufgabendauer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAufgabendauer.BackColor = System.Drawing.Color.Transparent;
            this.lblAufgabendauer.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblAufgabendauer, "lblAufgabendauer");
            this.lblAufgabendauer.Name = "lblAufgabendauer";
            this.lblAufgabendauer.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // tb_dauer
            // 
            // 
            // 
            // 
            this.tb_dauer.Border.Class = "TextBoxBorder";
            this.tb_dauer.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tb_dauer.BackColor = System.Drawing.Color.White;
            this.tb_dauer.DisabledBackColor = System.Drawing.Color.White;
            this.tb_dauer.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tb_dauer, "tb_dauer");
            this.tb_dauer.Name = "tb_dauer";
            this.tb_dauer.PreventEnterBeep = true;
            this.superTooltip1.SetSuperTooltip(this.tb_dauer, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("tb_dauer.SuperTooltip"), resources.GetString("tb_dauer.SuperTooltip1"), resources.GetString("tb_dauer.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("tb_dauer.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("tb_dauer.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("tb_dauer.SuperTooltip5")))));
            // 
            // chck_emailOnready
            // 
            resources.ApplyResources(this.chck_emailOnready, "chck_emailOnready");
            // 
            // 
            // 
            this.chck_emailOnready.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chck_emailOnready.BackColor = System.Drawing.Color.Transparent;
            this.chck_emailOnready.ForeColor = System.Drawing.Color.Black;
            this.chck_emailOnready.Name = "chck_emailOnready";
            this.superTooltip1.SetSuperTooltip(this.chck_emailOnready, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chck_emailOnready.SuperTooltip"), resources.GetString("chck_emailOnready.SuperTooltip1"), resources.GetString("chck_emailOnready.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chck_emailOnready.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chck_emailOnready.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chck_emailOnready.SuperTooltip5")))));
            this.chck_emailOnready.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // chk_show_auslastung
            // 
            resources.ApplyResources(this.chk_show_auslastung, "chk_show_auslastung");
            // 
            // 
            // 
            this.chk_show_auslastung.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chk_show_auslastung.BackColor = System.Drawing.Color.Transparent;
            this.chk_show_auslastung.ForeColor = System.Drawing.Color.Black;
            this.chk_show_auslastung.Name = "chk_show_auslastung";
            this.superTooltip1.SetSuperTooltip(this.chk_show_auslastung, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chk_show_auslastung.SuperTooltip"), resources.GetString("chk_show_auslastung.SuperTooltip1"), resources.GetString("chk_show_auslastung.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chk_show_auslastung.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chk_show_auslastung.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chk_show_auslastung.SuperTooltip5")))));
            this.chk_show_auslastung.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.BackColor = System.Drawing.Color.White;
            this.numericUpDown1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.superTooltip1.SetSuperTooltip(this.numericUpDown1, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("numericUpDown1.SuperTooltip"), resources.GetString("numericUpDown1.SuperTooltip1"), resources.GetString("numericUpDown1.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("numericUpDown1.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("numericUpDown1.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("numericUpDown1.SuperTooltip5")))));
            this.numericUpDown1.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // chk_emailSenden
            // 
            resources.ApplyResources(this.chk_emailSenden, "chk_emailSenden");
            // 
            // 
            // 
            this.chk_emailSenden.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chk_emailSenden.BackColor = System.Drawing.Color.Transparent;
            this.chk_emailSenden.ForeColor = System.Drawing.Color.Black;
            this.chk_emailSenden.Name = "chk_emailSenden";
            this.chk_emailSenden.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.superTooltip1.SetSuperTooltip(this.chk_emailSenden, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chk_emailSenden.SuperTooltip"), resources.GetString("chk_emailSenden.SuperTooltip1"), resources.GetString("chk_emailSenden.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chk_emailSenden.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chk_emailSenden.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chk_emailSenden.SuperTooltip5")))));
            //
            // stiNeueAufgaben
            // 
            this.stiNeueAufgaben.AttachedControl = this.superTabControlPanel1;
            this.stiNeueAufgaben.GlobalItem = false;
            this.stiNeueAufgaben.Name = "stiNeueAufgaben";
            resources.ApplyResources(this.stiNeueAufgaben, "stiNeueAufgaben");
            // 
            // chkNotifyAufgabenEmail
            // 
            // 
            // 
            // 
            this.chkNotifyAufgabenEmail.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkNotifyAufgabenEmail.BackColor = System.Drawing.Color.Transparent;
            this.chkNotifyAufgabenEmail.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.chkNotifyAufgabenEmail, "chkNotifyAufgabenEmail");
            this.chkNotifyAufgabenEmail.Name = "chkNotifyAufgabenEmail";
            this.superTooltip1.SetSuperTooltip(this.chkNotifyAufgabenEmail, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chkNotifyAufgabenEmail.SuperTooltip"), resources.GetString("chkNotifyAufgabenEmail.SuperTooltip1"), resources.GetString("chkNotifyAufgabenEmail.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chkNotifyAufgabenEmail.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chkNotifyAufgabenEmail.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chkNotifyAufgabenEmail.SuperTooltip5")))));
            this.chkNotifyAufgabenEmail.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // chkNotifyGruppenEmail
            // 
            // 
            // 
            // 
            this.chkNotifyGruppenEmail.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkNotifyGruppenEmail.BackColor = System.Drawing.Color.Transparent;
            this.chkNotifyGruppenEmail.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.chkNotifyGruppenEmail, "chkNotifyGruppenEmail");
            this.chkNotifyGruppenEmail.Name = "chkNotifyGruppenEmail";
            this.superTooltip1.SetSuperTooltip(this.chkNotifyGruppenEmail, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chkNotifyGruppenEmail.SuperTooltip"), resources.GetString("chkNotifyGruppenEmail.SuperTooltip1"), resources.GetString("chkNotifyGruppenEmail.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chkNotifyGruppenEmail.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chkNotifyGruppenEmail.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chkNotifyGruppenEmail.SuperTooltip5")))));
            this.chkNotifyGruppenEmail.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // chk_tobit_sync_GRP
            // 
            this.chk_tobit_sync_GRP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.chk_tobit_sync_GRP.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.chk_tobit_sync_GRP.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chk_tobit_sync_GRP.DisabledBackColor = System.Drawing.Color.Empty;
            this.chk_tobit_sync_GRP.Controls.Add(this.chk_tobit_sync);
            this.chk_tobit_sync_GRP.Controls.Add(this.lblTobitSyncInfo);
            this.chk_tobit_sync_GRP.Controls.Add(this.lblTobitSync2);
            this.chk_tobit_sync_GRP.Controls.Add(this.lblTobitSync1);
            this.chk_tobit_sync_GRP.Controls.Add(this.btnSyncNow);
            this.chk_tobit_sync_GRP.Controls.Add(this.timerTime);
            resources.ApplyResources(this.chk_tobit_sync_GRP, "chk_tobit_sync_GRP");
            // 
            // 
            // 
            this.chk_tobit_sync_GRP.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.chk_tobit_sync_GRP.Style.BackColorGradientAngle = 90;
            this.chk_tobit_sync_GRP.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.chk_tobit_sync_GRP.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.chk_tobit_sync_GRP.Style.BorderBottomWidth = 1;
            this.chk_tobit_sync_GRP.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.chk_tobit_sync_GRP.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.chk_tobit_sync_GRP.Style.BorderLeftWidth = 1;
            this.chk_tobit_sync_GRP.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.chk_tobit_sync_GRP.Style.BorderRightWidth = 1;
            this.chk_tobit_sync_GRP.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.chk_tobit_sync_GRP.Style.BorderTopWidth = 1;
            this.chk_tobit_sync_GRP.Style.CornerDiameter = 4;
            this.chk_tobit_sync_GRP.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.chk_tobit_sync_GRP.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.chk_tobit_sync_GRP.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.chk_tobit_sync_GRP.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.chk_tobit_sync_GRP.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.chk_tobit_sync_GRP.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chk_tobit_sync_GRP.Name = "chk_tobit_sync_GRP";
            this.superTooltip1.SetSuperTooltip(this.chk_tobit_sync_GRP, new DevComponents.DotNetBar.SuperTooltipInfo(resources.GetString("chk_tobit_sync_GRP.SuperTooltip"), resources.GetString("chk_tobit_sync_GRP.SuperTooltip1"), resources.GetString("chk_tobit_sync_GRP.SuperTooltip2"), ((System.Drawing.Image)(resources.GetObject("chk_tobit_sync_GRP.SuperTooltip3"))), ((System.Drawing.Image)(resources.GetObject("chk_tobit_sync_GRP.SuperTooltip4"))), ((DevComponents.DotNetBar.eTooltipColor)(resources.GetObject("chk_tobit_sync_GRP.SuperTooltip5")))));
            // 
            // chk_tobit_sync
            // 
            resources.ApplyResources(this.chk_tobit_sync, "chk_tobit_sync");
            this.chk_tobit_sync.BackColor = System.Drawing.Color.Transparent;
            this.chk_tobit_sync.ForeColor = System.Drawing.Color.Black;
            this.chk_tobit_sync.Name = "chk_tobit_sync";
            this.chk_tobit_sync.UseVisualStyleBackColor = false;
            this.chk_tobit_sync.CheckedChanged += new System.EventHandler(this.Chk_tobit_sync_CheckedChanged);
            // 
            // lblTobitSyncInfo
            // 
            // 
            // 
            // 
            this.lblTobitSyncInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTobitSyncInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblTobitSyncInfo, "lblTobitSyncInfo");
            this.lblTobitSyncInfo.ForeColor = System.Drawing.Color.Black;
            this.lblTobitSyncInfo.Name = "lblTobitSyncInfo";
            this.lblTobitSyncInfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // lblTobitSync2
            // 
            // 
            // 
            // 
            this.lblTobitSync2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTobitSync2.BackColor = System.Drawing.Color.Transparent;
            this.lblTobitSync2.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblTobitSync2, "lblTobitSync2");
            this.lblTobitSync2.Name = "lblTobitSync2";
            this.lblTobitSync2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // lblTobitSync1
            // 
            // 
            // 
            // 
            this.lblTobitSync1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTobitSync1.BackColor = System.Drawing.Color.Transparent;
            this.lblTobitSync1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblTobitSync1, "lblTobitSync1");
            this.lblTobitSync1.Name = "lblTobitSync1";
            this.lblTobitSync1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // btnSyncNow
            // 
            this.btnSyncNow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSyncNow.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btnSyncNow, "btnSyncNow");
            this.btnSyncNow.Name = "btnSyncNow";
            this.btnSyncNow.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSyncNow.Click += new System.EventHandler(this.Button1_Click);
            // 
            // timerTime
            // 
            this.timerTime.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.timerTime, "timerTime");
            this.timerTime.ForeColor = System.Drawing.Color.Black;
            this.timerTime.Name = "timerTime";
            // 
            // superTabControl1
            // 
            // 
            // 
            // 
            this.superTabControl1.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.superTabControl1.ControlBox.MenuBox.Name = "";
            this.superTabControl1.ControlBox.Name = "";
            this.superTabControl1.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabControl1.ControlBox.MenuBox,
            this.superTabControl1.ControlBox.CloseBox});
            this.superTabControl1.BackColor = System.Drawing.Color.Transparent;
            this.superTabControl1.Controls.Add(this.superTabControlPanel1);
            this.superTabControl1.Controls.Add(this.superTabControlPanel4);
            this.superTabControl1.Controls.Add(this.superTabControlPanel5);
            this.superTabControl1.Controls.Add(this.superTabControlPanel3);
            this.superTabControl1.Controls.Add(this.superTabControlPanel2);
            resources.ApplyResources(this.superTabControl1, "superTabControl1");
            this.superTabControl1.ForeColor = System.Drawing.Color.Black;
            this.superTabControl1.Name = "superTabControl1";
            this.superTabControl1.ReorderTabsEnabled = true;
            this.superTabControl1.SelectedTabIndex = 0;
            this.superTabControl1.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Left;
            this.superTabControl1.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.stiNeueAufgaben,
            this.stiBenachrichtigungen,
            this.stiTobitSync,
            this.stiAnsicht,
            this.stiDrucken});
            this.superTabControl1.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.Office2010BackstageBlue;
            // 
            // superTabControlPanel4
            // 
            this.superTabControlPanel4.CanvasColor = System.Drawing.Color.Transparent;
            this.superTabControlPanel4.Controls.Add(this.comboBoxEx1);
            this.superTabControlPanel4.Controls.Add(this.labelX2);
            this.superTabControlPanel4.Controls.Add(this.cpbFarben);
            this.superTabControlPanel4.Controls.Add(this.lblTheme);
            this.superTabControlPanel4.Controls.Add(this.cbTheme);
            this.superTabControlPanel4.Controls.Add(this.lblSprache);
            this.superTabControlPanel4.Controls.Add(this.cbSprache);
            this.superTabControlPanel4.Controls.Add(this.lblZeichenGruppenchef);
            this.superTabControlPanel4.Controls.Add(this.chk_daueranzeigen);
            this.superTabControlPanel4.Controls.Add(this.btn_LayoutReset);
            this.superTabControlPanel4.Controls.Add(this.chk_ToolTipsAnzeigen);
            this.superTabControlPanel4.Controls.Add(this.numericUpDown2);
            resources.ApplyResources(this.superTabControlPanel4, "superTabControlPanel4");
            this.superTabControlPanel4.Name = "superTabControlPanel4";
            this.superTabControlPanel4.TabItem = this.stiAnsicht;
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DisplayMember = "Text";
            this.comboBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxEx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx1.ForeColor = System.Drawing.Color.Black;
            this.comboBoxEx1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxEx1, "comboBoxEx1");
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // labelX2
            // 
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.BackColor = System.Drawing.Color.Transparent;
            this.labelX2.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            // 
            // cpbFarben
            // 
            this.cpbFarben.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cpbFarben.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.cpbFarben.Image = ((System.Drawing.Image)(resources.GetObject("cpbFarben.Image")));
            resources.ApplyResources(this.cpbFarben, "cpbFarben");
            this.cpbFarben.Name = "cpbFarben";
            this.cpbFarben.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.cpbFarben.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // lblTheme
            // 
            // 
            // 
            // 
            this.lblTheme.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTheme.BackColor = System.Drawing.Color.Transparent;
            this.lblTheme.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblTheme, "lblTheme");
            this.lblTheme.Name = "lblTheme";
            // 
            // cbTheme
            // 
            this.cbTheme.DisplayMember = "Text";
            this.cbTheme.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTheme.ForeColor = System.Drawing.Color.Black;
            this.cbTheme.FormattingEnabled = true;
            resources.ApplyResources(this.cbTheme, "cbTheme");
            this.cbTheme.Name = "cbTheme";
            this.cbTheme.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // lblSprache
            // 
            // 
            // 
            // 
            this.lblSprache.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSprache.BackColor = System.Drawing.Color.Transparent;
            this.lblSprache.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblSprache, "lblSprache");
            this.lblSprache.Name = "lblSprache";
            // 
            // cbSprache
            // 
            this.cbSprache.DisplayMember = "Text";
            this.cbSprache.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbSprache.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSprache.ForeColor = System.Drawing.Color.Black;
            this.cbSprache.FormattingEnabled = true;
            resources.ApplyResources(this.cbSprache, "cbSprache");
            this.cbSprache.Items.AddRange(new object[] {
            this.cbItemDeutsch,
            this.cbItemEnglisch});
            this.cbSprache.Name = "cbSprache";
            this.cbSprache.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // cbItemDeutsch
            // 
            resources.ApplyResources(this.cbItemDeutsch, "cbItemDeutsch");
            // 
            // cbItemEnglisch
            // 
            resources.ApplyResources(this.cbItemEnglisch, "cbItemEnglisch");
            // 
            // lblZeichenGruppenchef
            // 
            // 
            // 
            // 
            this.lblZeichenGruppenchef.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblZeichenGruppenchef.BackColor = System.Drawing.Color.Transparent;
            this.lblZeichenGruppenchef.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblZeichenGruppenchef, "lblZeichenGruppenchef");
            this.lblZeichenGruppenchef.Name = "lblZeichenGruppenchef";
            this.lblZeichenGruppenchef.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // chk_daueranzeigen
            // 
            resources.ApplyResources(this.chk_daueranzeigen, "chk_daueranzeigen");
            // 
            // 
            // 
            this.chk_daueranzeigen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chk_daueranzeigen.BackColor = System.Drawing.Color.Transparent;
            this.chk_daueranzeigen.ForeColor = System.Drawing.Color.Black;
            this.chk_daueranzeigen.Name = "chk_daueranzeigen";
            this.chk_daueranzeigen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.BackColor = System.Drawing.Color.White;
            this.numericUpDown2.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
            this.numericUpDown2.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // stiAnsicht
            // 
            this.stiAnsicht.AttachedControl = this.superTabControlPanel4;
            this.stiAnsicht.GlobalItem = false;
            this.stiAnsicht.Name = "stiAnsicht";
            resources.ApplyResources(this.stiAnsicht, "stiAnsicht");
            // 
            // superTabControlPanel5
            // 
            this.superTabControlPanel5.CanvasColor = System.Drawing.Color.Transparent;
            this.superTabControlPanel5.Controls.Add(this.gpNotifyGruppen);
            this.superTabControlPanel5.Controls.Add(this.gpNotifyAufgaben);
            this.superTabControlPanel5.Controls.Add(this.chkNotifyChat);
            this.superTabControlPanel5.Controls.Add(this.lblNotifyInfo);
            resources.ApplyResources(this.superTabControlPanel5, "superTabControlPanel5");
            this.superTabControlPanel5.Name = "superTabControlPanel5";
            this.superTabControlPanel5.TabItem = this.stiBenachrichtigungen;
            // 
            // gpNotifyGruppen
            // 
            this.gpNotifyGruppen.BackColor = System.Drawing.Color.Transparent;
            this.gpNotifyGruppen.Controls.Add(this.chkNotifyGruppen);
            this.gpNotifyGruppen.Controls.Add(this.chkNotifyGruppenEmail);
            this.gpNotifyGruppen.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.gpNotifyGruppen, "gpNotifyGruppen");
            this.gpNotifyGruppen.Name = "gpNotifyGruppen";
            this.gpNotifyGruppen.TabStop = false;
            // 
            // chkNotifyGruppen
            // 
            // 
            // 
            // 
            this.chkNotifyGruppen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkNotifyGruppen.BackColor = System.Drawing.Color.Transparent;
            this.chkNotifyGruppen.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.chkNotifyGruppen, "chkNotifyGruppen");
            this.chkNotifyGruppen.Name = "chkNotifyGruppen";
            this.chkNotifyGruppen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // gpNotifyAufgaben
            // 
            this.gpNotifyAufgaben.BackColor = System.Drawing.Color.Transparent;
            this.gpNotifyAufgaben.Controls.Add(this.chkNotifyAufgaben);
            this.gpNotifyAufgaben.Controls.Add(this.chkNotifyAufgabenEmail);
            this.gpNotifyAufgaben.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.gpNotifyAufgaben, "gpNotifyAufgaben");
            this.gpNotifyAufgaben.Name = "gpNotifyAufgaben";
            this.gpNotifyAufgaben.TabStop = false;
            // 
            // chkNotifyAufgaben
            // 
            // 
            // 
            // 
            this.chkNotifyAufgaben.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkNotifyAufgaben.BackColor = System.Drawing.Color.Transparent;
            this.chkNotifyAufgaben.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.chkNotifyAufgaben, "chkNotifyAufgaben");
            this.chkNotifyAufgaben.Name = "chkNotifyAufgaben";
            this.chkNotifyAufgaben.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // chkNotifyChat
            // 
            // 
            // 
            // 
            this.chkNotifyChat.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkNotifyChat.BackColor = System.Drawing.Color.Transparent;
            this.chkNotifyChat.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.chkNotifyChat, "chkNotifyChat");
            this.chkNotifyChat.Name = "chkNotifyChat";
            this.chkNotifyChat.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // lblNotifyInfo
            // 
            // 
            // 
            // 
            this.lblNotifyInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblNotifyInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblNotifyInfo.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblNotifyInfo, "lblNotifyInfo");
            this.lblNotifyInfo.Name = "lblNotifyInfo";
            this.lblNotifyInfo.WordWrap = true;
            // 
            // stiBenachrichtigungen
            // 
            this.stiBenachrichtigungen.AttachedControl = this.superTabControlPanel5;
            this.stiBenachrichtigungen.GlobalItem = false;
            this.stiBenachrichtigungen.Name = "stiBenachrichtigungen";
            resources.ApplyResources(this.stiBenachrichtigungen, "stiBenachrichtigungen");
            // 
            // superTabControlPanel3
            // 
            this.superTabControlPanel3.CanvasColor = System.Drawing.Color.Transparent;
            this.superTabControlPanel3.Controls.Add(this.labelX1);
            this.superTabControlPanel3.Controls.Add(this.chk_tobit_sync_GRP);
            resources.ApplyResources(this.superTabControlPanel3, "superTabControlPanel3");
            this.superTabControlPanel3.Name = "superTabControlPanel3";
            this.superTabControlPanel3.TabItem = this.stiTobitSync;
            // 
            // labelX1
            // 
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.BackColor = System.Drawing.Color.Transparent;
            this.labelX1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // stiTobitSync
            // 
            this.stiTobitSync.AttachedControl = this.superTabControlPanel3;
            this.stiTobitSync.GlobalItem = false;
            this.stiTobitSync.Name = "stiTobitSync";
            resources.ApplyResources(this.stiTobitSync, "stiTobitSync");
            this.stiTobitSync.Visible = false;
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.CanvasColor = System.Drawing.Color.Transparent;
            this.superTabControlPanel2.Controls.Add(this.btnDruckAufgabeVorlageÄndern);
            this.superTabControlPanel2.Controls.Add(this.btnDruckAufgabeVorlageReset);
            this.superTabControlPanel2.Controls.Add(this.btnDruckAufgabenListeVorlageReset);
            this.superTabControlPanel2.Controls.Add(this.btnDruckAufgabenListeVorlageÄndern);
            this.superTabControlPanel2.Controls.Add(this.lblDruckAufgabenliste);
            this.superTabControlPanel2.Controls.Add(this.lblDruckAufgabe);
            resources.ApplyResources(this.superTabControlPanel2, "superTabControlPanel2");
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.TabItem = this.stiDrucken;
            // 
            // btnDruckAufgabeVorlageÄndern
            // 
            this.btnDruckAufgabeVorlageÄndern.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDruckAufgabeVorlageÄndern.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btnDruckAufgabeVorlageÄndern, "btnDruckAufgabeVorlageÄndern");
            this.btnDruckAufgabeVorlageÄndern.Name = "btnDruckAufgabeVorlageÄndern";
            this.btnDruckAufgabeVorlageÄndern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDruckAufgabeVorlageÄndern.Click += new System.EventHandler(this.BtnDruckAufgabeVorlageÄndern_Click);
            // 
            // btnDruckAufgabeVorlageReset
            // 
            this.btnDruckAufgabeVorlageReset.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDruckAufgabeVorlageReset.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btnDruckAufgabeVorlageReset, "btnDruckAufgabeVorlageReset");
            this.btnDruckAufgabeVorlageReset.Name = "btnDruckAufgabeVorlageReset";
            this.btnDruckAufgabeVorlageReset.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDruckAufgabeVorlageReset.Click += new System.EventHandler(this.BtnDruckAufgabeVorlageReset_Click);
            // 
            // btnDruckAufgabenListeVorlageReset
            // 
            this.btnDruckAufgabenListeVorlageReset.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDruckAufgabenListeVorlageReset.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btnDruckAufgabenListeVorlageReset, "btnDruckAufgabenListeVorlageReset");
            this.btnDruckAufgabenListeVorlageReset.Name = "btnDruckAufgabenListeVorlageReset";
            this.btnDruckAufgabenListeVorlageReset.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDruckAufgabenListeVorlageReset.Click += new System.EventHandler(this.BtnDruckAufgabenListeVorlageReset_Click);
            // 
            // btnDruckAufgabenListeVorlageÄndern
            // 
            this.btnDruckAufgabenListeVorlageÄndern.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDruckAufgabenListeVorlageÄndern.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            resources.ApplyResources(this.btnDruckAufgabenListeVorlageÄndern, "btnDruckAufgabenListeVorlageÄndern");
            this.btnDruckAufgabenListeVorlageÄndern.Name = "btnDruckAufgabenListeVorlageÄndern";
            this.btnDruckAufgabenListeVorlageÄndern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDruckAufgabenListeVorlageÄndern.Click += new System.EventHandler(this.BtnDruckAufgabenListeVorlageÄndern_Click);
            // 
            // lblDruckAufgabenliste
            // 
            // 
            // 
            // 
            this.lblDruckAufgabenliste.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblDruckAufgabenliste.BackColor = System.Drawing.Color.Transparent;
            this.lblDruckAufgabenliste.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblDruckAufgabenliste, "lblDruckAufgabenliste");
            this.lblDruckAufgabenliste.Name = "lblDruckAufgabenliste";
            // 
            // lblDruckAufgabe
            // 
            // 
            // 
            // 
            this.lblDruckAufgabe.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblDruckAufgabe.BackColor = System.Drawing.Color.Transparent;
            this.lblDruckAufgabe.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblDruckAufgabe, "lblDruckAufgabe");
            this.lblDruckAufgabe.Name = "lblDruckAufgabe";
            // 
            // stiDrucken
            // 
            this.stiDrucken.AttachedControl = this.superTabControlPanel2;
            this.stiDrucken.GlobalItem = false;
            this.stiDrucken.Name = "stiDrucken";
            resources.ApplyResources(this.stiDrucken, "stiDrucken");
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnSpeichern, "btnSpeichern");
            this.btnSpeichern.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSpeichern.Click += new System.EventHandler(this.Btn_save_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.btnSpeichern);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.panelEx1, "panelEx1");
            // 
            // 
            // 
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.Name = "panelEx1";
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.superTabControl1);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Persoenliche_Einstellungen";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Persoenliche_Einstellungen_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PersönlicheEinstellungenForm_KeyDown);
            this.superTabControlPanel1.ResumeLayout(false);
            this.superTabControlPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.chk_tobit_sync_GRP.ResumeLayout(false);
            this.chk_tobit_sync_GRP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.superTabControl1)).EndInit();
            this.superTabControl1.ResumeLayout(false);
            this.superTabControlPanel4.ResumeLayout(false);
            this.superTabControlPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            this.superTabControlPanel5.ResumeLayout(false);
            this.gpNotifyGruppen.ResumeLayout(false);
            this.gpNotifyAufgaben.ResumeLayout(false);
            this.superTabControlPanel3.ResumeLayout(false);
            this.superTabControlPanel2.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.LabelX lblStandardwichtigkeit;
        private DevComponents.DotNetBar.LabelX lblAufgabendauer;
        private DevComponents.DotNetBar.Controls.TextBoxX tb_dauer;
        private DevComponents.DotNetBar.Controls.CheckBoxX chck_emailOnready;
        private DevComponents.DotNetBar.Controls.CheckBoxX chk_show_auslastung;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private DevComponents.DotNetBar.Controls.CheckBoxX chk_emailSenden;
        private DevComponents.DotNetBar.SuperTabItem stiNeueAufgaben;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.ButtonX btnDruckAufgabeVorlageÄndern;
        private DevComponents.DotNetBar.ButtonX btnDruckAufgabeVorlageReset;
        private DevComponents.DotNetBar.ButtonX btnDruckAufgabenListeVorlageReset;
        private DevComponents.DotNetBar.ButtonX btnDruckAufgabenListeVorlageÄndern;
        private DevComponents.DotNetBar.LabelX lblDruckAufgabenliste;
        private DevComponents.DotNetBar.LabelX lblDruckAufgabe;
        private DevComponents.DotNetBar.SuperTabItem stiDrucken;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel4;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.ColorPickerButton cpbFarben;
        private DevComponents.DotNetBar.LabelX lblTheme;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbTheme;
        private DevComponents.DotNetBar.LabelX lblSprache;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbSprache;
        private DevComponents.Editors.ComboItem cbItemDeutsch;
        private DevComponents.Editors.ComboItem cbItemEnglisch;
        private DevComponents.DotNetBar.LabelX lblZeichenGruppenchef;
        private DevComponents.DotNetBar.Controls.CheckBoxX chk_daueranzeigen;
        private DevComponents.DotNetBar.ButtonX btn_LayoutReset;
        private DevComponents.DotNetBar.Controls.CheckBoxX chk_ToolTipsAnzeigen;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private DevComponents.DotNetBar.SuperTabItem stiAnsicht;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel3;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.GroupPanel chk_tobit_sync_GRP;
        private System.Windows.Forms.CheckBox chk_tobit_sync;
        private DevComponents.DotNetBar.LabelX lblTobitSyncInfo;
        private DevComponents.DotNetBar.LabelX lblTobitSync2;
        private DevComponents.DotNetBar.LabelX lblTobitSync1;
        private DevComponents.DotNetBar.ButtonX btnSyncNow;
        private System.Windows.Forms.NumericUpDown timerTime;
        private DevComponents.DotNetBar.SuperTabItem stiTobitSync;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel5;
        private DevComponents.DotNetBar.LabelX lblNotifyInfo;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkNotifyChat;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkNotifyAufgaben;
        private DevComponents.DotNetBar.SuperTabItem stiBenachrichtigungen;
        private DevComponents.DotNetBar.ButtonX btnSpeichern;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkNotifyAufgabenEmail;
        private System.Windows.Forms.GroupBox gpNotifyGruppen;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkNotifyGruppen;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkNotifyGruppenEmail;
        private System.Windows.Forms.GroupBox gpNotifyAufgaben;
    }
}
