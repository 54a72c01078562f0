/*
 * Lets the user pick an employee and move work groups between an active list (the employee's
 * memberships) and an inactive list, then writes the active list back through Program.AufgabenApi.
 * Committing a combo selection sets EditMitarbeiter and ausgewählterMitarbeiter, which LadeGruppen
 * uses to sort every group in Arbeitsgruppen into the two lists. Moves happen by the arrow buttons
 * or by drag and drop. Each move builds a fresh item for the target list, sets UserWurdeVerändert,
 * enables saving and locks the combo box. The VerwaltungUpdated subscription made in the
 * constructor is released in FormClosing; its handler reloads the form and clears the
 * pending-change state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using AufgabenLibrary;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Globalization;
using AufgabenPlanung.Sprachen;

namespace AufgabenPlanung.Verwaltung
{
    public partial class MitarbeiterZuGruppe_Form : MetroForm
    {

        /// <summary>
        /// Sets both thread cultures from the LANG_CODE setting before any text is read, so
        /// resource lookups that follow the current UI culture return texts in that language; these
        /// overwrite the texts the designer applied.
        /// </summary>
        private void InitializeLanguage()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);

            gpGruppenZuordnen.Text = MitarbeiterZuGruppe_Form_lang.gpGruppenZuordnen;
            lblMitarbeiterAuswählen.Text = MitarbeiterZuGruppe_Form_lang.lblMitarbeiterAuswählen;
            lblAktiveGruppen.Text = MitarbeiterZuGruppe_Form_lang.lblAktiveGruppen;
            lblInaktiveGruppen.Text = MitarbeiterZuGruppe_Form_lang.lblInaktiveGruppen;
            btnSpeichern.Text = MitarbeiterZuGruppe_Form_lang.btnSpeichern;
            btnSchliessen.Text = MitarbeiterZuGruppe_Form_lang.btnSchliessen;

            this.Text = MitarbeiterZuGruppe_Form_lang.formTitel;
        }

        /// <summary>
        /// True once a group has been moved; btnSchliessen uses it to offer saving. In this form
        /// only the VerwaltungUpdated handler sets it back to false.
        /// </summary>
        private bool UserWurdeVerändert;
        /// <summary>
        /// The employee object taken from the selected combo item; SpeicherZuweisung overwrites its
        /// GruppenMitgliedschaften in place, so it must be set by a selection before saving.
        /// </summary>
        private AufgabenLibrary.Library.Mitarbeiter EditMitarbeiter;
        /// <summary>
        /// Holds the Text of the selected combo item and is matched against USERNAME in
        /// LadeGruppen; it stays an empty string until a selection is committed.
        /// </summary>
        private string ausgewählterMitarbeiter = "";

        public MitarbeiterZuGruppe_Form()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes to controls that
            // InitializeComponent creates.
            InitializeLanguage();

            //Event-Handler übernehmen
            Program.AufgabenApi.VerwaltungUpdated += AufgabenApi_VerwaltungUpdated;

            

            // Under the Metro style the arrow images are colour-inverted by Transform, and both
            // buttons are switched to the Office2010 style.
            if (Properties.Settings.Default.StyleManagerStyle == eStyle.Metro)
            {
                btnAktiv.Image = Transform(btnAktiv.Image);
                btnAktiv.Style = eDotNetBarStyle.Office2010;
                btnInaktiv.Image = Transform(btnInaktiv.Image);
                btnInaktiv.Style = eDotNetBarStyle.Office2010;
            }

        }

        //EventHandler der auf das Event in ClassLibary reagiert
        private void AufgabenApi_VerwaltungUpdated(object sender, EventArgs e)
        {
            // Invoke runs the block on the thread that owns the form's handle, so the controls are
            // only touched from that thread whichever thread raises the event.
            this.Invoke(new MethodInvoker(delegate
            {
                //Aktualisiere den Mitarbeiter-Liste
                LadeUserDaten();
                // LadeUserDaten has cleared the combo items, so the selection is gone. The lists
                // are cleared again just below, so after a refresh both lists are empty and the
                // user must pick an employee again.
                LadeGruppen();

                btnSpeichern.Enabled = false;
                cbMitarbeiter.Enabled = true;
                UserWurdeVerändert = false;
                lbAktiveGruppen.Items.Clear();
                lbInaktiveGruppen.Items.Clear();
            }));
        }

        private void MitarbeiterZuGruppeForm_Load(object sender, EventArgs e)
        {
            LadeUserDaten();
        }

        /// <summary>
        /// SetzteEigenschaften already calls LadeGruppen. Each call clears both lists first, so the
        /// second call yields the same content.
        /// </summary>
        private void cbMitarbeiter_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetzteEigenschaften();
            LadeGruppen();
        }

        private void lbAktiveGruppen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // btnInaktiv moves an item out of the active list, so it is enabled only while
            // something there is selected.
            if (lbAktiveGruppen.SelectedItems.Count > 0)
                btnInaktiv.Enabled = true;
            else
                btnInaktiv.Enabled = false;
        }

        /// <summary>
        /// Mirror of the rule above: btnAktiv pulls from the inactive list.
        /// </summary>
        private void lbInaktiveGruppen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbInaktiveGruppen.SelectedItems.Count > 0)
                btnAktiv.Enabled = true;
            else
                btnAktiv.Enabled = false;
        }

        private void lbInaktiveGruppen_ItemClick(object sender, EventArgs e)
        {
            lbInaktiveGruppen.Select();
        }

        private void btnAktiv_Click(object sender, EventArgs e)
        {
            // The button is enabled only with a selection, so SelectedItem is expected to be a
            // MitArbeiterListBoxItem. A copy is added rather than the same item, and its
            // controlName is set to the target list, which the DragOver handlers compare against.
            MitArbeiterListBoxItem item = (MitArbeiterListBoxItem)lbInaktiveGruppen.SelectedItem;
            MitArbeiterListBoxItem ListBoxItem = new MitArbeiterListBoxItem(this);
            ListBoxItem.gruppenID = item.gruppenID;
            ListBoxItem.gruppenName = item.gruppenName;
            ListBoxItem.Text = item.gruppenName;
            ListBoxItem.controlName = lbAktiveGruppen.Name;

            lbAktiveGruppen.Items.Add(ListBoxItem);
            lbInaktiveGruppen.Items.Remove(item);

            // Marks unsaved changes and locks the combo box, so the edited lists cannot be swapped
            // for another employee's until a refresh.
            UserWurdeVerändert = true;
            btnSpeichern.Enabled = true;
            cbMitarbeiter.Enabled = false;
        }

        private void btnInaktiv_Click(object sender, EventArgs e)
        {
            MitArbeiterListBoxItem item = (MitArbeiterListBoxItem)lbAktiveGruppen.SelectedItem;

            MitArbeiterListBoxItem ListBoxItem = new MitArbeiterListBoxItem(this);
            ListBoxItem.gruppenID = item.gruppenID;
            ListBoxItem.gruppenName = item.gruppenName;
            ListBoxItem.Text = item.gruppenName;
            ListBoxItem.controlName = lbInaktiveGruppen.Name;

            lbInaktiveGruppen.Items.Add(ListBoxItem);
            lbAktiveGruppen.Items.Remove(item);

            UserWurdeVerändert = true;
            btnSpeichern.Enabled = true;
            cbMitarbeiter.Enabled = false;
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            SpeicherZuweisung();
        }
        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            if (UserWurdeVerändert)
            {
                // The prompt names the employee through EditMitarbeiter.USERNAME, which is set
                // whenever a move was possible.
                String msg = string.Format(MitarbeiterZuGruppe_Form_lang.MsgBoxÄnderungErkannt, EditMitarbeiter.USERNAME);
                if (MessageBox.Show(msg, MitarbeiterZuGruppe_Form_lang.MsgBoxÄnderungErkannt_title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SpeicherZuweisung();
                }
            }
            // The form closes whatever the answer, so answering No discards the moves.
            this.Close();
        }

        /// <summary>
        /// Returns a new bitmap the size of source, drawn through a colour matrix that maps each of
        /// R, G and B to 1 − value and keeps alpha. For example a channel at 0.2 becomes −0.2 + 1 =
        /// 0.8, so a black arrow turns white.
        /// </summary>
        public Bitmap Transform(Image source)
        {
            Bitmap bmp = new Bitmap(source.Width, source.Height);
            Graphics g = Graphics.FromImage(bmp);

            System.Drawing.Imaging.ColorMatrix m = new System.Drawing.Imaging.ColorMatrix(new float[][]{
            new float[] { -1, 0, 0, 0, 0 },
            new float[] { 0, -1, 0, 0, 0 },
            new float[] { 0, 0, -1, 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new float[] { 1, 1, 1, 0, 1 }});
            System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
            ia.SetColorMatrix(m);
            g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, ia);

            g.Dispose();
            ia.Dispose();

            return bmp;
        }
        #region Metodos

        /// <summary>
        /// Rebuilds the combo box from Mitarbeiterliste and skips the user whose name equals ADMIN
        /// in any letter case, since ToUpper is compared (for example "admin" or "Admin").
        /// </summary>
        private void LadeUserDaten()
        {
            cbMitarbeiter.Items.Clear();

            //Lade Mitarbeiterliste in die Box
            foreach (AufgabenLibrary.Library.Mitarbeiter item in Program.AufgabenApi.Mitarbeiterliste)
            {
                if (item.USERNAME.ToUpper() != "ADMIN")
                {
                    CustomControls.MitarbeiterComboBoxItem cb = new CustomControls.MitarbeiterComboBoxItem(item);
                    cbMitarbeiter.Items.Add(cb);
                }
            }

        }

        /// <summary>
        /// Both lists are cleared first, so repeated calls never duplicate entries.
        /// </summary>
        private void LadeGruppen()
        {
            lbAktiveGruppen.Items.Clear();
            lbInaktiveGruppen.Items.Clear();

            // Den ausgewählten Mitarbeiter ermitteln
            IEnumerable<AufgabenLibrary.Library.Mitarbeiter> mit = Program.AufgabenApi.Mitarbeiterliste.Where(m => m.USERNAME == ausgewählterMitarbeiter);
            // Before an employee is chosen, or once the chosen one is gone, both lists stay empty.
            if (!mit.Any())
                return;
            
            //Gruppen aktiv oder Inaktiv in die Listbox laden
            foreach (AufgabenLibrary.Library.Arbeitsgruppe item in Program.AufgabenApi.Arbeitsgruppen)
            {
                // mit is a deferred query, so First() re-runs the search for each group. If
                // several employees share the name, the first match decides membership.
                if (mit.First().GruppenMitgliedschaften.Contains(item.GRUPPEN_ID))
                {
                    MitArbeiterListBoxItem ListBoxItem = new MitArbeiterListBoxItem(this);
                    ListBoxItem.gruppenID = item.GRUPPEN_ID;
                    ListBoxItem.gruppenName = item.GRUPPEN_NAME;
                    ListBoxItem.Text = item.GRUPPEN_NAME;
                    ListBoxItem.controlName = lbAktiveGruppen.Name;

                    lbAktiveGruppen.Items.Add(ListBoxItem);
                }
                else
                {
                    MitArbeiterListBoxItem ListBoxItem = new MitArbeiterListBoxItem(this);
                    ListBoxItem.gruppenID = item.GRUPPEN_ID;
                    ListBoxItem.gruppenName = item.GRUPPEN_NAME;
                    ListBoxItem.Text = item.GRUPPEN_NAME;
                    ListBoxItem.controlName = lbInaktiveGruppen.Name;

                    lbInaktiveGruppen.Items.Add(ListBoxItem);
                }
            }

        }

        /// <summary>
        /// Replaces the memberships with the group IDs of the active list in list order, then hands
        /// the employee to MitarbeiterGruppenZuweisen. Nothing here resets UserWurdeVerändert or
        /// btnSpeichern.
        /// </summary>
        private void SpeicherZuweisung()
        {
            EditMitarbeiter.GruppenMitgliedschaften.Clear();

            //Befülle die Mitarbeiter Gruppen Mitgliedschaften
            foreach (MitArbeiterListBoxItem item in lbAktiveGruppen.Items)
            {
                EditMitarbeiter.GruppenMitgliedschaften.Add(item.gruppenID);
            }

            Program.AufgabenApi.MitarbeiterGruppenZuweisen(EditMitarbeiter);
        }

        private void SetzteEigenschaften()
        {
            // SelectedItem is cast without a check; the handler runs after a committed selection,
            // which supplies an item.
            CustomControls.MitarbeiterComboBoxItem item = (CustomControls.MitarbeiterComboBoxItem)cbMitarbeiter.SelectedItem;
            EditMitarbeiter = item.dieserMitarbeiter;

            //Liste leeren
            lbAktiveGruppen.Items.Clear();
            lbInaktiveGruppen.Items.Clear();

            //Lade Namen des ausgewählten Mitarbeiters
            ausgewählterMitarbeiter = item.Text;

            //Lade die Gruppen des Users
            LadeGruppen();

        }

        /// <summary>
        /// Sets only the controlName, the list name that the DragOver handlers compare against.
        /// </summary>
        private void UpdateListBoxItem(MitArbeiterListBoxItem item, string newName)
        {
            item.controlName = newName;
        }



        #endregion

        #region Paint Schrein...

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Paints a group box by hand: it clears the area to the form colour, draws the title at
        /// Padding.Left and draws a border whose top edge leaves a gap the width of the title.
        /// </summary>
        private void DrawGroupBox(GroupBox box, Graphics g, Color textColor,
       Color borderColor)
        {
            if (box != null)
            {
                Brush textBrush = new SolidBrush(textColor);
                Brush borderBrush = new SolidBrush(borderColor);
                Pen borderPen = new Pen(borderBrush);
                SizeF strSize = g.MeasureString(box.Text, box.Font);
                // The border rectangle starts half a text height down, so the top line runs
                // through the title's middle. For example, a title 14 px high gives rect.Y =
                // ClientRectangle.Y + 7 and a height reduced by 7 + 1.
                Rectangle rect = new Rectangle(box.ClientRectangle.X,
                         box.ClientRectangle.Y + (int)(strSize.Height / 2),
                         box.ClientRectangle.Width - 1,
                         box.ClientRectangle.Height - (int)(strSize.Height / 2) - 1);

                // Clear text and border
                g.Clear(this.BackColor);

                // Draw text
                g.DrawString(box.Text, box.Font, textBrush, box.Padding.Left, 0);

                // Drawing Border
                //Left
                g.DrawLine(borderPen, rect.Location, new Point(rect.X, rect.Y + rect.Height));
                //Right
                g.DrawLine(borderPen, new Point(rect.X + rect.Width, rect.Y), new Point(rect.X + rect.Width, rect.Y + rect.Height));
                //Bottom
                g.DrawLine(borderPen, new Point(rect.X, rect.Y + rect.Height), new Point(rect.X + rect.Width, rect.Y + rect.Height));
                //Top1
                g.DrawLine(borderPen, new Point(rect.X, rect.Y), new Point(rect.X + box.Padding.Left, rect.Y));
                //Top2
                g.DrawLine(borderPen, new Point(rect.X + box.Padding.Left + (int)(strSize.Width), rect.Y), new Point(rect.X + rect.Width, rect.Y));
            }

        }

        #endregion

        private void lbInaktiveGruppen_MouseDown(object sender, MouseEventArgs e)
        {
            // Only when the sender is a ListBoxItem is it selected and a drag started with the
            // item itself as data; the DragOver and DragDrop handlers read it back as
            // MitArbeiterListBoxItem.
            DevComponents.DotNetBar.ListBoxItem lbi = sender as DevComponents.DotNetBar.ListBoxItem;
            if (lbi != null)
            {
                lbi.SetIsSelected(true, eEventSource.Mouse);
                this.DoDragDrop(lbi, DragDropEffects.All);
            }
        }

        private void lbAktiveGruppen_MouseDown(object sender, MouseEventArgs e)
        {
            DevComponents.DotNetBar.ListBoxItem lbi = sender as DevComponents.DotNetBar.ListBoxItem;
            if (lbi != null)
            {
                lbi.SetIsSelected(true, eEventSource.Mouse);
                this.DoDragDrop(lbi, DragDropEffects.All);
            }
        }
        #region Drag n Drop
        private void lbInaktiveGruppen_DragDrop(object sender, DragEventArgs e)
        {
            // The dragged item came from the active list, because DragOver refuses items whose
            // controlName is this list. A copy tagged with this list's name is added and the
            // original is removed from the active list.
            MitArbeiterListBoxItem item = (MitArbeiterListBoxItem)e.Data.GetData(typeof(MitArbeiterListBoxItem));

            MitArbeiterListBoxItem ListBoxItem = new MitArbeiterListBoxItem(this);
            ListBoxItem.gruppenID = item.gruppenID;
            ListBoxItem.gruppenName = item.gruppenName;
            ListBoxItem.Text = item.gruppenName;
            ListBoxItem.controlName = lbInaktiveGruppen.Name;

            lbInaktiveGruppen.Items.Add(ListBoxItem);
            lbAktiveGruppen.Items.Remove(item);
            lbAktiveGruppen.Items.Remove(item);
            lbAktiveGruppen.Refresh();
            UserWurdeVerändert = true;
            btnSpeichern.Enabled = true;
            cbMitarbeiter.Enabled = false;
    }

        private void lbAktiveGruppen_DragDrop(object sender, DragEventArgs e)
        {
            // Mirror of the drop onto the inactive list: a copy is tagged with lbAktiveGruppen and
            // the dragged item is taken out of the inactive list. Refresh repaints the source list
            // at once.
            MitArbeiterListBoxItem item = (MitArbeiterListBoxItem)e.Data.GetData(typeof(MitArbeiterListBoxItem));

            MitArbeiterListBoxItem ListBoxItem = new MitArbeiterListBoxItem(this);
            ListBoxItem.gruppenID = item.gruppenID;
            ListBoxItem.gruppenName = item.gruppenName;
            ListBoxItem.Text = item.gruppenName;
            ListBoxItem.controlName = lbAktiveGruppen.Name;

            lbAktiveGruppen.Items.Add(ListBoxItem);
            lbInaktiveGruppen.Items.Remove(item);
            lbInaktiveGruppen.Refresh();

            UserWurdeVerändert = true;
            btnSpeichern.Enabled = true;
            cbMitarbeiter.Enabled = false;
        }

        private void lbAktiveGruppen_DragOver(object sender, DragEventArgs e)
        {
            // A drop is allowed only for a MitArbeiterListBoxItem from the other list. For
            // example, an item whose controlName is "lbAktiveGruppen" dragged over lbAktiveGruppen
            // gets None, so it cannot be dropped back onto its own list.
            if (e.Data.GetDataPresent(typeof(MitArbeiterListBoxItem)) && ((ListBoxAdv)sender).Name != ((MitArbeiterListBoxItem)e.Data.GetData(typeof(MitArbeiterListBoxItem))).controlName)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void lbInaktiveGruppen_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(MitArbeiterListBoxItem)) && ((ListBoxAdv)sender).Name != ((MitArbeiterListBoxItem)e.Data.GetData(typeof(MitArbeiterListBoxItem))).controlName)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }


        #endregion

        private void lbAktiveGruppen_ItemAdded(object sender, EventArgs e)
        {
            // Both arrow buttons are turned off after any addition; the SelectedIndexChanged
            // handlers turn one back on when an item gets selected.
            btnAktiv.Enabled = false;
            btnInaktiv.Enabled = false;
        }

        private void lbInaktiveGruppen_ItemAdded(object sender, EventArgs e)
        {
            btnAktiv.Enabled = false;
            btnInaktiv.Enabled = false;
        }

        //Schließt den Dialog wenn escape gedrückt wird
        private void MitarbeiterZuGruppe_Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape reaches this handler even while a child
            // control has focus. Unlike btnSchliessen, this path closes without asking to save.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void MitarbeiterZuGruppe_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaches from the long-lived API object so that later updates do not try to Invoke
            // onto a form that is already closing.
            Program.AufgabenApi.VerwaltungUpdated -= AufgabenApi_VerwaltungUpdated;
        }
    }
}
