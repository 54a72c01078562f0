using System;
using System.Windows.Forms;
using AufgabenLibrary.Library;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Metro;

namespace AufgabenPlanung.Zeiterfassung
{
    /// <summary>
    /// Legt einen neuen Kunden unter der übergebenen Kundennummer an.
    /// </summary>
    public class Kunden_Daten_Form : MetroForm
    {
        private readonly string[] felder = { "Kundennummer", "Kundenname", "Ansprechpartner", "Strasse", "Postleitzahl", "Ort", "Land", "Telefonnummer" };
        private readonly TextBoxX[] eingaben;
        private ButtonX btnSpeichern, btnAbbrechen;

        /// <summary>
        /// Erstellt das Fenster für die Neuanlage
        /// </summary>
        /// <param name="kundennummer">Die Nummer des neuen Kunden</param>
        public Kunden_Daten_Form(string kundennummer)
        {
            eingaben = new TextBoxX[felder.Length];
            InitializeComponent();
            eingaben[0].Text = kundennummer;
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            if (eingaben[1].Text.Trim().Length == 0)
            {
                MessageBox.Show("Bitte geben Sie einen Kundennamen ein.", "Kundenname fehlt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            var kunde = new Kunde();
            for (int i = 0; i < felder.Length; i++)
                typeof(Kunde).GetProperty(felder[i]).SetValue(kunde, eingaben[i].Text);
            var meldung = Program.AufgabenApi.InsertKunde(kunde);
            if (!meldung.Status)
            {
                MessageBox.Show("Der Kunde konnte nicht angelegt werden. " + meldung.Exception?.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            for (int i = 0; i < felder.Length; i++)
            {
                Controls.Add(new LabelX { Text = felder[i] + ":", Location = new System.Drawing.Point(12, 15 + i * 30), Size = new System.Drawing.Size(110, 22) });
                eingaben[i] = new TextBoxX { Name = "tb" + felder[i], Location = new System.Drawing.Point(128, 14 + i * 30), Size = new System.Drawing.Size(240, 22) };
                Controls.Add(eingaben[i]);
            }
            eingaben[0].ReadOnly = true;
            btnSpeichern = new ButtonX { Text = "&Speichern", Location = new System.Drawing.Point(182, 14 + felder.Length * 30), Size = new System.Drawing.Size(90, 26) };
            btnAbbrechen = new ButtonX { Text = "&Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(278, 14 + felder.Length * 30), Size = new System.Drawing.Size(90, 26) };
            btnSpeichern.Click += btnSpeichern_Click;
            Controls.Add(btnSpeichern);
            Controls.Add(btnAbbrechen);
            AcceptButton = btnSpeichern;
            CancelButton = btnAbbrechen;
            ClientSize = new System.Drawing.Size(380, 54 + felder.Length * 30);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "Kunden_Daten_Form";
            Text = "Neuer Kunde";
        }
    }
}
