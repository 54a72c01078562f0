// Stand-in for the maker's mail library EmailHandler (not to be had): only the members its callers use.
namespace EmailHandler
{
    /// <summary>
    /// Das Verfahren, mit dem Mails versendet werden.
    /// </summary>
    public enum EmailDienst
    {
        SMTP,
        MAPI,
        None,
    }

    /// <summary>
    /// Versendet Mails; der Client hält eine Instanz davon.
    /// </summary>
    public class EmailHandler
    {
    }
}
