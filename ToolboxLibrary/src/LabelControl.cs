/*
 * Provides a Label that paints itself. The background step draws an optional image in one of three
 * layouts and an optional default background. The paint step draws Prefix, Text and Suffix using
 * the alignment from TextAlign, and can shorten the result with a trailing dot so it fits the
 * width. Property setters store a field and invalidate, so the next paint reads the current
 * values. Showing or hiding can first run a window animation chosen by Fade and FadeTime, and the
 * ICustomTypeDescriptor members pass property queries through FilterProperties, which removes a
 * fixed list of names from what property grids show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GExtensions;
using MultiLang;
using System.Collections;
using System.Drawing.Text;

namespace ToolboxLibrary
{
    public partial class LabelControl : Label, ICustomTypeDescriptor
    {
        /// <summary>
        /// Sets up custom painting and default look; the ControlStyles set here are what make
        /// OnPaintBackground and OnPaint below do all the drawing.
        /// </summary>
        public LabelControl()
        {
            InitializeComponent();

            // UserPaint hands text drawing to OnPaint, and double buffering with
            // AllPaintingInWmPaint avoids flicker when the image and the text are drawn in two
            // steps.
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor | 
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.OptimizedDoubleBuffer, true);

            // Not selectable, so the label never takes keyboard focus.
            this.SetStyle(ControlStyles.Selectable, false);

            // Applies the style bits just set to the control.
            this.UpdateStyles();

            // Copies whatever Name holds at construction time; later changes to Name are not
            // carried into Text or ControlName.
            Text = Name;
            _ControlName = Name;

            // Replaces the inherited font, so the paint code and Trim measure with 8 pt Arial
            // unless Font is set again.
            Font = new Font("Arial", 8);
            Margin = new Padding(0);

        }

        #region Variables
        /// <summary>
        /// Read by OnPaintBackground; Stretch and Zoom scale the image, and every other value draws
        /// it unscaled at the top-left corner.
        /// </summary>
        private ImageLayout imageLayout;
        /// <summary>
        /// Backs the overridden TextAlign; OnPaint reads this field rather than the base Label
        /// value.
        /// </summary>
        private ContentAlignment textAlign = ContentAlignment.MiddleLeft;
        private bool defaultBackGround;
        private WinAPI.FadeType fadeType;
        /// <summary>
        /// Milliseconds passed to the window animation; shared by FadeTime and TempoAnimazione, so
        /// setting either changes both.
        /// </summary>
        private int fadeTime = 100;
        private string _ControlName = string.Empty;
        private string _Prefix = string.Empty;
        private string _Suffix = string.Empty;
        /// <summary>
        /// When true, OnPaint shortens left-to-right text to the client width through Trim.
        /// </summary>
        private bool _trimString;
        #endregion Variables

        #region Properties

        [Browsable(true)]
        public string ControlName
        {
            set { _ControlName = value; }
            get
            {
                return _ControlName;
            }
        }

        [System.ComponentModel.DefaultValue(WinAPI.FadeType.None), Browsable(true)]
        public WinAPI.FadeType Fade
        {
            get { return fadeType; }
            set { fadeType = value; }
        }

        [System.ComponentModel.DefaultValue(100), Browsable(true)]
        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid reload every property after this one
        /// changes.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Browsable(true)]
        public bool DefaultBackGround
        {
            get { return defaultBackGround; }
            set { defaultBackGround = value; }
        }

        /// <summary>
        /// Same storage as FadeTime, exposed under a second name.
        /// </summary>
        [System.ComponentModel.DefaultValue(100)]
        [Browsable(true)]
        public int TempoAnimazione
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        [System.ComponentModel.DefaultValue(ContentAlignment.MiddleLeft)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Browsable(true)]
        public override ContentAlignment TextAlign
        {
            get { return textAlign; }
            // Invalidate is needed because the base setter is not called, so nothing else would
            // trigger a repaint.
            set
            {
                textAlign = value;
                Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Browsable(true)]
        public string Prefix
        {
            get { return _Prefix; }
            // Refresh after Invalidate repaints at once instead of waiting for the next paint
            // message.
            set
            {
                _Prefix = value;
                Invalidate();
                this.Refresh();
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Browsable(true)]
        public string Suffix
        {
            get { return _Suffix; }
            set
            {
                _Suffix = value;
                Invalidate();
                this.Refresh();
            }
        }

        [System.ComponentModel.DefaultValue(false)]        
        [Browsable(true)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public bool TrimString
        {
            get { return _trimString; }
            set
            {
                _trimString = value;
                Invalidate();
                this.Refresh();
            }
        }
        #endregion Properties

        #region Image Layout Methods
        /// <summary>
        /// Return ImageLayout as string.
        /// </summary>
        /// <returns>Returns the ImageLayout value as a string.</returns>
        public string GetImageLayoutString()
        {
            // The three strings here must match the ones compared in SetImageLayoutFromString, so
            // the two methods round-trip; None, Tile and Center all come back as the third string.
            if (imageLayout == ImageLayout.Stretch)
                return ml.ml_string(73, "Stretch");

            else if (imageLayout == ImageLayout.Zoom)
                return ml.ml_string(74, "Zoom");

            else
                return ml.ml_string(75, "Normale");
        }

        /// <summary>
        /// Set ImageLayout from string.
        /// </summary>
        /// <param name="layout">Layout as a string.</param>
        public void SetImageLayoutFromString(string layout)
        {
            // Any string that matches neither of the first two, including null, sets the layout to
            // None.
            if (layout == ml.ml_string(73, "Stretch"))
                ImageLayout = ImageLayout.Stretch;
            else if (layout == ml.ml_string(74, "Zoom"))
                ImageLayout = ImageLayout.Zoom;
            else
                ImageLayout = ImageLayout.None;

            Invalidate();
            this.Refresh();
        }

        /// <summary>
        /// Gets or sets the manner in which the image in the form is displayed.
        /// </summary>
        public ImageLayout ImageLayout
        {
            get { return imageLayout; }
            set
            {
                imageLayout = value;
                Invalidate();
            }
        }
        #endregion Image Layout Methods
        /// <summary>
        /// Draws the base background first, then the image, then the default background, in that
        /// order.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            Graphics g = pevent.Graphics;

            //Draw Image if any
            if (Image != null)
            {
                // Stretch ignores the aspect ratio and fills the whole control.
                if (imageLayout == ImageLayout.Stretch)
                {
                    g.DrawImage(Image, 0, 0, Width, Height);
                }
                else if (imageLayout == ImageLayout.Zoom)
                {
                    // Zoom keeps the aspect ratio by using the smaller of the two scale factors
                    // and centring along the other axis. For a 200x100 control with a 100x100
                    // image, zx is 2 and zy is 1, so the else branch draws a 100x100 image at x =
                    // (200 - 100) / 2 = 50.
                    double zx = (double)Width / Image.Width;
                    double zy = (double)Height / Image.Height;

                    // When zx is smaller, the width limits the size, so the image spans the full
                    // width and is centred vertically.
                    if (zx < zy)
                        g.DrawImage(Image, 0, (float)(Height - Image.Height * zx) / 2, Width, (float)(Image.Height * zx));
                    else
                        g.DrawImage(Image, (float)(Width - Image.Width * zy) / 2, 0, (float)(Image.Width * zy), Height);

                }
                else
                    g.DrawImage(Image, 0, 0);
            }

            //Draw defaultBackground
            if (defaultBackGround)
                GraphicsExtension.DrawBackground(g, 0, 0, ClientRectangle.Width, ClientRectangle.Height);



        }

        /// <summary>
        /// Builds the display string and draws it inside the client rectangle with a StringFormat
        /// derived from TextAlign and RightToLeft.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {


            Graphics g = e.Graphics;
            // Anti-aliased grid-fit hinting applies to both the drawing and the MeasureString
            // calls in Trim, because they share this Graphics.
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            // NoWrap keeps the text on one line, which is what Trim assumes when it measures a
            // single width.
            StringFormatFlags sflags = StringFormatFlags.FitBlackBox |
                StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;

            // Clones the shared GenericTypographic instance so that changing its flags does not
            // affect other users; the clone is disposed at the end.
            StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
            sf.FormatFlags |= sflags;

            Rectangle tr = ClientRectangle;
            // With the default background, the text area loses 6 pixels on each side; a 200-wide
            // client rectangle becomes x = 6, width 188.
            if (defaultBackGround)
                tr.Inflate(-6, 0);

            // The column of TextAlign picks horizontal alignment: Center for the center values,
            // Near for the left values, Far for the right values.
            if (textAlign == ContentAlignment.MiddleCenter ||
                textAlign == ContentAlignment.BottomCenter ||
                textAlign == ContentAlignment.TopCenter)
                sf.Alignment = StringAlignment.Center;
            else if (textAlign == ContentAlignment.MiddleLeft ||
                textAlign == ContentAlignment.BottomLeft ||
                textAlign == ContentAlignment.TopLeft)
                sf.Alignment = StringAlignment.Near;
            else
                sf.Alignment = StringAlignment.Far;

            // The row of TextAlign picks vertical alignment in the same way: Center for middle,
            // Near for top, Far for bottom.
            if (textAlign == ContentAlignment.MiddleCenter ||
                textAlign == ContentAlignment.MiddleLeft ||
                textAlign == ContentAlignment.MiddleRight)
                sf.LineAlignment = StringAlignment.Center;
            else if (textAlign == ContentAlignment.TopCenter ||
                textAlign == ContentAlignment.TopLeft ||
                textAlign == ContentAlignment.TopRight)
                sf.LineAlignment = StringAlignment.Near;
            else
                sf.LineAlignment = StringAlignment.Far;


            // Right-to-left text is drawn reversed with no trimming, and the Trim step below is
            // skipped.
            if (RightToLeft == RightToLeft.Yes)
            {
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft | StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.None;
            }

            // Prefix is always shown, but Suffix only when Text has non-whitespace content. With
            // Prefix "€ ", Text "" and Suffix " kg", only "€ " is drawn.
            string finalString = Prefix + Text + (Text.Trim() != string.Empty ? Suffix : string.Empty);

            // Trim is given the full client width, not the narrower text rectangle used for
            // drawing.
            if (RightToLeft == RightToLeft.No && _trimString)
                finalString = Trim(finalString, this.Font, this.ClientSize.Width, g);

            using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(finalString, Font, foreBrush, tr, sf);
            sf.Dispose();
        }

        /// <summary>
        /// Override that applies the fade type animation to the control when its visibility changes.
        /// </summary>
        /// <param name="value">New value to get the flags for fade animation.</param>
        protected override void SetVisibleCore(bool value)
        {
            //Apply animation if any
            if (WinAPI.GetFadeFlag(fadeType, value) != 0)
                WinAPI.AnimateWindow(Handle, fadeTime, WinAPI.GetFadeFlag(fadeType, value));
            //Let control do its default stuff
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// Set FadeType from string.
        /// </summary>
        /// <param name="fade">Fade as a string.</param>
        public void SetFadeFromString(string fade)
        {
            WinAPI.SetFadeFromString(fade, ref fadeType);
        }

        /// <summary>
        /// Return FadeType as string.
        /// </summary>
        /// <returns>Returns the FadeType value as a string.</returns>

        public string GetFadeString()
        {
            return WinAPI.GetFadeString(fadeType);
        }
        /// <summary>
        /// Returns all the possiblle FadeType values.
        /// </summary>
        /// <returns>Returns the all possiblle FadeType values as a string.</returns>
        public string GetAllFadeString()
        {
            return WinAPI.GetAllFadeString();
        }

        /// <summary>
        /// Cuts characters from the end and appends '.' until the measured width is at most
        /// maxSizeInPixels. Each pass drops one more character, but the first pass already removes
        /// two. For example, "Hello" becomes "Hel.", then "He.", then "H.", then ".".
        /// </summary>
        public string Trim(string text, Font font, int maxSizeInPixels, Graphics g)
        {
            // A width of zero returns the text unchanged instead of shortening it all the way
            // down.
            if (maxSizeInPixels == 0) return text;

            string passedText = text;

            float length = g.MeasureString(passedText, font).Width;
            int index = passedText.Length - 1;

            // The index > 0 condition stops the loop at "." when even very short text is still too
            // wide, so Substring never gets a negative length.
            while (length > maxSizeInPixels && index > 0)
            {
                passedText = passedText.Substring(0, --index) + '.';
                length = g.MeasureString(passedText, font).Width;
            }
            return passedText;
        }

        #region ICustomTypeDescriptor Members
        /// <summary>
        /// Filters properties for custom controls
        /// </summary> 
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
        {
            // Returns a new collection that holds every descriptor from pdc except those whose
            // Name is in the list below; the input collection is left as is.
            ArrayList hiddenNames = new ArrayList();
            // Entries carry trailing spaces that are removed before matching; names the control
            // does not have simply never match.
            string[] hideProperty = 
	              {  
	                    "AcceptButton        ",
                        "AccessibleDescription           ",
	                    "AccessibleName           ",
                        "AccessibleRole           ",
                        "AllowDrop        ",
                        "Anchor            ",
	                    "AutoScaleMode         ",
	                    "AutoScroll         ",
	                    "AutoScrollMargin          ",
	                    "AutoScrollMinSize         ",
	                    "AutoValidate         ",
	                    "BackgroundImage        ",
	                    "BackgroundImageLayout       ",
	                    "CancelButton         ", 
	                    "CausesValidation         ",
	                    "ContextMenuStrip          ",
	                    "ControlBox          ",
	                    "Cursor          ",
	                    "DataBindings         ",          
	                    "DoubleBuffered         ",
	                    "Enabled         ",
	                    "FlatStyle          ",   
	                    "FormBorderStyle          ",
	                    "HelpButton         ",              
	                    "Icon           ",
	                    "ImeMode          ",
	                    "IsMdiContainer         ",
	                    "KeyPreview         ",
	                    "Locked         ",
	                    "MainMenuStrip         ",
	                    "MaximizeBox          ",
	                    "MaximumSize         ",
	                    "MinimizeBox          ",
	                    "MinimumSize           ",
	                    "Name           ",
	                    "Padding          ",
	                    "RightToLeftLayout         ",
	                    "ShowIcon         ",
	                    "ShowInTaskbar         ",
	                    "SizeGripStyle         ",
	                    "StartPosition         ",                                                                                        
	                    "TabIndex        ",
	                    "TabIndex         ",
	                    "Tag         ",
	                    "TopMost         ",
	                    "UseMnemonic         ",
	                    "UseWaitCursor         ",
	                    "WindowState         ",
            };


            //First Add to the Arraylist the properties you want to hide            
            foreach (string h in hideProperty)
            {
                // Trimming is required because PropertyDescriptor.Name has no padding, and an
                // untrimmed entry would never match.
                hiddenNames.Add(h.Trim());
            }

            //Then Remove all propteries
            PropertyDescriptorCollection pdc1 = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            foreach (PropertyDescriptor p in pdc)
            {
                // The match is exact and case-sensitive, using string equality through
                // ArrayList.Contains.
                if (!hiddenNames.Contains(p.Name))
                {
                    pdc1.Add(p);
                }
            }
            return pdc1;
        }

        /// <summary>
        /// Passing true for noCustomTypeDesc makes TypeDescriptor skip this class's own descriptor.
        /// Without it, each of these members would call back into itself without end.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every property is owned by the control itself; the filter hides properties but never
            // redirects them.
            return this;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Both GetProperties overloads go through FilterProperties, so property grids see the
        /// reduced set whether or not attributes are given.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
            return FilterProperties(pdc);
        }

        /// <summary>
        /// The explicit overload without attributes follows the same filtering path as the one
        /// above.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, true);
            return FilterProperties(pdc);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
        #endregion ICustomTypeDescriptor Members  
    }
}
