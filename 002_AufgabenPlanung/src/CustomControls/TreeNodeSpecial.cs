using AufgabenLibrary;
using DevComponents.AdvTree;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Der TreeNode mit den erweiterten Funktionen
    /// </summary>
    public class TreeNodeSpecial : Node
    {
        /// <summary>
        /// HauptNode Type
        /// </summary>
        public NodeType HauptNode;

        /// <summary>
        /// SubNode Type
        /// </summary>
        public SubNodeType SubNodeType;

        /// <summary>
        /// Wert der Node
        /// </summary>
        public int Value;

        /// <summary>
        /// MasterChefId
        /// </summary>
        public int ChefID;

        /// <summary>
        /// Welche Datenbankansicht wird angezeigt
        /// </summary>
        public bool AktiveDB = true;
    }
}
