/*
 * Runs the task service straight from the console when the session is interactive, passing the
 * arguments to TestStartupAndStop, and otherwise hands it to the Windows service control manager.
 */
using System;
using System.ServiceProcess;

namespace AufgabenServer
{
    internal static class Program
    {
        [STAThreadAttribute]
        private static void Main(string[] args)
        {
            if (System.Environment.UserInteractive)
            {
                AufgabenService aufgabenService = new AufgabenService();
                aufgabenService.TestStartupAndStop(args);

            }
            else
            {
                ServiceBase[] ServicesToRun = new ServiceBase[]
                {
                    new AufgabenService ()
                };
                ServiceBase.Run(ServicesToRun);
            }
        }
    }
}
