// Die Bilder, die der Client beim Namen nennt (Resources.resx; leere Platzhalter).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AufgabenPlanung.Properties
{
    internal class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap TextColorIcon => (Bitmap)ResourceManager.GetObject("TextColorIcon", Culture);
        internal static Bitmap BoldIcon => (Bitmap)ResourceManager.GetObject("BoldIcon", Culture);
        internal static Bitmap ItalicIcon => (Bitmap)ResourceManager.GetObject("ItalicIcon", Culture);
        internal static Bitmap UnderlineIcon => (Bitmap)ResourceManager.GetObject("UnderlineIcon", Culture);
        internal static Bitmap StrikeIcon => (Bitmap)ResourceManager.GetObject("StrikeIcon", Culture);
        internal static Bitmap OutdentIcon => (Bitmap)ResourceManager.GetObject("OutdentIcon", Culture);
        internal static Bitmap DocIcon => (Bitmap)ResourceManager.GetObject("DocIcon", Culture);
        internal static Bitmap IndentIcon => (Bitmap)ResourceManager.GetObject("IndentIcon", Culture);
        internal static Bitmap arrow_left => (Bitmap)ResourceManager.GetObject("arrow_left", Culture);
        internal static Bitmap arrow_right => (Bitmap)ResourceManager.GetObject("arrow_right", Culture);
        internal static Bitmap go_forward => (Bitmap)ResourceManager.GetObject("go_forward", Culture);
    }
}
