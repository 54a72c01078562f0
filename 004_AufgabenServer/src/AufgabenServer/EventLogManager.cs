/*
 * Writes entries to a named Windows event log under a fixed source, rejecting event IDs outside 0
 * to 65535 and printing any write failure to the console instead of throwing it. A nested
 * installer declares the same source and log name for setup.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;

namespace AufgabenServer
{
    internal class EventLogManager
    {
        private const string LogName = "IxnotorAufgabenServer";

        public EventLogManager()
        {
            MyEventLogInstaller installer = new MyEventLogInstaller();
        }

        internal void WriteEventLog(string message, EventLogEntryType logType, int eventID = 0)
        {
            // Event IDs are 16-bit, so a value such as 70000 is refused here before any log is
            // opened.
            if (eventID < 0 || eventID > 65535)
                throw new ArgumentException("Die EventID darf nicht kleiner als 0, oder größer als 65535 sein!");

            try
            {
                using (EventLog eventLog = new EventLog(LogName) { Source = "IxnotorAufgaben" })
                    eventLog.WriteEntry(message, logType, eventID);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        [RunInstaller(true)]
        private class MyEventLogInstaller : Installer
        {
            private EventLogInstaller myEventLogInstaller;
            /// <summary>
            /// Must equal the outer LogName so the installed source points at the log that
            /// WriteEventLog opens.
            /// </summary>
            private const string LogName = "IxnotorAufgabenServer";

            public MyEventLogInstaller()
            {
                myEventLogInstaller = new EventLogInstaller();
                myEventLogInstaller.Source = "IxnotorAufgaben";
                myEventLogInstaller.Log = LogName;
                Installers.Add(myEventLogInstaller);
            }
        }
    }
}
