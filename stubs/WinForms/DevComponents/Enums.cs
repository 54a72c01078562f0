// Stand-in for DevComponents DotNetBar (commercial, not to be had): the enums the client uses.
namespace DevComponents.DotNetBar
{
    public enum eStyle { Office2007Blue, Office2010Black, Office2013, VisualStudio2012Light, VisualStudio2012Dark, Metro, Windows8 }
    public enum eDotNetBarStyle { Office2007, Office2010, StyleManagerControlled, VS2010 }
    public enum eButtonColor { OrangeWithBackground, BlueWithBackground, Blue, BlueOrb }
    public enum eColorSchemePart { PanelBackground, PanelBackground2, PanelBorder, PanelText, BarBackground2, ItemText }
    public enum eCornerType { Square, Rounded }
    public enum eEventSource { Mouse }
    /// <summary>
    /// Only Left is offered, while DotNetBar also has Right, Top and Bottom.
    /// </summary>
    public enum eImagePosition { Left }
    public enum eStyleBorderType { Solid }
    public enum eStyleTextAlignment { Near, Center }
    public enum eSuperTabStyle { Office2010BackstageBlue }
    public enum eTabStripAlignment { Left }
    public enum eTooltipColor { Default }
    public enum eBorderSide { None }
    public enum eBorderType { SingleLine }
}
