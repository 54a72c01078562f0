/*
 * Shows and edits the server's stored settings, its print templates and the inbound firewall rule
 * for its port. The loaded configuration in cfg is the shared state: the settings list, the day
 * combo box and every firewall method read from it, including ServerPort. A value saved from the
 * list is converted, written and then reloaded, so the list and the firewall label always show
 * what was stored. The last working day bypasses the list and is written as a day name without
 * reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;

using AufgabenLibrary;
using AufgabenLibrary.ServerLibrary.ServerConfig;
using AufgabenServerManager.CustomControls;
using HNetCfg;
using NetFwTypeLib;

namespace AufgabenServerManager
{
    /// <summary>
    /// Einstellungen des AufgabenServers (HKLM\SOFTWARE\AufgabenServer), seine Druckvorlagen und die Firewall-Regel für seinen Port.
    /// Der Server liest die Einstellungen nur beim Start.
    /// </summary>
    public partial class ServerManager_Form : Form
    {
        /// <summary>
        /// This name is the only key used to find, replace and remove the rule, so rules under any
        /// other name are never touched.
        /// </summary>
        private const string firewallRegel = "AufgabenServer";

        /// <summary>
        /// Holds the last loaded configuration; the port used by the firewall methods is the one
        /// read at the last LadeEinstellungen call.
        /// </summary>
        private readonly ServerConfiguration cfg = new ServerConfiguration();
        private readonly INetFwPolicy2 firewall = new FwPolicy2();

        public ServerManager_Form()
        {
            InitializeComponent();

            // The items are boxed TagDerWoche values, which is why SelectedItem can be cast
            // straight back to TagDerWoche when the selection is saved.
            cbLetzterArbeitstag.Items.AddRange(Enum.GetValues(typeof(TagDerWoche)).Cast<object>().ToArray());
            foreach (DruckvorlageType vorlage in Enum.GetValues(typeof(DruckvorlageType)))
                cbVorlage.Items.Add(new VorlageComboBoxItem(vorlage));
            // Preselecting the first template means btnVorlageReset_Click always finds a selected
            // item to cast.
            cbVorlage.SelectedIndex = 0;
            lblVorlagenOrdner.Text = Druckvorlagen.Verzeichnis;

            LadeEinstellungen();
        }

        private void LadeEinstellungen()
        {
            cfg.LoadConfig();
            object konfiguration = cfg.ServerKonfiguration;

            lvEinstellungen.Items.Clear();
            // Rows come from the public fields of ServerConfig by reflection, so a new field shows
            // up here without further changes. LetzterArbeitsTag is left out because its own combo
            // box edits it. Convert.ToString turns a null field into an empty string.
            foreach (var feld in typeof(ServerConfiguration.ServerConfig).GetFields().Where(f => f.Name != nameof(ServerConfiguration.ServerConfig.LetzterArbeitsTag)))
                lvEinstellungen.Items.Add(new RegistryListBoxItem(feld.Name, 0) { Text = feld.Name, SubItems = { Convert.ToString(feld.GetValue(konfiguration)) } });

            cbLetzterArbeitstag.SelectedItem = (TagDerWoche)cfg.ServerKonfiguration.LetzterArbeitsTag;
            ZeigeFirewallRegel();
        }

        /// <summary>
        /// Speichert den Wert im Typ, den ServerConfiguration zurückliest: Zahlen als DWORD, das SMTP-Passwort verschlüsselt.
        /// Ein Text, der nicht in diesen Typ passt, wird nicht gespeichert (false).
        /// </summary>
        internal bool SpeichereEinstellung(string name, string text)
        {
            // Precondition: name must be a public field of ServerConfig, because GetField returns
            // null otherwise and FieldType is read outside the try.
            var typ = typeof(ServerConfiguration.ServerConfig).GetField(name).FieldType;
            object wert;
            try
            {
                // For example, "8080" for an int field becomes 8080, "abc" raises FormatException
                // and "99999999999" raises OverflowException. An enum field accepts a member name
                // or a number, and an unknown name raises ArgumentException; each of these cases
                // returns false. The password is only encrypted and skips type conversion.
                wert = name == "SMTP_PASSWORT" ? Crypter.Encrypt(text) : typ.IsEnum ? Enum.Parse(typ, text) : Convert.ChangeType(text, typ);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
            cfg.WriteKeyValue(new KeyValuePair<string, object>(name, wert));
            // The reload also updates the firewall label if the saved setting was ServerPort.
            LadeEinstellungen();
            return true;
        }

        /// <summary>
        /// Der Server erwartet den englischen Namen des DayOfWeek.
        /// </summary>
        internal void SpeichereLetztenArbeitstag(TagDerWoche tag)
        {
            // The cast maps by number, so TagDerWoche must share DayOfWeek's numbering; for
            // example, 5 is written as "Friday".
            cfg.WriteKeyValue(new KeyValuePair<string, object>("LetzterArbeitstag", ((DayOfWeek)tag).ToString()));
        }

        /// <summary>
        /// Setzt die Vorlage im Druckvorlagen-Ordner des Servers (neben diesem Programm) auf ihren Standard zurück.
        /// </summary>
        internal void SetzeVorlageZurück(DruckvorlageType vorlage)
        {
            Druckvorlagen.ResetVorlage(vorlage);
        }

        internal void FirewallRegelHinzufügen()
        {
            // Höchstens eine Regel dieses Namens: eine vorhandene (auch für einen früheren Port) wird ersetzt.
            if (firewall.Rules.Cast<INetFwRule>().Any(r => r.Name == firewallRegel))
                firewall.Rules.Remove(firewallRegel);
            var regel = (INetFwRule2)new FWRule();
            regel.Name = firewallRegel;
            regel.Description = "Eingehende Verbindungen zum AufgabenServer";
            // ProtocolType.Tcp is 6, the IP protocol number that the firewall rule expects.
            regel.Protocol = (int)ProtocolType.Tcp;
            regel.LocalPorts = cfg.ServerKonfiguration.ServerPort.ToString();
            regel.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            regel.Enabled = true;
            // Only the profiles active at this moment get the rule, so it does not apply after
            // switching to a profile that was inactive then.
            regel.Profiles = firewall.CurrentProfileTypes;
            firewall.Rules.Add(regel);
            ZeigeFirewallRegel();
        }

        internal void FirewallRegelEntfernen()
        {
            firewall.Rules.Remove(firewallRegel);
            ZeigeFirewallRegel();
        }

        /// <summary>
        /// Besides the name, LocalPorts must equal the configured port as text. A rule left over
        /// for an earlier port therefore counts as absent.
        /// </summary>
        internal bool FirewallRegelVorhanden() => firewall.Rules.Cast<INetFwRule2>().Any(r => r.Name == firewallRegel && r.LocalPorts == cfg.ServerKonfiguration.ServerPort.ToString());

        private void ZeigeFirewallRegel()
        {
            lblFirewall.Text = $"Eingehende Regel \"{firewallRegel}\" für TCP-Port {cfg.ServerKonfiguration.ServerPort}: "
                + (FirewallRegelVorhanden() ? "vorhanden" : "nicht vorhanden");
        }

        private void lvEinstellungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With zero or several rows selected, the text box keeps its previous text.
            if (lvEinstellungen.SelectedItems.Count == 1)
                tbWert.Text = lvEinstellungen.SelectedItems[0].SubItems[1].Text;
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            if (lvEinstellungen.SelectedItems.Count == 1)
            {
                var zeile = (RegistryListBoxItem)lvEinstellungen.SelectedItems[0];
                // When the conversion fails, nothing is written and the list is not reloaded.
                if (!SpeichereEinstellung(zeile.RegistryValueName, tbWert.Text))
                    MessageBox.Show(this, $"Der Wert \"{tbWert.Text}\" passt nicht zur Einstellung {zeile.RegistryValueName}.", Text);
            }
        }

        private void cbLetzterArbeitstag_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SpeichereLetztenArbeitstag((TagDerWoche)cbLetzterArbeitstag.SelectedItem);
        }

        private void btnVorlageReset_Click(object sender, EventArgs e)
        {
            var vorlage = (VorlageComboBoxItem)cbVorlage.SelectedItem;
            SetzeVorlageZurück(vorlage.Vorlage);
            MessageBox.Show(this, $"Die Druckvorlage \"{vorlage}\" ist auf den Standard zurückgesetzt.", Text);
        }

        private void btnFirewallHinzufügen_Click(object sender, EventArgs e) => FirewallRegelHinzufügen();

        private void btnFirewallEntfernen_Click(object sender, EventArgs e) => FirewallRegelEntfernen();
    }
}
