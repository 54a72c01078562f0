namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
    /// <summary>
    /// Kennzeichnet eine Nachricht, die der Client an den Server sendet.
    /// </summary>
    public interface IClientNachricht
    {
    }

    /// <summary>
    /// Kennzeichnet eine Nachricht, die der Server an den Client sendet.
    /// </summary>
    public interface IServerNachricht
    {
    }

    /// <summary>
    /// Kennzeichnet eine Nachricht, die nur innerhalb der Anwendung weitergereicht wird.
    /// </summary>
    internal interface ILokaleNachricht
    {
    }
}
