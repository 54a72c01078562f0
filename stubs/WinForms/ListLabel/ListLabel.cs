// Stand-in for combit List & Label 20 (commercial reporting, not to be had): a report designer is a renderer,
// so this plain stand-in only keeps what it is given and lets the calling code run; Design() shows nothing.
using System.Collections.Generic;

namespace combit.ListLabel20
{
    public enum LlPrintMode { Normal, Export, MultipleJobs, Preview, PreviewAndPrint }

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
        public void Design() { }
        public void Print() { }
        public void Dispose() { }
    }
}

namespace combit.ListLabel20.DataProviders
{
    /// <summary>A data source for a report (List &amp; Label data providers).</summary>
    public interface IDataProvider { }
}
