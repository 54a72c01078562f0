using System;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;

namespace AufgabenLibrary.Library
{
    /// <summary>
    /// Die Daten einer Aufgabe, die der Server verändert hat.
    /// </summary>
    public class AufgabeEventArgs : EventArgs
    {
        public Aufgabe Aufgabe { get; }

        public AufgabeAktion Aktion { get; }

        public AufgabeEventArgs(Aufgabe aufgabe, AufgabeAktion aktion)
        {
            Aufgabe = aufgabe;
            Aktion = aktion;
        }
    }

    /// <summary>
    /// Die Daten einer empfangenen Chat-Nachricht.
    /// </summary>
    public class ChatEventArgs : EventArgs
    {
        public int AbsenderId { get; }

        public int EmpfängerId { get; }

        public string Message { get; }

        public ChatEventArgs(int absenderId, int empfängerId, string message)
        {
            AbsenderId = absenderId;
            EmpfängerId = empfängerId;
            Message = message;
        }
    }
}
