// Stand-in for combit List & Label 20 (commercial reporting, not to be had): a report designer is a renderer,
// so this plain stand-in only keeps what it is given; Design() edits the project file as text and saves it.
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace combit.ListLabel20
{
    public enum LlPrintMode { Preview }

    public class LlCore
    {
        public Dictionary<string, string> Variablen { get; } = new Dictionary<string, string>();
        public void LlDefineVariable(string name, string contents) => Variablen[name] = contents;
    }

    public class ListLabel : System.IDisposable
    {
        public string LicensingInfo { get; set; }
        public object DataSource { get; set; }
        public string AutoProjectFile { get; set; }
        public LlPrintMode AutoDestination { get; set; }
        public bool AutoShowSelectFile { get; set; }
        public LlCore Core { get; } = new LlCore();

        /// <summary>
        /// The designer: shows the project file (AutoProjectFile) as text; "Speichern" writes it back, as the
        /// real designer saves the project when it is closed with saving.
        /// </summary>
        public void Design()
        {
            using (var designer = new Form { Text = "Designer – " + Path.GetFileName(AutoProjectFile), ClientSize = new System.Drawing.Size(640, 420), StartPosition = FormStartPosition.CenterScreen })
            {
                var projekt = new TextBox { Name = "tbProjekt", Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = File.Exists(AutoProjectFile) ? File.ReadAllText(AutoProjectFile) : "" };
                var speichern = new Button { Name = "btnSpeichern", Text = "Speichern", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var abbrechen = new Button { Name = "btnAbbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                designer.Controls.AddRange(new Control[] { projekt, speichern, abbrechen });
                designer.AcceptButton = speichern;
                designer.CancelButton = abbrechen;
                if (designer.ShowDialog() == DialogResult.OK)
                    File.WriteAllText(AutoProjectFile, projekt.Text);
            }
        }
        public void Dispose() { }
    }
}

namespace combit.ListLabel20.DataProviders
{
    /// <summary>A data source for a report (List &amp; Label data providers).</summary>
    public interface IDataProvider { }
}
