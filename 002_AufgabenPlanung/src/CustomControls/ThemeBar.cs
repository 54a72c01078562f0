/*
 * Builds a formatting toolbar holding a color picker and seven buttons: bold, italic, underline,
 * strikethrough and three alignments. Each item gets a global name and an icon from the resources.
 * When the saved style setting is Metro, the constructor runs every icon through Transform, which
 * draws a color-inverted copy using a GDI+ color matrix. The toolbar only creates and shows these
 * items and attaches no click handlers.
 */
using System.Drawing;
using System.Drawing.Imaging;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Die Leiste für die Textformatierung der RichTextBox
    /// </summary>
    class ThemeBar : MetroToolbar
    {
        /// <summary>
        /// Fields hold the items so InvertToolbar can reach their images after the constructor has
        /// assigned them.
        /// </summary>
        private ColorPickerDropDown bTextColor;
        private ButtonItem          bBold, bItalic, bUnderline,
                                    bStrikethrough, bAlignLeft, bAlignCenter,
                                    bAlignRight;


        /// <summary>
        /// Initialisiert die Toolbar
        /// </summary>
        public ThemeBar ()
        {
            //
            // bTextColor
            //
            this.bTextColor                  = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.bTextColor.GlobalName       = "bTextColor";
            this.bTextColor.Image            = Properties.Resources.TextColorIcon;
            //
            // bBold
            //
            this.bBold                       = new DevComponents.DotNetBar.ButtonItem();
            this.bBold.GlobalName            = "bBold";
            this.bBold.Image                 = Properties.Resources.BoldIcon;
            //
            // bItalic
            //
            this.bItalic                     = new DevComponents.DotNetBar.ButtonItem();
            this.bItalic.GlobalName          = "bItalic";
            this.bItalic.Image               = Properties.Resources.ItalicIcon; 
            //
            // bUnderline
            //
            this.bUnderline                  = new DevComponents.DotNetBar.ButtonItem();
            this.bUnderline.GlobalName       = "bUnderline";
            this.bUnderline.Image            = Properties.Resources.UnderlineIcon; 
            //
            // bStrikethrough
            //
            this.bStrikethrough              = new DevComponents.DotNetBar.ButtonItem();
            this.bStrikethrough.GlobalName   = "bStrikethrough";
            this.bStrikethrough.Image        = Properties.Resources.StrikeIcon; 
            //
            // bAlignLeft
            //
            this.bAlignLeft                  = new DevComponents.DotNetBar.ButtonItem();
            this.bAlignLeft.GlobalName       = "bAlignLeft";
            this.bAlignLeft.Image            = Properties.Resources.OutdentIcon; 
            //
            // bAlignCenter
            //
            this.bAlignCenter                = new DevComponents.DotNetBar.ButtonItem();
            this.bAlignCenter.GlobalName     = "bAlignCenter";
            this.bAlignCenter.Image          = Properties.Resources.DocIcon;
            //
            // bAlignRight
            //
            this.bAlignRight                 = new DevComponents.DotNetBar.ButtonItem();
            this.bAlignRight.GlobalName      = "bAlignRight";
            this.bAlignRight.Image           = Properties.Resources.IndentIcon; 
            //
            // ThemeBar
            //
            this.ExpandButtonVisible         = false;
            // Items appear in the order they are added: the color picker first, then the text
            // styles, then the three alignment buttons.
            this.Items.Add(this.bTextColor);
            this.Items.Add(this.bBold);
            this.Items.Add(this.bItalic);
            this.Items.Add(this.bUnderline);
            this.Items.Add(this.bStrikethrough);
            this.Items.Add(this.bAlignLeft);
            this.Items.Add(this.bAlignCenter);
            this.Items.Add(this.bAlignRight);
            this.Size                        = new System.Drawing.Size(287, 30);

            // The inversion runs only here, once per toolbar. Changing the style setting later
            // leaves the icons of an existing toolbar as they are. It must come after all images
            // are assigned, because it reads them back.
            if (Properties.Settings.Default.StyleManagerStyle == eStyle.Metro)
            {
                this.InvertToolbar();
            }
        }


        /// <summary>
        /// Invertiert die Farben bzw. behält diese.
        /// </summary>
        /// <param name="source">Das Symbol, welches invertiert werden soll.</param>
        /// <returns></returns>
        public Bitmap Transform(System.Drawing.Image source)
        {
            // The result has exactly the size of the source, so the later DrawImage copies pixel
            // for pixel without scaling.
            Bitmap result = new Bitmap(source.Width, source.Height);
            Graphics g = Graphics.FromImage(result);

            // GDI+ multiplies each pixel as a row vector, so this gives R' = 1 − R, G' = 1 − G and
            // B' = 1 − B, with alpha unchanged. For example, a pixel (R 51, G 128, B 255) becomes
            // (204, 127, 0), white turns black, and transparent areas stay transparent.
            ColorMatrix colorMatrix = new ColorMatrix(new float[][] 
	        {
                    new float[] {-1,  0,  0, 0, 0},
                    new float[] {0, -1,  0, 0, 0},
                    new float[] {0,  0, -1, 0, 0},
                    new float[] {0,  0,  0, 1, 0},
                    new float[] {1,  1,  1, 0, 1}
                });
            
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(colorMatrix);
            // Source and destination rectangles both span the full width and height, so the whole
            // icon is drawn once through the matrix.
            g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
            // Only the Graphics and the attributes are released here; the returned bitmap must stay
            // alive while the button shows it.
            g.Dispose();
            attributes.Dispose();

            // The caller receives a new bitmap; the source image is left as it was.
            return result;
        }


        /// <summary>
        /// Invertiert die Toolbar.
        /// </summary>
        private void InvertToolbar()
        {
            // Each button's current image is replaced by its inverted copy. Because 1 − (1 − x) =
            // x, calling this a second time would restore the original colors.
            this.bBold.Image = this.Transform(this.bBold.Image);
            this.bUnderline.Image = this.Transform(this.bUnderline.Image);
            this.bItalic.Image = this.Transform(this.bItalic.Image);
            this.bStrikethrough.Image = this.Transform(this.bStrikethrough.Image);
            this.bAlignCenter.Image = this.Transform(this.bAlignCenter.Image);
            this.bAlignLeft.Image = this.Transform(this.bAlignLeft.Image);
            this.bAlignRight.Image = this.Transform(this.bAlignRight.Image);
            this.bTextColor.Image = this.Transform(this.bTextColor.Image);
        }
    }
}
