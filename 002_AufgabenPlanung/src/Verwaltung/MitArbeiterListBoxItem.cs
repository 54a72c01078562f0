/*
 * A DotNetBar list box item holding group ID, group name and control name, which turns its text
 * white under one dark style.
 */
using System.Drawing;
namespace AufgabenPlanung.Verwaltung
{
    class MitArbeiterListBoxItem : DevComponents.DotNetBar.ListBoxItem
    {
        public int gruppenID;
        public string gruppenName = "";
        public string controlName = "";

        public MitArbeiterListBoxItem(MitarbeiterZuGruppe_Form frm)
        {
            // Both conditions must hold; otherwise the item keeps DotNetBar's default text color.
            if (Properties.Settings.Default.StyleManagerStyle == DevComponents.DotNetBar.eStyle.VisualStudio2012Dark && Program.AufgabenApi.IsConfigured)
            {
                this.TextColor = Color.White;
            }
        }
    }
}
