using System;
using System.Drawing;
using System.Windows.Forms;
using AufgabenLibrary.Library;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Tree;
namespace AufgabenPlanung
{

	public class Projekte_ProjektNode_UC : UserControl
	{
		private int m_ExpandedHeight;
        private bool m_Expanded = false;
		private Aufgabe Aufgabe;
        public Node Papa = new Node();
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelBis;
		private System.Windows.Forms.Label labelVon;
		private System.Windows.Forms.LinkLabel labelTitel;
		private DevComponents.DotNetBar.Controls.RatingStar wichtigkeit;
		private System.Windows.Forms.Label labelDauer;
		#region Events
        public event EventHandler Projekt_ProjektNode_Click;
        public event EventHandler Projekt_ProjektDoppelKlick;
		#endregion
		#region Auto Properties

		public DateTime VON {
			set { labelVon.Text = "Von: \t" + value.ToShortDateString(); }
		}
		public DateTime BIS {
			set { labelBis.Text = "Bis: \t" + value.ToShortDateString(); }
		}
		public string Titel {
			get { return labelTitel.Text; }
			set { labelTitel.Text = value; }
		}
		public int Dauer {
			set { labelDauer.Text = value + "h"; }
		}
		#endregion
		#region Konstrukor
        public Projekte_ProjektNode_UC()
		{
			this.InitializeComponent();
			this.Aufgabe = new Aufgabe();
			this.m_ExpandedHeight = this.Height;
			this.Height = labelTitel.Height;
		}

		#endregion
		#region Get Set m_Expanded
		public bool Expanded
		{
			get {
				return this.m_Expanded;
			}
			set {
				this.m_Expanded = value;
				System.Drawing.Size size = this.Size;
                if (this.Parent is TreeGX)
                {
                    size = ((TreeGX)this.Parent).GetLayoutRectangle(this.Bounds).Size;
                }
				if (this.m_Expanded)
				{
					size.Height = this.m_ExpandedHeight;
				}
				else
				{
					size.Height = this.labelTitel.Height;
				}
				this.Size = size;
			}
		}
		#endregion
		#region Projekt_AnzeigeNode_DoubleClick
		private void LabelTitel_Click(object sender, EventArgs e)
		{
			this.Expanded = !this.Expanded;
			Projekt_ProjektNode_Click?.Invoke(this.labelTitel.Parent, null);
		}
		#endregion Projekt_AnzeigeNode_DoubleClick
		#region Projekt_AnzeigeNode_Click
		private void LabelVon_Click(object sender, System.EventArgs e)
		{
			Projekt_ProjektNode_Click?.Invoke(this.labelVon.Parent, null);
		}
		#endregion Projekt_AnzeigeNode_Click
		#region Projekt_AnzeigeNode_DoubleClick
		private void LabelTitel_DoubleClick(object sender, EventArgs e)
		{
			Projekt_ProjektDoppelKlick?.Invoke(this.labelVon.Parent, null);
		}

		private void Projekt_AnzeigeNode_DoubleClick(object sender, EventArgs e)
		{
			Projekt_ProjektDoppelKlick?.Invoke(this.labelVon.Parent, null);
		}
		#endregion Projekt_AnzeigeNode_DoubleClick
		#region Verweise auf Aufgaben
		public int Wichtigkeit
		{
           set {
				this.wichtigkeit.RatingValue = value;
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelBis = new System.Windows.Forms.Label();
			this.labelVon = new System.Windows.Forms.Label();
			this.labelTitel = new System.Windows.Forms.LinkLabel();
			this.wichtigkeit = new DevComponents.DotNetBar.Controls.RatingStar();
			this.labelDauer = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelBis
			// 
			this.labelBis.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.labelBis.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelBis.AutoSize = true;
			this.labelBis.BackColor = System.Drawing.Color.Transparent;
			this.labelBis.Font = new System.Drawing.Font("Verdana", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelBis.Location = new System.Drawing.Point(4, 71);
			this.labelBis.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelBis.Name = "labelBis";
			this.labelBis.Size = new System.Drawing.Size(35, 17);
			this.labelBis.TabIndex = 8;
			this.labelBis.Text = "Bis:";
			this.labelBis.Click += new System.EventHandler(this.LabelVon_Click);
			this.labelBis.DoubleClick += new System.EventHandler(this.LabelTitel_DoubleClick);
			// 
			// labelVon
			// 
			this.labelVon.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.labelVon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelVon.AutoSize = true;
			this.labelVon.BackColor = System.Drawing.Color.Transparent;
			this.labelVon.Font = new System.Drawing.Font("Verdana", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelVon.Location = new System.Drawing.Point(4, 50);
			this.labelVon.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelVon.Name = "labelVon";
			this.labelVon.Size = new System.Drawing.Size(41, 17);
			this.labelVon.TabIndex = 7;
			this.labelVon.Text = "Von:";
			this.labelVon.Click += new System.EventHandler(this.LabelVon_Click);
			this.labelVon.DoubleClick += new System.EventHandler(this.LabelTitel_DoubleClick);
			// 
			// labelTitel
			// 
			this.labelTitel.BackColor = System.Drawing.Color.Transparent;
			this.labelTitel.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelTitel.Font = new System.Drawing.Font("Verdana", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTitel.Location = new System.Drawing.Point(0, 0);
			this.labelTitel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelTitel.Name = "labelTitel";
			this.labelTitel.Size = new System.Drawing.Size(184, 50);
			this.labelTitel.TabIndex = 5;
			this.labelTitel.TabStop = true;
			this.labelTitel.Text = "labelTitel";
			this.labelTitel.Click += new System.EventHandler(this.LabelTitel_Click);
			this.labelTitel.DoubleClick += new System.EventHandler(this.LabelTitel_DoubleClick);
			// 
			// wichtigkeit
			// 
			this.wichtigkeit.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.wichtigkeit.AutoSize = true;
			this.wichtigkeit.AverageRating = 3D;
			this.wichtigkeit.BackColor = System.Drawing.Color.Transparent;
			this.wichtigkeit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wichtigkeit.Font = new System.Drawing.Font("Verdana", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wichtigkeit.ForeColor = System.Drawing.Color.Black;
			this.wichtigkeit.IsEditable = false;
			this.wichtigkeit.Location = new System.Drawing.Point(111, 71);
			this.wichtigkeit.Margin = new System.Windows.Forms.Padding(5);
			this.wichtigkeit.Name = "wichtigkeit";
			this.wichtigkeit.Size = new System.Drawing.Size(68, 15);
			this.wichtigkeit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.wichtigkeit.TabIndex = 104;
			this.wichtigkeit.TabStop = false;
			this.wichtigkeit.TextColor = System.Drawing.Color.Empty;
			this.wichtigkeit.Click += new System.EventHandler(this.LabelVon_Click);
			this.wichtigkeit.DoubleClick += new System.EventHandler(this.LabelTitel_DoubleClick);
			// 
			// labelDauer
			// 
			this.labelDauer.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.labelDauer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.labelDauer.AutoSize = true;
			this.labelDauer.BackColor = System.Drawing.Color.Transparent;
			this.labelDauer.Font = new System.Drawing.Font("Verdana", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDauer.Location = new System.Drawing.Point(131, 50);
			this.labelDauer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelDauer.Name = "labelDauer";
			this.labelDauer.Size = new System.Drawing.Size(49, 17);
			this.labelDauer.TabIndex = 105;
			this.labelDauer.Text = "xxx h";
			this.labelDauer.Click += new System.EventHandler(this.LabelVon_Click);
			this.labelDauer.DoubleClick += new System.EventHandler(this.LabelTitel_DoubleClick);
			// 
			// Projekte_ProjektNode_UC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.BackgroundImage = global::AufgabenPlanung.Properties.Resources.go_forward;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Controls.Add(this.labelDauer);
			this.Controls.Add(this.wichtigkeit);
			this.Controls.Add(this.labelBis);
			this.Controls.Add(this.labelVon);
			this.Controls.Add(this.labelTitel);
			this.DoubleBuffered = true;
			this.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
			this.Name = "Projekte_ProjektNode_UC";
			this.Size = new System.Drawing.Size(184, 96);
			this.Click += new System.EventHandler(this.LabelVon_Click);
			this.DoubleClick += new System.EventHandler(this.Projekt_AnzeigeNode_DoubleClick);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
