// Stand-in for the Archive interface of the Tobit David COM API (DvApi32, not to be had); nothing calls it.
namespace DvApi32
{
    public interface Archive
    {
    }
}
