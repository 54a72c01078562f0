// Stand-in for DevComponents DotNetBar (commercial, not to be had): the enums the client uses.
namespace DevComponents.DotNetBar
{
    public enum eStyle { Office2007Blue, Office2007Silver, Office2007Black, Office2007VistaGlass, Office2010Silver, Office2010Blue, Office2010Black, Windows7Blue, VisualStudio2010Blue, Office2013, VisualStudio2012Light, VisualStudio2012Dark, Metro, Windows8, OfficeMobile2014, Office2016 }
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007, Office2010, Windows7, StyleManagerControlled, Metro, VS2010, Office2013, OfficeMobile2014, Office2016 }
    public enum eButtonColor { Flat, Office2007WithBackground, OrangeWithBackground, BlueWithBackground, MagentaWithBackground, Orange, Blue, Magenta, BlueOrb, Custom }
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText, BarBackground, BarBackground2, ItemText, Custom }
    public enum eCornerType { Inherit, Square, Rounded, Diagonal }
    public enum eEventSource { Code, Mouse, Keyboard }
    public enum eImagePosition { Left, Right, Top, Bottom }
    public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, Etched, Raised, Sunken }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eSuperTabStyle { Office2007, Office2010BackstageBlue, OneNote2007, VisualStudio2008Document, VisualStudio2008Dock, WinMediaPlayer12, OfficeMobile2014 }
    public enum eTabStripAlignment { Top, Bottom, Left, Right }
    public enum eTooltipColor { System, Default, Blue, Yellow, Green, Red, Gray, Silver, Lemon, Magenta, Office2003, Teal, Tan, Orange, Black, BlueMist, Apple, Cyan }
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
    public enum eBorderType { None, SingleLine, DoubleLine, Etched, Raised, Sunken, Bump, RaisedInner, SunkenOuter, EtchedBorder }
}
