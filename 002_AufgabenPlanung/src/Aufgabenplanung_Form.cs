/*
 * Main window of the task planner. The constructor builds the controls in code, scales the font,
 * fills the tree from the AufgabenApi lists and subscribes to the api events, which FormClosed
 * removes again. Selecting a tree node loads the matching tasks into the grid through
 * ZeigeAufgaben and stores the node and the view in the static fields. The queue raises api events
 * from its own thread, so the handlers pass them on with BeginInvoke, where they rebuild the tree,
 * reload the grid or show server and carousel messages. Menu entries open dialogs that act on the
 * selected task or tree node.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using AufgabenPlanung.CustomControls;
using AufgabenPlanung.Hilfsklassen;
using AufgabenPlanung.Verwaltung;
using AufgabenPlanung.Zeiterfassung;
using DevComponents.DotNetBar.Metro;

namespace AufgabenPlanung
{
    /// <summary>
    /// Das Hauptfenster: links der Baum (eigene Aufgaben, Arbeitsgruppen, Mitarbeiter), rechts die Aufgaben
    /// des gewählten Knotens; das Menü öffnet die Dialoge.
    /// </summary>
    public class Aufgabenplanung_Form : MetroForm
    {
        /// <summary>
        /// Die angezeigten Aufgaben (Datenquelle der Liste und des Listendrucks)
        /// </summary>
        public static DataView view = new DataView(new DataTable());

        /// <summary>
        /// Der gewählte Knoten des Baums
        /// </summary>
        public static TreeNodeSpecial AktuellerNode;

        private MenuStrip menu;
        private SplitContainer splitContainer;
        private TreeView tvAufgaben;
        private DataGridView dgvAufgaben;
        private ToolStripMenuItem miVerwaltung;
        /// <summary>
        /// Font size at construction, before any scaling; SetFontSize always scales from it, so
        /// repeated calls do not compound.
        /// </summary>
        private readonly float grundSchriftgröße;
        /// <summary>
        /// A_NR values of carousel requests whose question box is open; only UI-thread code reached
        /// through BeginInvoke touches the set.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<long> offeneKarussellAnfragen = new System.Collections.Generic.HashSet<long>();

        public Aufgabenplanung_Form()
        {
            // Must run first: it creates the controls the later steps use, and it reads
            // DieserMitarbeiter, so a logged-in user is required.
            InitializeComponent();
            splitContainer.SplitterDistance = 230;
            grundSchriftgröße = Font.Size;
            SetFontSize();
            // The selection made at the end of InitializeTreeView already fills the grid through
            // AfterSelect.
            InitializeTreeView();
            // These subscriptions on the long-lived AufgabenApi are removed in FormClosed, so a
            // closed form is not called back.
            Program.AufgabenApi.VerwaltungUpdated += AufgabenApi_VerwaltungUpdated;
            Program.AufgabenApi.AufgabeUpdated += AufgabenApi_AufgabeUpdated;
            Program.AufgabenApi.ServerNachrichtReceived += AufgabenApi_ServerNachrichtReceived;
            Program.AufgabenApi.KarussellAnfrageReceived += AufgabenApi_KarussellAnfrageReceived;
            Program.AufgabenApi.KarussellAnfrageExpired += AufgabenApi_KarussellAnfrageExpired;
        }

        /// <summary>
        /// Füllt den Baum aus den Listen der AufgabenApi und wählt den zuvor gewählten Knoten wieder.
        /// </summary>
        public void InitializeTreeView()
        {
            // The path of node texts identifies the node across the rebuild, since Clear discards
            // the old node objects.
            string gewählt = AktuellerNode?.FullPath;
            tvAufgaben.BeginUpdate();
            tvAufgaben.Nodes.Clear();

            TreeNodeSpecial meine = Knoten("Meine Aufgaben", NodeType.MeineAufgaben, SubNodeType.KeinSubNode);
            meine.Nodes.Add(Knoten("Zukünftige", NodeType.MeineAufgaben, SubNodeType.Zukünftige));
            meine.Nodes.Add(Knoten("Erledigte", NodeType.MeineAufgaben, SubNodeType.Erledigte));
            tvAufgaben.Nodes.Add(meine);
            tvAufgaben.Nodes.Add(Knoten("Für mich und von mir", NodeType.FürMichVonMir, SubNodeType.KeinSubNode));
            tvAufgaben.Nodes.Add(Knoten("Von mir beauftragt", NodeType.VonMirBeauftragt, SubNodeType.KeinSubNode));

            TreeNodeSpecial gruppen = Knoten("Arbeitsgruppen", NodeType.Arbeitsgruppe, SubNodeType.KeinSubNode);
            // Value -1 marks the two parent nodes; ZeigeAufgaben shows an empty table for them.
            gruppen.Value = -1;
            // While a list is still null, its parent node is added without children.
            foreach (Arbeitsgruppe gruppe in Program.AufgabenApi.Arbeitsgruppen ?? Enumerable.Empty<Arbeitsgruppe>())
            {
                TreeNodeSpecial node = Knoten(gruppe.GRUPPEN_NAME, NodeType.Arbeitsgruppe, SubNodeType.KeinSubNode);
                node.Value = gruppe.GRUPPEN_ID;
                node.ChefID = gruppe.GRUPPENCHEF_ID;
                gruppen.Nodes.Add(node);
            }
            tvAufgaben.Nodes.Add(gruppen);

            TreeNodeSpecial mitarbeiter = Knoten("Mitarbeiter", NodeType.AbsolutAlle, SubNodeType.KeinSubNode);
            mitarbeiter.Value = -1;
            foreach (Mitarbeiter m in Program.AufgabenApi.Mitarbeiterliste ?? Enumerable.Empty<Mitarbeiter>())
            {
                TreeNodeSpecial node = Knoten(m.USERNAME, NodeType.AbsolutAlle, SubNodeType.KeinSubNode);
                node.Value = m.USER_ID;
                mitarbeiter.Nodes.Add(node);
            }
            tvAufgaben.Nodes.Add(mitarbeiter);
            tvAufgaben.ExpandAll();
            tvAufgaben.EndUpdate();

            // The first node in depth-first order with the same path wins, so of two groups with
            // the same name the upper one is chosen; with no match, or nothing selected before,
            // the second root "Für mich und von mir" is used.
            TreeNode wieder = gewählt == null ? null : Alle(tvAufgaben.Nodes).FirstOrDefault(n => n.FullPath == gewählt);
            // Assigning SelectedNode on the rebuilt tree raises AfterSelect, which reloads the
            // grid.
            tvAufgaben.SelectedNode = wieder ?? tvAufgaben.Nodes[1];
        }

        private static TreeNodeSpecial Knoten(string text, NodeType hauptNode, SubNodeType subNode)
        {
            return new TreeNodeSpecial { Text = text, HauptNode = hauptNode, SubNodeType = subNode };
        }

        /// <summary>
        /// Yields every node depth-first, each parent before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<TreeNode> Alle(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode kind in Alle(node.Nodes))
                    yield return kind;
            }
        }

        /// <summary>
        /// Zeigt die Aufgaben des Knotens: eigene Knoten über ihren NodeType, Gruppen über ihre ID,
        /// Mitarbeiter als die an sie vergebenen Aufgaben aller Aufgaben.
        /// </summary>
        private void ZeigeAufgaben(TreeNodeSpecial node)
        {
            AktuellerNode = node;
            DataTable aufgaben;
            if (node.Value == -1)
                aufgaben = new DataTable();
            else if (node.HauptNode == NodeType.Arbeitsgruppe)
                aufgaben = Program.AufgabenApi.GetAufgaben(node.Value, node.SubNodeType);
            else
                aufgaben = Program.AufgabenApi.GetAufgaben(node.HauptNode, node.SubNodeType);

            // A new view replaces the static one, so readers of view always get the table of the
            // current node.
            view = new DataView(aufgaben);
            // Employee nodes share the AbsolutAlle task table and are narrowed to tasks assigned
            // to that user; for USER_ID 7 the filter reads AUFGABE_AN_G_ODER_U = 'U' AND
            // AUFGABE_AN_ID = 7.
            if (node.HauptNode == NodeType.AbsolutAlle && node.Value != -1)
                view.RowFilter = $"AUFGABE_AN_G_ODER_U = 'U' AND AUFGABE_AN_ID = {node.Value}";
            dgvAufgaben.DataSource = view;
            // Only these six columns are shown; the other columns stay in the view's data.
            foreach (DataGridViewColumn spalte in dgvAufgaben.Columns)
                spalte.Visible = new[] { "A_NR", "TITEL", "AUFGABE_START", "AUFGABE_FAELLIG", "WICHTIGKEIT", "ERLEDIGT_PROZENT" }.Contains(spalte.Name);
            dgvAufgaben.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// Die Schriftgröße aller Steuerelemente in Prozent der Grundgröße (Persönliche Einstellungen).
        /// </summary>
        public void SetFontSize()
        {
            // For example, a base size of 9 and 120 percent give 10.8; child controls without
            // their own font inherit it from the form.
            Font = new Font(Font.FontFamily, grundSchriftgröße * Properties.Settings.Default.fontSizePercentage / 100f);
        }

        private Aufgabe GewählteAufgabe()
        {
            // The task is loaded from the api by the row's A_NR; the flag passed is false only
            // while the "Erledigte" node is selected.
            if (dgvAufgaben.CurrentRow?.DataBoundItem is DataRowView zeile)
                return Program.AufgabenApi.GetAufgabe(Convert.ToInt64(zeile["A_NR"]), AktuellerNode.SubNodeType != SubNodeType.Erledigte);
            // With no current row the user is told, and the caller gets null, which each caller
            // here checks.
            MessageBox.Show("Bitte wählen Sie zuerst eine Aufgabe.", "Keine Aufgabe gewählt", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return null;
        }

        private void AufgabenApi_VerwaltungUpdated(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle and moves the call onto the UI thread; an event
            // that arrives before the handle exists is dropped.
            if (IsHandleCreated)
                BeginInvoke(new Action(InitializeTreeView));
        }

        private void AufgabenApi_AufgabeUpdated(object sender, AufgabeEventArgs e)
        {
            // The changed task is not inspected; the whole current node is reloaded.
            if (IsHandleCreated)
                BeginInvoke(new Action(() => ZeigeAufgaben(AktuellerNode)));
        }

        private void Aufgabenplanung_Form_Shown(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.ShowTipOfTheDay && Tip_Of_The_Day_Form.IsShowTipsOnStartUp())
                new Tip_Of_The_Day_Form().ShowDialog(this);

            // Resumes a running time entry: the task is loaded and the time tracking window opens
            // with the existing entry.
            if (Program.zeiterfassungLäuftWeiter && Program.aktiveZeiterfassung != null)
            {
                Aufgabe aufgabe = Program.AufgabenApi.GetAufgabe(Program.aktiveZeiterfassung.A_NR, true);
                new Zeiterfassung_Form(aufgabe, Program.aktiveZeiterfassung).Show(this);
            }
        }

        private void Aufgabenplanung_Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.AufgabenApi.VerwaltungUpdated -= AufgabenApi_VerwaltungUpdated;
            Program.AufgabenApi.AufgabeUpdated -= AufgabenApi_AufgabeUpdated;
            Program.AufgabenApi.ServerNachrichtReceived -= AufgabenApi_ServerNachrichtReceived;
            Program.AufgabenApi.KarussellAnfrageReceived -= AufgabenApi_KarussellAnfrageReceived;
            Program.AufgabenApi.KarussellAnfrageExpired -= AufgabenApi_KarussellAnfrageExpired;
        }

        #region Servernachrichten
        private void AufgabenApi_ServerNachrichtReceived(object sender, ServerNachricht nachricht)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() =>
                {
                    // The flag keeps a second warning from opening while one is shown, since the
                    // modal box still processes BeginInvoke calls.
                    if (nachricht.Type == ServerNachrichtType.FiveStarWarning && !AufgabenGlobals.ShowingFiveStarWarning)
                    {
                        AufgabenGlobals.ShowingFiveStarWarning = true;
                        MessageBox.Show(this, "Eine begonnene Aufgabe mit fünf Sternen ist in weniger als 4 Stunden fällig oder schon überfällig.", "Wichtige Aufgabe", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        AufgabenGlobals.ShowingFiveStarWarning = false;
                    }
                    else if (nachricht.Type == ServerNachrichtType.KarussellaufgabeAngenommen)
                        MessageBox.Show(this, $"Der Server hat Ihnen die Karussellaufgabe \"{nachricht.Aufgabe.TITEL}\" zugewiesen.", "Karussellaufgabe", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }));
        }

        private void AufgabenApi_KarussellAnfrageReceived(object sender, Aufgabe aufgabe)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() =>
                {
                    // The id is registered before the modal question; while the box is open, an
                    // expiry call can run through its message loop and remove the id.
                    offeneKarussellAnfragen.Add(aufgabe.A_NR);
                    bool annehmen = MessageBox.Show(this, $"Möchten Sie die Karussellaufgabe \"{aufgabe.TITEL}\" übernehmen?", "Karussellaufgabe", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    // Eine abgelaufene Anfrage hat die AufgabenApi schon abgelehnt.
                    if (offeneKarussellAnfragen.Remove(aufgabe.A_NR))
                        Program.AufgabenApi.AnswerKarussellAufgabenRequest(aufgabe.A_NR, annehmen);
                }));
        }

        private void AufgabenApi_KarussellAnfrageExpired(object sender, long A_NR)
        {
            // Once the id is gone, the answer from a question box that is still open is not sent.
            if (IsHandleCreated)
                BeginInvoke(new Action(() => offeneKarussellAnfragen.Remove(A_NR)));
        }
        #endregion

        #region Menü
        private void miEinstellungen_Click(object sender, EventArgs e)
        {
            using (var dialog = new Persoenliche_Einstellungen(this))
            {
                dialog.ShowDialog(this);
                if (dialog.ProgrammNeustart)
                    Application.Restart();
            }
        }

        private void miPasswort_Click(object sender, EventArgs e)
        {
            using (var dialog = new Passwort_Ändern_Form())
                dialog.ShowDialog(this);
        }

        private void miTipp_Click(object sender, EventArgs e)
        {
            using (var dialog = new Tip_Of_The_Day_Form())
                dialog.ShowDialog(this);
        }

        private void miArbeitsgruppen_Click(object sender, EventArgs e)
        {
            using (var dialog = new Arbeitsgruppen_Form())
                dialog.ShowDialog(this);
        }

        private void miMitarbeiterZuGruppe_Click(object sender, EventArgs e)
        {
            using (var dialog = new MitarbeiterZuGruppe_Form())
                dialog.ShowDialog(this);
        }

        private void miMitarbeiterHinzufügen_Click(object sender, EventArgs e)
        {
            using (var dialog = new Mitarbeiter_Hinzufügen_Form())
            {
                // Cancel or an empty user name leaves without creating anything.
                if (dialog.ShowDialog(this) != DialogResult.OK || dialog.Username.Length == 0)
                    return;
                var neuerMitarbeiter = new Mitarbeiter { USERNAME = dialog.Username, EMAIL = dialog.Email, PASSWORD = dialog.Password, IsAdmin = dialog.Admin };
                Program.AufgabenApi.CreateMitarbeiter(neuerMitarbeiter);
            }
        }

        private void miMitarbeiterLöschen_Click(object sender, EventArgs e)
        {
            // Only an employee node resolves to a user; the "Mitarbeiter" parent has Value -1 and
            // matches nobody.
            Mitarbeiter mitarbeiter = AktuellerNode?.HauptNode == NodeType.AbsolutAlle ? Program.AufgabenApi.Mitarbeiterliste.FirstOrDefault(m => m.USER_ID == AktuellerNode.Value) : null;
            if (mitarbeiter == null)
            {
                MessageBox.Show("Bitte wählen Sie zuerst einen Mitarbeiter im Baum.", "Kein Mitarbeiter gewählt", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Der Server löscht mit dem Mitarbeiter alle Aufgaben, die an ihn gehen, die er bearbeitet oder angelegt hat.
            DataRow[] aufgaben = Program.AufgabenApi.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.Zukünftige).Select($"(AUFGABE_AN_G_ODER_U = 'U' AND AUFGABE_AN_ID = {mitarbeiter.USER_ID}) OR BEARBEITET_USERID = {mitarbeiter.USER_ID} OR ANLAGE_USERID = {mitarbeiter.USER_ID}");
            // Each affected task must be reassigned through its own dialog; the first dialog not
            // closed with OK stops the loop, so the counter stays below the number of tasks.
            int zuweisungCount = 0;
            foreach (DataRow drAufgabe in aufgaben)
            {
                Aufgabe_zuweisen form = new Aufgabe_zuweisen(Program.AufgabenApi.GetAufgabe(Convert.ToInt64(drAufgabe["A_NR"]), true), mitarbeiter);
                if (form.ShowDialog(this) != DialogResult.OK)
                    break;
                zuweisungCount++;
            }
            // Deletion goes on only when every task was reassigned; with no affected tasks both
            // counts are 0 and the confirmation follows at once.
            if (zuweisungCount != aufgaben.Length)
            {
                MessageBox.Show("Der Mitarbeiter wurde nicht gelöscht, weil noch nicht alle seine Aufgaben neu zugewiesen sind.", Sprachen.Arbeitsgruppen_Form_lang.MsgBoxArbeitsgruppeLöschenAbgebrochenTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show($"Soll der Mitarbeiter \"{mitarbeiter.USERNAME}\" wirklich gelöscht werden?", "Mitarbeiter löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Program.AufgabenApi.DeleteMitarbeiter(mitarbeiter);
        }

        private void miZeiterfassung_Click(object sender, EventArgs e)
        {
            // The time tracking window opens non-modally, so the main window stays usable; a
            // double-click on a grid row takes the same path.
            Aufgabe aufgabe = GewählteAufgabe();
            if (aufgabe != null)
                new Zeiterfassung_Form(aufgabe).Show(this);
        }

        private void miKundendaten_Click(object sender, EventArgs e)
        {
            Aufgabe aufgabe = GewählteAufgabe();
            if (aufgabe == null)
                return;
            // The dialog receives the task by ref; after OK the edited task goes to UpdateAufgabe
            // and the grid is reloaded.
            using (var dialog = new Aufgabe_Kundendaten_Form(ref aufgabe))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Program.AufgabenApi.UpdateAufgabe(aufgabe);
                    ZeigeAufgaben(AktuellerNode);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the form in code. The Verwaltung menu is visible only to admins. A double-click
        /// opens time tracking only for a data row (RowIndex 0 or more), not the header. The split
        /// container is added before the menu, so the menu docks at the top edge first and the
        /// container fills the rest. FixedPanel keeps the tree width when the form is resized.
        /// </summary>
        private void InitializeComponent()
        {
            menu = new MenuStrip();
            var miDatei = new ToolStripMenuItem("&Datei");
            miDatei.DropDownItems.Add("&Persönliche Einstellungen …", null, miEinstellungen_Click);
            miDatei.DropDownItems.Add("Passwort &ändern …", null, miPasswort_Click);
            miDatei.DropDownItems.Add("&Tipp des Tages …", null, miTipp_Click);
            miDatei.DropDownItems.Add(new ToolStripSeparator());
            miDatei.DropDownItems.Add("&Beenden", null, (s, e) => Close());
            var miAufgabe = new ToolStripMenuItem("&Aufgabe");
            miAufgabe.DropDownItems.Add("&Zeiterfassung …", null, miZeiterfassung_Click);
            miAufgabe.DropDownItems.Add("&Kundendaten …", null, miKundendaten_Click);
            miVerwaltung = new ToolStripMenuItem("&Verwaltung");
            miVerwaltung.DropDownItems.Add("&Arbeitsgruppen …", null, miArbeitsgruppen_Click);
            miVerwaltung.DropDownItems.Add("Mitarbeiter zu &Gruppen …", null, miMitarbeiterZuGruppe_Click);
            miVerwaltung.DropDownItems.Add("Mitarbeiter &hinzufügen …", null, miMitarbeiterHinzufügen_Click);
            miVerwaltung.DropDownItems.Add("Mitarbeiter &löschen …", null, miMitarbeiterLöschen_Click);
            miVerwaltung.Visible = Program.AufgabenApi.DieserMitarbeiter.IsAdmin;
            menu.Items.AddRange(new ToolStripItem[] { miDatei, miAufgabe, miVerwaltung });

            tvAufgaben = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "tvAufgaben" };
            tvAufgaben.AfterSelect += (s, e) => ZeigeAufgaben((TreeNodeSpecial)e.Node);
            dgvAufgaben = new DataGridView
            {
                Dock = DockStyle.Fill, Name = "dgvAufgaben", ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
            };
            dgvAufgaben.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) miZeiterfassung_Click(s, e); };
            splitContainer = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            splitContainer.Panel1.Controls.Add(tvAufgaben);
            splitContainer.Panel2.Controls.Add(dgvAufgaben);

            Controls.Add(splitContainer);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new Size(1000, 640);
            StartPosition = FormStartPosition.CenterScreen;
            Name = "Aufgabenplanung_Form";
            Text = "Aufgabenplanung – " + Program.AufgabenApi.DieserMitarbeiter.USERNAME;
            Shown += Aufgabenplanung_Form_Shown;
            FormClosed += Aufgabenplanung_Form_FormClosed;
        }
    }
}
