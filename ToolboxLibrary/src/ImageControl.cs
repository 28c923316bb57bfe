/*
 * Displays an image, including animated ones, on a user-painted PictureBox subclass that scales
 * the picture by its BackgroundImageLayout and can animate showing and hiding through WinAPI
 * fades. The Image setter stores a private clone and registers it with ImageAnimator. The
 * animator's callback advances frames and invalidates, and OnPaintBackground then draws the
 * current frame; all three share imageLock. Layout and fade settings convert to and from localized
 * strings. Through ICustomTypeDescriptor the control hides a fixed list of properties from
 * designers and property grids, and a separate comparer orders property descriptors by display
 * name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ToolboxLibrary
{
    /// <summary>
    /// Orders PropertyDescriptor objects by DisplayName, putting a null name before any non-null
    /// one and treating two null names as equal; arguments that are not PropertyDescriptor make the
    /// casts throw.
    /// </summary>
    class GridControlPropertyComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            PropertyDescriptor px, py;
            int retVal = 0;

            px = (PropertyDescriptor)x;
            py = (PropertyDescriptor)y;

            // Compare DisplayNames.
            // null goes first.
            if (px.DisplayName == null && py.DisplayName == null)
            {
                retVal = 0;
            }
            else
            {
                if (px.DisplayName == null)
                {
                    retVal = -1;
                }
                else
                {
                    if (py.DisplayName == null)
                    {
                        retVal = 1;
                    }
                    else
                    {
                        // Both names are non-null here, so string.CompareTo gives a
                        // culture-sensitive order; for example "Anchor" against "Text" returns a
                        // negative value.
                        retVal = px.DisplayName.CompareTo(py.DisplayName);
                    }
                }
            }


            return retVal;
        }
    }
    public class ImageControl : PictureBox, ICustomTypeDescriptor
    {
        public ImageControl()
        {
            // Creates the components container that Dispose later releases.
            InitializeComponent();

            // Name is copied only once, here, so renaming the control later does not change
            // ControlName unless it is set explicitly.
            _ControlName = this.Name;

            // Set form styles
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the flags just set, so painting goes through this class's OnPaintBackground
            // with double buffering, which keeps frame-by-frame redraws from flickering.
            this.UpdateStyles();

            this.Font = new Font("Arial", 8.0f);

            // Set default back ground
            this.BackgroundImage = global::Toolbox.Resource.grid_background;

            // One delegate instance is reused for every Animate and StopAnimate call on the stored
            // clone.
            onFrameChange = new EventHandler(OnFrameChanged);
            // Guards the image field across the setter, the painting code and the animator
            // callback, which ImageAnimator raises from its own thread.
            imageLock = new Object();

            this.Margin = new Padding(0);

        }

        string _ControlName = string.Empty;

        [Browsable(true)]
        public string ControlName
        {
            get { return _ControlName; }
            set { _ControlName = value; }
        }

        /// <summary>
        /// Returns the MultiLang.ml.ml_string result for index 73 or 74 for Stretch or Zoom; every
        /// other layout, such as Tile or Center, returns the index-75 string.
        /// </summary>
        public string GetImageLayoutString()
        {
            if (this.BackgroundImageLayout == System.Windows.Forms.ImageLayout.Stretch)
                return MultiLang.ml.ml_string(73, "Stretch");
            else if (this.BackgroundImageLayout == System.Windows.Forms.ImageLayout.Zoom)
                return MultiLang.ml.ml_string(74, "Zoom");
            else
                return MultiLang.ml.ml_string(75, "Normale");
        }

        /// <summary>
        /// Matches layout exactly and case-sensitively against the same ml_string results; anything
        /// else, including null, selects ImageLayout.None, so a Tile or Center layout becomes None
        /// after a round trip through GetImageLayoutString. Refresh repaints at once with the new
        /// layout.
        /// </summary>
        public void SetImageLayoutFromString(string layout)
        {
            if (layout == MultiLang.ml.ml_string(73, "Stretch"))
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            else if (layout == MultiLang.ml.ml_string(74, "Zoom"))
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            else
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Refresh();
        }

        /// <summary>
        /// Holds a clone that belongs to this control; the caller keeps ownership of the Image it
        /// passed in.
        /// </summary>
        Image image;
        EventHandler onFrameChange;
        Object imageLock;

        /// <summary>
        /// Get/Set Image object to the control
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image Image
        {
            // Reading also takes the lock, so a read never sees the field halfway through a swap.
            get { lock (imageLock) { return image; } }

            set
            {
                // The whole swap happens under the lock, so painting and the frame callback, which
                // also lock, wait until the old clone is released and the new one is in place.
                lock (imageLock)
                {
                    // The previous clone leaves the animator and is released.
                    if (this.image != null)
                    {
                        ImageAnimator.StopAnimate(this.image, onFrameChange);
                        this.image.Dispose();
                    }

                    // A null value only clears the field and repaints; nothing is registered with
                    // the animator.
                    if (value == null)
                    {
                        this.image = null;
                        Invalidate();
                        return;
                    }

                    // Clone and remember the image to be displayed
                    this.image = (Image)value.Clone();

                    // Animate the remembered image
                    ImageAnimator.Animate(this.image, onFrameChange);
                    // Shows the new image on the next paint.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// base.OnPaintBackground is not called, so this method draws only BackColor over the
        /// client area and then the Image, placed according to BackgroundImageLayout.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
            Graphics g = e.Graphics;

            // The Image getter locks each time it is read; C# locks are re-entrant, so the getter
            // calls inside the block below do not deadlock.
            if (Image != null)
            {
                lock (imageLock)
                {

                    if (this.BackgroundImageLayout == ImageLayout.Stretch)
                    {
                        // Stretch fills the whole control and ignores the image's aspect ratio.
                        g.DrawImage(Image, 0, 0, this.Width, this.Height);
                    }
                    else if (this.BackgroundImageLayout == ImageLayout.Zoom)
                    {
                        // Zoom keeps the aspect ratio by using the smaller scale factor. For a
                        // 200x100 control and a 400x100 image, zoomX is 0.5 and zoomY is 1.0. The
                        // first branch then draws the image 200 wide and 50 high with a top offset
                        // of (100 - 50) / 2 = 25.
                        double zoomX = (double)this.Width / Image.Width;
                        double zoomY = (double)this.Height / Image.Height;

                        if (zoomX < zoomY)
                        {
                            g.DrawImage(Image, 0, (float)(this.Height - Image.Height * zoomX)/2.0f, this.Width, (float)(Image.Height * zoomX));
                        }
                        else
                        {
                            // Height limits the scale here, so the image fills the full height and
                            // is centred horizontally.
                            g.DrawImage(Image, (float)(this.Width - Image.Width * zoomY)/2.0f, 0, (float)(Image.Width * zoomY), this.Height);
                        }
                    }
                    else
                    {
                        // Any other layout draws the image at its own size from the top-left
                        // corner.
                        g.DrawImage(Image, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// UpdateFrames moves the image to its current frame under the lock shared with painting,
        /// and Invalidate then queues a repaint that draws that frame.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            // Make the next frame ready for rendering, under the lock that painting holds
            lock (imageLock)
            {
                ImageAnimator.UpdateFrames(image);
            }

            // Show the new frame to the user
            Invalidate();
        }

        /// <summary>
        /// The fade style combines with the target visibility in WinAPI.GetFadeFlag to choose the
        /// animation flag used in SetVisibleCore.
        /// </summary>
        WinAPI.FadeType fadeType = WinAPI.FadeType.None;

        [DefaultValue(WinAPI.FadeType.None)]
        [Browsable(true)]
        public WinAPI.FadeType Fade
        {
            get { return fadeType; }
            set { fadeType = value;}
        }

        /// <summary>
        /// Passed unchanged as the duration argument of WinAPI.AnimateWindow; the setter accepts
        /// any int.
        /// </summary>
        int fadeTime = 100;

        [DefaultValue(100)]
        [Browsable(true)]
        public int FadeTime
        {
            get
            {
                return fadeTime;
            }
            set
            {
                fadeTime = value;
            }
        }
        /// <summary>
        /// A nonzero flag runs AnimateWindow on this control's handle before the base call changes
        /// visibility, and a zero flag skips animation. Reading Handle creates the window handle if
        /// it does not exist yet.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (WinAPI.GetFadeFlag(fadeType, value) != 0)
            {
                WinAPI.AnimateWindow(this.Handle, fadeTime, WinAPI.GetFadeFlag(fadeType, value));
            }
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// WinAPI.SetFadeFromString receives fadeType by ref and may overwrite it directly.
        /// </summary>
        public void SetFadeFromString(string fade)
        {
            WinAPI.SetFadeFromString(fade, ref fadeType);
        }

        public string GetFadeString()
        {
            return WinAPI.GetFadeString(fadeType);
        }

        public string GetAllFadeString()
        {
            return WinAPI.GetAllFadeString();
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// Hides properties by exact, case-sensitive match on PropertyDescriptor.Name, not
        /// DisplayName. Listed names that this control does not have match nothing, and the kept
        /// descriptors stay in their original order.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
        {
            ArrayList hiddenNames = new ArrayList();

            string[] names = {
                                  "AcceptButton \t\t\t     ",
                                  "AccessibleDescription \t\t     ",
                                  "AccessibleName \t\t     ",
                                  "AccessibleRole \t\t     ",
                                  "AllowDrop \t\t\t     ",
                                  "Anchor \t\t\t     ",
                                  "AutoScaleMode \t\t\t     ",
                                  "AutoScroll \t\t\t     ",
                                  "AutoScrollMargin \t\t     ",
                                  "AutoScrollMinSize \t\t     ",
                                  "AutoValidate \t\t\t     ",
                                  "CancelButton \t\t\t     ",
                                  "CausesValidation \t\t     ",
                                  "ContextMenuStrip \t\t     ",
                                  "ControlBox \t\t\t     ",
                                  "Cursor \t\t\t     ",
                                  "DataBindings \t\t\t     ",
                                  "DoubleBuffered \t\t     ",
                                  "Enabled \t\t\t     ",
                                  "FormBorderStyle \t\t     ",
                                  "HelpButton \t\t\t     ",

                                  "Icon \t\t\t\t     ",
                                  "ImeMode \t\t\t     ",
                                  "IsMdiContainer \t\t     ",
                                  "KeyPreview \t\t\t     ",
                                  "Locked \t\t\t     ",
                                  "MainMenuStrip \t\t\t     ",
                                  "MaximizeBox \t\t\t     ",
                                  "MaximumSize \t\t\t     ",
                                  "MinimizeBox \t\t\t     ",
                                  "MinimumSize \t\t\t     ",
                                  "Name \t\t\t\t     ",
                                  "Padding \t\t\t     ",
                                  "RightToLeft \t\t\t     ",
                                  "RightToLeftLayout \t\t     ",
                                  "ShowIcon \t\t\t     ",
                                  "ShowInTaskbar \t\t\t     ",
                                  "SizeGripStyle \t\t\t     ",
                                  "StartPosition \t\t\t     ",
                                  "TabIndex \t\t\t     ",
                                  "TabIndex \t\t\t     ",
                                  "Tag \t\t\t\t     ",
                                  "Text \t\t\t\t     ",
                                  "TopMost \t\t\t     ",
                                  "UseWaitCursor \t\t\t     ",
                                  "WindowState \t\t\t     "                                  
                             };


            foreach (String s in names)
            {
                // Trim strips the tab and space padding from each entry so it can equal a real
                // property name such as "Name".
                hiddenNames.Add(s.Trim());
            }
            
            // Built from an empty array, this collection is not read-only, so Add can fill it.
            PropertyDescriptorCollection filteredPdc = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            
            foreach (PropertyDescriptor pd in pdc)
            {
                if (!hiddenNames.Contains(pd.Name))
                    filteredPdc.Add(pd);
            }
            
            return filteredPdc;
        }

        /// <summary>
        /// Each TypeDescriptor call here passes true so it skips this class's own
        /// ICustomTypeDescriptor methods; otherwise these methods would call back into themselves.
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

        /// <summary>
        /// Property values are read and written on the control itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Both GetProperties overloads return the collection after FilterProperties, so callers
        /// see the same hidden set with or without attribute filters.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
             PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
             return this.FilterProperties(pdc);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, true);
            return this.FilterProperties(pdc);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public System.ComponentModel.EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        #endregion

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether disposing is true or false, so the PictureBox's own cleanup always
            // takes place.
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
