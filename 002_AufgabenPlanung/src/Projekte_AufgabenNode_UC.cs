/*
 * A collapsible card for one task in a DevComponents tree: setters write formatted text into the
 * designer's labels and rating star, and the card starts collapsed to the title's height. Clicking
 * the title toggles Expanded and raises Projekt_AnzeigeNode_Click, clicks elsewhere only raise
 * that event, and double clicks raise Projekt_AnzeigeDoppelKlick. Every event is raised with the
 * control itself as sender and null arguments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AufgabenLibrary.Library;

namespace AufgabenPlanung
{
    public partial class Projekte_AufgabenNode_UC : UserControl
    {
        private bool m_Expanded = false;
        /// <summary>
        /// Full designer height, captured in the constructor and restored whenever Expanded becomes
        /// true.
        /// </summary>
        private int m_ExpandedHeight;
        public DevComponents.Tree.Node Papa = new DevComponents.Tree.Node();

        private Aufgabe Aufgabe;

        public event EventHandler Projekt_AnzeigeNode_Click;

        public event EventHandler Projekt_AnzeigeDoppelKlick;


        public DateTime VON
        {
            // The tab separates the prefix from the date, which is formatted in the current
            // culture.
            set { labelVon.Text = "Von: \t" + value.ToShortDateString(); }
        }

        public DateTime BIS
        {
            set { labelBis.Text = "Bis: \t" + value.ToShortDateString(); }
        }

        public string Titel
        {
            get { return labelTitel.Text; }
            set { labelTitel.Text = value; }
        }

        public int Dauer
        {
            set { labelDauer.Text = value + "h"; }
        }

        public string AN
        {
            set { labelAn.Text = value; }
        }

        public bool AnVisible
        {
            get
            {
                return labelAn.Visible;
            }
            set { labelAn.Visible = value; }
        }

        public int Wichtigkeit
        {
            set { wichtigkeit.RatingValue = value; }
        }

        public bool Expanded
        {
            get
            {
                return m_Expanded;
            }
            set
            {
                m_Expanded = value;
                Size oldSize = this.Size;
                // Inside a TreeGX the width comes from the tree's layout rectangle for the current
                // bounds, so only the height changes here.
                if (this.Parent is DevComponents.Tree.TreeGX)
                {
                    oldSize = ((DevComponents.Tree.TreeGX)this.Parent).GetLayoutRectangle(this.Bounds).Size;

                }
                if (m_Expanded)
                {
                    oldSize.Height = m_ExpandedHeight;
                }
                else
                {
                    // The title is docked on top and 50 high, and every other control sits at y 50
                    // or lower, so this height shows only the title.
                    oldSize.Height = labelTitel.Height;
                }
                this.Size = oldSize;
            }
        }

        public Projekte_AufgabenNode_UC()
        {
            InitializeComponent();
            Aufgabe = new Aufgabe();
            // Must run before the next line, or the expanded height would equal the collapsed one.
            m_ExpandedHeight = this.Height;
            this.Height = labelTitel.Height;
        }


        public bool An_Visible
        {
            set
            {
                labelAn.Visible = value;
            }
            get { return labelAn.Visible; }
        }

        private void LabelTitel_Click(object sender, EventArgs e)
        {
            // Toggled before raising the event, so handlers see the new state.
            Expanded = !Expanded;
            if (Projekt_AnzeigeNode_Click != null)
                Projekt_AnzeigeNode_Click(labelTitel.Parent, null);
        }

        private void LabelVon_Click(object sender, EventArgs e)
        {
            if (Projekt_AnzeigeNode_Click != null)
                Projekt_AnzeigeNode_Click(labelVon.Parent, null);
        }

        private void LabelTitel_DoubleClick(object sender, EventArgs e)
        {
            if (Projekt_AnzeigeDoppelKlick != null)
                Projekt_AnzeigeDoppelKlick(labelVon.Parent, null);
        }

        private void Projekt_AnzeigeNode_DoubleClick(object sender, EventArgs e)
        {
            if (Projekt_AnzeigeDoppelKlick != null)
                Projekt_AnzeigeDoppelKlick(labelVon.Parent, null);
        }
    }
}
