namespace AufgabenLibrary
{
    /// <summary>
    /// Die Suche der AufgabenApi.
    /// </summary>
    public class Suche
    {
        readonly AufgabenApi api;

        public Suche(AufgabenApi api)
        {
            this.api = api;
        }
    }
}
