// Stand-in for the IxnotorReporter web error reporter: writes each report to the local file IxnotorReport.log beside the exe and sends nothing.
using System;
using System.IO;

public static class IxnotorReporter
{
    public enum ReportType
    {
        Warnung,
        Fehler,
        CrashReport
    }

    public static void WebReport(ReportType type, string msg, string code)
    {
        string datei = Path.Combine(Path.GetDirectoryName(typeof(IxnotorReporter).Assembly.Location), "IxnotorReport.log");
        lock (typeof(IxnotorReporter))
            File.AppendAllText(datei, string.Format("{0:s}\t{1}\t{2}\t{3}{4}", DateTime.Now, type, code, msg, Environment.NewLine));
    }
}
