/*
 * Collects a login name, email, password and admin flag for a new employee, either typed in or
 * prefilled from an Active Directory lookup. The constructor applies the configured language and
 * decides whether the admin box may be changed. btnAdd_Click checks the three text fields and only
 * then copies them into the read-only public properties. Because btnAdd carries DialogResult.OK, a
 * caller reads those properties after ShowDialog returns OK. btnAddFromDomäne_Click calls
 * GetADUsers, lets the user pick an entry in a list dialog, and fills in the name and email from
 * that entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AufgabenLibrary.Library;
using System.Threading;
using System.Linq;
using System.DirectoryServices;
using AufgabenPlanung.Editor;

namespace AufgabenPlanung.Verwaltung
{
    public partial class Mitarbeiter_Hinzufügen_Form : DevComponents.DotNetBar.Metro.MetroForm
    {
        /// <summary>
        /// Written only by a successful btnAdd_Click, so it stays false when the dialog is
        /// cancelled.
        /// </summary>
        public bool Admin { get; private set; }

        private void InitializeLanguage()
        {
            // Both the culture and the UI culture of the current thread are set before the
            // Sprachen strings are read, so the lookups below resolve in the LANG_CODE language.
            // The change remains on the thread after the form closes.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.LANG_CODE);

            btnAddFromDomäne.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.btnAddFromDomäne;
            gpAddMitarbeiter.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.gpAddMitarbeiter;
            lblLoginname.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.lblLoginname;
            lblPasswort.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.lblPasswort;
            lblEmail.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.lblEmail;
            cbAdmin.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.cbAdmin;
            cbShowPassword.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.cbShowPassword;
            btnCancel.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.btnCancel;
            btnAdd.Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.btnAdd;
            Text = Sprachen.Mitarbeiter_Hinzufügen_Form_lang.formTitle;
        }

        /// <summary>
        /// verfügbarer Benutzername
        /// </summary>
        public string Username { get; private set; } = "";
        /// <summary>
        /// verfügbare Email
        /// </summary>
        public string Email { get; private set; } = "";
        /// <summary>
        /// eingegebenes Passwort
        /// </summary>
        public string Password { get; private set; } = "";

        public Mitarbeiter_Hinzufügen_Form()
        {
            InitializeComponent();
            InitializeLanguage();
            // With an empty employee list the first employee must be an admin, so the box is
            // checked and disabled. Otherwise it starts unchecked and can be edited.
            cbAdmin.Checked = Program.AufgabenApi.Mitarbeiterliste.Count == 0;
            cbAdmin.Enabled = Program.AufgabenApi.Mitarbeiterliste.Count != 0;
        }

        /// <summary>
        /// Validierte eingaben und übergibt in Getter Variablen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The checks run in the order username, email, password, and only the first empty
            // field is reported. Setting DialogResult to None overrides the OK from btnAdd and
            // keeps the dialog open. Only Length is tested, so a value made only of spaces passes.
            if (tbUsername.Text.Length == 0)
            {
                MessageBox.Show("Bitte geben Sie einen Nutzernamen ein!", "Nutzername erforderlich", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            else if (tbEmail.Text.Length == 0)
            {
                MessageBox.Show("Bitte geben Sie eine E-Mail Adresse für den Nutzer ein!", "E-Mail Adresse erforderlich", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            else if (tbPasswort.Text.Length == 0)
            {
                MessageBox.Show("Bitte geben Sie eine Passwort für den Nutzer ein!", "Passwort erforderlich erforderlich", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }

            // These properties are assigned only after every check has passed, so on cancel they
            // keep their "" defaults.
            Username = tbUsername.Text;
            Email = tbEmail.Text;
            Password = tbPasswort.Text;
            Admin = cbAdmin.Checked;
        }

        /// <summary>
        /// ändert den anzeigemodus des Passworts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows the password as plain text, and unchecked masks it again.
            tbPasswort.UseSystemPasswordChar = !cbShowPassword.Checked;
        }

        /// <summary>
        /// Verbindet zur Domäne des PCs und lädt dann die erhaltenen Mitarbeiter in die Oberfläche zum auswählen, füllt danach  Formularfelder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddFromDomäne_Click(object sender, EventArgs e)
        {
            // GetADUsers runs synchronously on the UI thread, and the wait cursor is the only
            // feedback shown during the directory query.
            Cursor = Cursors.WaitCursor;
            List<Users> users = GetADUsers();
            Cursor = Cursors.Default;
            // An empty list means either that GetADUsers swallowed an exception or that no entry
            // had all three attributes. Both cases lead to the same access-failure message.
            if (users.Count > 0)
            {
                Mitarbeiterliste_Form mlfrm = new Mitarbeiterliste_Form(users) { Owner = this };
                mlfrm.TopMost = TopMost;
                if (mlfrm.ShowDialog() == DialogResult.OK)
                {
                    var currentUser = from ben in users where ben.UserName == mlfrm.NutzerName select ben;
                    tbUsername.Text = mlfrm.NutzerName;
                    tbEmail.Text = currentUser.First().Email.Split('^').Length == 0 ? "" : currentUser.First().Email.Split('^')[0];
                }
            }
            else
            {
                MessageBox.Show("Zugriff auf Domäne ist fehlgeschlagen - bitte User manuell hinzufügen", "Fehler beim Zugriff auf Active Directory", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Greift auf die Nutzer beim Active Directory zu und ermittelt deren Logins und Emails, erzeugt danach eine Liste mit Nutzern und deren Benutzernamen
        /// </summary>
        /// <returns></returns>
        public static List<Users> GetADUsers()
        {
            // The list is returned in every case, including after an exception, and is never null.
            List<Users> users = new List<Users>();
            try
            {
                // The domain is the Domäne setting, or the current Windows session's domain when that is empty.
                string strDirEntry = "LDAP://" + (Properties.Settings.Default.Domäne.Length > 0 ? Properties.Settings.Default.Domäne : System.Environment.UserDomainName);
                using DirectoryEntry directoryEntry = new DirectoryEntry(strDirEntry);
                using DirectorySearcher searcher = new DirectorySearcher(directoryEntry)
                {
                    Filter = ("(&(objectClass=user)(objectCategory=person))"),
                    PropertiesToLoad = { "samaccountname", "mail", "displayname" }
                };
                SearchResult current;
                using SearchResultCollection coll = searcher.FindAll();
                if (coll != null)
                {
                    for (int counter = 0; counter < coll.Count; counter++)
                    {
                        current = coll[counter];
                        // Only entries that have all three attributes become Users. All other
                        // entries are skipped without notice.
                        if (current.Properties.Contains("samaccountname") && current.Properties.Contains("mail") && current.Properties.Contains("displayname"))
                        {
                            // Mail and display name are joined with '^' into one Email string,
                            // which btnAddFromDomäne_Click splits apart again. If the mail value
                            // is null, Email becomes "" and the display name is dropped.
                            Users user = new Users
                            {
                                Email = current.Properties["mail"][0] != null ? (string)current.Properties["mail"][0] + "^" + (string)current.Properties["displayname"][0] : "",
                                UserName = (string)current.Properties["samaccountname"][0],
                                DisplayName = (string)current.Properties["displayname"][0]
                            };
                            users.Add(user);
                        }

                    }

                }

            }
            catch (Exception e)
            {
                // The error goes only to the console. Any users added before the exception stay in
                // the returned list, so the caller may receive a partial result.
                Console.WriteLine("Fehler: " + e.Message);
            }
            return users;
        }


        /// <summary>
        /// schließt das Forme wenn ESC gedrückt wird ohne etwas abzuarbeiten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mitarbeiter_Hinzufügen_Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The form closes without setting a DialogResult. For a modal dialog this gives
                // Cancel, and the public properties keep their defaults.
                Close();
            }
        }
    }
}
