/*
 * Shows a tip-of-the-day dialog that steps through the lines of a per-language text file and
 * remembers, across runs, which tip was last shown and whether tips appear at startup. GetAppPath
 * prepares a per-user folder under the roaming application data folder, seeds it with the count
 * file and a current copy of the tips file, and sets the shared static tip file path as a side
 * effect. The constructor then reads the tips, loads and advances the stored index, and shows that
 * tip; the Next button advances it further with wrap-around. On closing, the index and the
 * checkbox state go back into a small binary file and the checkbox also into the application
 * settings. The static IsShowTipsOnStartUp reads the flag from that file without opening the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AufgabenPlanung.Properties;
using DevComponents.DotNetBar;
using AufgabenPlanung;

namespace AufgabenPlanung
{
    /// <summary>
    ///   A class for the Tip of the Day!
    /// </summary>
    public class Tip_Of_The_Day_Form: DevComponents.DotNetBar.Metro.MetroForm
    {
        #region Fields (7)

        // the main tip file name.
        private static string _tipFile = "";

        // keeping track of the tip count file
        private static string _tipCountFile = @"\tipcount.bin";

        private PictureBox   pictureBox1;
        private Label        label1;
        private Panel        panel1;

        private System.ComponentModel.Container components;
        // holds the tips from the text file.
        private string[] _tips;
        private Label    lblTip;
        /// <summary>
        /// Zero-based index into _tips of the tip on screen, kept in the range 0 to _tips.Length -
        /// 1 by IncrementTipCount and the constructor's modulo.
        /// </summary>
        private int      _tipCount;
        /// <summary>
        /// Per-user data folder returned by GetAppPath; static so IsShowTipsOnStartUp can use it
        /// without an instance.
        /// </summary>
        private static string   _appPath;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkShowTipsOnStartup;
        private DevComponents.DotNetBar.Controls.ReflectionLabel reflectionLabel1;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonX btnNextTip;

        #endregion Fields

        private string _currentTip = "";

        #region Constructors (1)

        /// <summary>
        ///   Create a new Tip_Of_The_Day_Dialog.
        /// </summary>
        public Tip_Of_The_Day_Form()
        {
            InitializeComponent();

            // Overrides the designer default of checked with the saved setting.
            chkShowTipsOnStartup.Checked = Settings.Default.ShowTipOfTheDay;

            try
            {
                // Must run first: besides returning the folder, it sets the static _tipFile that
                // ReadTipsFile opens.
                _appPath = GetAppPath();

                // Tips must be loaded before ReadTipIndex, because reading the stored index
                // advances it modulo _tips.Length. If no tips were read, the following lines throw
                // and the catch below reports it.
                ReadTipsFile();
                ReadTipIndex();
                // Keeps the index inside the array for GetTip. On a first run the index is 0 and
                // the first tip is shown.
                _tipCount = _tipCount % _tips.Length;

                UpdateTip();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Trouble Creating Tip Dialog {0}", ex.ToString()));
            }
        }



        private static string GetAppPath()
        {
            // The folder is built in two levels, each created only if missing, so later file
            // copies have a target.
            string userDataPath= Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH")))
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH"));
            }
            userDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH");
            if (!Directory.Exists(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH"), "AufgabenTool")))
            {
                Directory.CreateDirectory(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH"), "AufgabenTool"));

            }

            userDataPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH"), "AufgabenTool");
            if (!File.Exists(userDataPath + _tipCountFile))
            {
                // Seeds the per-user count file from the copy next to the executable; File.Copy
                // throws if that source is missing.
                File.Copy(Application.StartupPath + _tipCountFile, userDataPath + _tipCountFile);
            }
            // The tips file name follows the current culture's two-letter language code, e.g. "de"
            // gives tips-de.txt. The shipped file is copied when it exists and the user copy is
            // missing or older by last write time.
            if (File.Exists(Application.StartupPath + @"\Resources\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt") &&
                (!File.Exists(userDataPath + @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt") ||
                   (File.GetLastWriteTime(Application.StartupPath + @"\Resources\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt") > File.GetLastWriteTime(userDataPath + @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt"))))
            { 
                try
                {
                    // File.Copy below does not overwrite, so any old copy is removed first; a
                    // failed delete is ignored here and then surfaces as an exception from the
                    // copy.
                    File.Delete(userDataPath + @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt");
                }
                catch
                {}
                File.Copy(Application.StartupPath + @"\Resources\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt", userDataPath + @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt");
                _tipFile = userDataPath + @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt";
            }
            else if (File.Exists(userDataPath +  @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt"))
            {
                // No newer shipped file, so the existing user copy is used.
                _tipFile = userDataPath +  @"\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt";
            }
            else
            {
                // Neither copy was found; this path may not exist, in which case ReadTipsFile
                // reports the error.
                _tipFile = Application.StartupPath + @"\Resources\tips-" + Application.CurrentCulture.TwoLetterISOLanguageName + ".txt";

            }
            return userDataPath;
        }

        public static bool IsShowTipsOnStartUp() 
        {  
            // Recomputes the folder (and seeds files) because this static method can run before
            // any dialog exists.
            _appPath = GetAppPath();
                // The file exists. Read it to find out where we were. 
            if (File.Exists(_appPath + _tipCountFile))
            {
                bool bShowTipsOnStartup= false;
                // The count file layout is a 4-byte Int32 tip index followed by a 1-byte Boolean
                // show-on-startup flag, as BinaryWriter writes them.
                using (FileStream fileStream = new FileStream(_appPath + _tipCountFile, FileMode.Open, FileAccess.Read))
                {
                    BinaryReader br = new BinaryReader(fileStream);
                    // Skips the index; only the flag is needed here.
                    br.ReadInt32();
                    bShowTipsOnStartup = br.ReadBoolean();
                    br.Close();
                }
                return bShowTipsOnStartup;
            } 
            else
            // we were opening the file for the first time. start from the beginning.  
            {
                // With no count file yet, tips are shown by default.
                return true;
            }
        }

        #endregion Constructors
        #region Methods (10)

        // Public methods (1) 

        /// <summary>
        ///   Use if you want to know the current file index.
        /// </summary>
        /// <returns>The current file index.</returns>
        public int ReadTipIndex()
        {
            // The file exists. Read it to find out where we were. 
            if (File.Exists(_appPath + _tipCountFile))
            {
                // Loads the saved index and moves one past it, so each opening shows the tip after
                // the one last seen.
                ReadTipCountFile();
            } 
                // we were opening the file for the first time. start from the beginning.  
            else
            {
                CreateInitialTipCountFile();
            }
            // Returns the index already advanced and wrapped.
            return _tipCount;
        }


        // Private methods (9) 

        /// <summary>
        ///   Creates the initial tip count file.
        /// </summary>
        private void CreateInitialTipCountFile()
        {
            using (FileStream fileStream = new FileStream(_appPath + _tipCountFile, FileMode.Create, FileAccess.Write))
            {
                BinaryWriter w = new BinaryWriter(fileStream);
                // Same layout as WriteCurrentTipCount: index first, then the flag, here set to
                // show tips.
                w.Write(_tipCount);
                w.Write(true);
                w.Close();
            }
        }

        /// <summary>
        ///   Saves the current tip index and whether the tips are shown on startup.
        /// </summary>
        private void WriteCurrentTipCount()
        {
            Settings.Default.ShowTipOfTheDay = chkShowTipsOnStartup.Checked;
            Settings.Default.Save();
            // FileMode.Create truncates the file, so it holds just the index and flag. The index
            // saved is the tip on screen, so closing on tip 3 means the next opening shows tip 4.
            using (FileStream fileStream = new FileStream(_appPath + _tipCountFile, FileMode.Create, FileAccess.Write))
            {
                BinaryWriter w = new BinaryWriter(fileStream);
                w.Write(_tipCount);
                w.Write(chkShowTipsOnStartup.Checked);
                w.Close();
            }
        }

        /// <summary>
        ///   Reads the last tip index count from disk from a binary file.
        /// </summary>
        private void ReadTipCountFile()
        {
            using (FileStream fileStream = new FileStream(_appPath + _tipCountFile, FileMode.Open, FileAccess.Read))
            {
                var br = new BinaryReader(fileStream);
                // Must run after ReadTipsFile, since IncrementTipCount divides by _tips.Length.
                _tipCount = br.ReadInt32();
                IncrementTipCount();
                br.Close();
            }
        }

        /// <summary>
        ///   Reads all of the tips into an array.
        /// </summary>
        private void ReadTipsFile()
        {
            try
            {
                var sr = new StreamReader(_tipFile, Encoding.Default);
                string tips = sr.ReadToEnd();
                sr.Close();
                // Each line is one tip. For CRLF files each element keeps its trailing '\r'. Empty
                // elements, such as the one after a final newline, are dropped and count as no tip.
                _tips = tips.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Could not open tips file - {0}", ex.Message));
                // Disables stepping when the file cannot be read; _tips then stays unassigned.
                btnNextTip.Enabled = false;
            }
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only disposes the designer container on explicit disposal; the base class handles
            // the rest.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Initialize the Component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tip_Of_The_Day_Form));
            this.label1 = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkShowTipsOnStartup = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.reflectionLabel1 = new DevComponents.DotNetBar.Controls.ReflectionLabel();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.btnNextTip = new DevComponents.DotNetBar.ButtonX();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // label1
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // lblTip
            this.lblTip.BackColor = System.Drawing.Color.Transparent;
            this.lblTip.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblTip, "lblTip");
            this.lblTip.Name = "lblTip";
            // panel1
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblTip);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // pictureBox1
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // chkShowTipsOnStartup
            this.chkShowTipsOnStartup.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkShowTipsOnStartup.Checked = true;
            this.chkShowTipsOnStartup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowTipsOnStartup.CheckValue = "Y";
            this.chkShowTipsOnStartup.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.chkShowTipsOnStartup, "chkShowTipsOnStartup");
            this.chkShowTipsOnStartup.Name = "chkShowTipsOnStartup";
            this.chkShowTipsOnStartup.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.chkShowTipsOnStartup.CheckedChanged += new System.EventHandler(this.chkShowTipsOnStartup_CheckedChanged);
            // reflectionLabel1
            this.reflectionLabel1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.reflectionLabel1.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.reflectionLabel1, "reflectionLabel1");
            this.reflectionLabel1.Name = "reflectionLabel1";
            this.reflectionLabel1.Click += new System.EventHandler(this.LinkLabel1_LinkClicked);
            // btnClose
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // panelEx1
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.btnNextTip);
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Controls.Add(this.btnClose);
            this.panelEx1.Controls.Add(this.chkShowTipsOnStartup);
            this.panelEx1.Controls.Add(this.reflectionLabel1);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            // btnNextTip
            this.btnNextTip.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnNextTip.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.btnNextTip.Image = global::AufgabenPlanung.Properties.Resources.go_forward;
            this.btnNextTip.ImageFixedSize = new System.Drawing.Size(20, 20);
            this.btnNextTip.ImagePosition = DevComponents.DotNetBar.eImagePosition.Left;
            this.btnNextTip.ImageTextSpacing = 5;
            resources.ApplyResources(this.btnNextTip, "btnNextTip");
            this.btnNextTip.Name = "btnNextTip";
            this.btnNextTip.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btnNextTip.Click += new System.EventHandler(this.BtnNextTip_Click);
            // Tip_Of_The_Day_Form
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.BottomLeftCornerSize = 0;
            this.BottomRightCornerSize = 0;
            this.Controls.Add(this.panelEx1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tip_Of_The_Day_Form";
            this.TopLeftCornerSize = 0;
            this.TopMost = true;
            this.TopRightCornerSize = 0;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TipOfTheDayDialog_Closing);
            this.Load += new System.EventHandler(this.TipOfTheDayDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Tip_Of_The_Day_Form_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TipOfTheDayDialog_KeyPress);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        ///  gets the current tip.
        /// </summary>
        /// <returns></returns>
        private string GetTip()
        {
            // Relies on _tipCount already being wrapped into range.
            return _tips[_tipCount];
        }

        /// <summary>
        ///   Updates the tip.
        /// </summary>
        private void UpdateTip()
        {
            _currentTip = GetTip();
            // Tip files hold one tip per line, so a line break inside a tip is written as the four
            // literal characters backslash r backslash n and turned into a real line break here.
            lblTip.Text = _currentTip.Replace(@"\r\n", "\r\n"); // Carriage return issue
            
        }

        /// <summary>
        ///   Increments the tip count. This is cyclical.
        /// </summary>
        private void IncrementTipCount()
        {
            // Wraps to the start: with 5 tips, index 4 becomes 5 and then 5 % 5 = 0.
            _tipCount++;
            _tipCount = _tipCount % _tips.Length;
        }

        /// <summary>
        ///   Call back for Next Tip button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNextTip_Click(object sender, EventArgs e)
        {
            IncrementTipCount();
            // Shows the advanced tip; the new index is only persisted when the dialog closes.
            UpdateTip();
        }

        #endregion Methods
        #region EventHandlers (6)

        /// <summary>
        ///   On Closing we save whether the tips are shown on startup.
        /// </summary>
        /// <param name = "sender"></param>
        /// <param name ="e"></param>
        private void TipOfTheDayDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path (button, Escape or window close), so the index and flag are
            // written each time the dialog closes.
            WriteCurrentTipCount();
        }

        /// <summary>
        ///   On Load nothing special to do.
        /// </summary>
        /// <param name = "sender"></param>
        /// <param name ="e"></param>
        private void TipOfTheDayDialog_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        ///   Close the dialog on escape.
        /// </summary>
        /// <param name = "sender"></param>
        /// <param name ="e"></param>
        private void TipOfTheDayDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is set, so the form sees Escape before any focused control.
            if (e.KeyChar == (char) Keys.Escape)
                Close();
        }

        private void LinkLabel1_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                // Opens a fixed web address with the shell's default handler; any failure is
                // swallowed so the dialog stays open.
                Process.Start(new ProcessStartInfo("http://www.ixnotor.de"));
            }
            catch (Exception)
            { }
        }

        private void chkShowTipsOnStartup_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Stores the checkbox in the application settings; the Closing handler then also
            // writes it to the count file.
            Settings.Default.ShowTipOfTheDay = chkShowTipsOnStartup.Checked;
            Settings.Default.Save();
        }

        private void Tip_Of_The_Day_Form_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles Escape at the key-code level alongside the KeyPress handler above.
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        #endregion EventHandlers
    }
}
