/*
 * Defines a panel user control that hosts other controls, passes data strings down to its child
 * controls, can paint a default background or a background image with a chosen layout, and can
 * animate its appearance through a fade setting when its visibility changes. The constructor
 * subscribes to the static MLRuntime language-change event, and the Disposed handler removes that
 * subscription. The class is also its own ICustomTypeDescriptor, so designers and property grids
 * get the standard descriptors with a fixed list of property names removed. Layout and fade
 * settings can be read and written as display strings, and the layout strings come from MultiLang.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms;
using MultiLang;
using MLRuntime;
using GExtensions;

namespace ToolboxLibrary
{
    /// <summary>
    /// ParentControlDesigner lets the panel accept and arrange child controls when it is edited in
    /// the forms designer.
    /// </summary>
    [DesignerAttribute("System.Windows.Forms.Design.ParentControlDesigner," +
    "System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class PanelControl : UserControl, ICustomTypeDescriptor
    {
        /// <summary>
        /// FadeTime and TempoAnimazione share this backing field, and it is the duration passed to
        /// the animation call in SetVisibleCore.
        /// </summary>
        private int fadeTime = 100;
        
        private ImageLayout imageLayout;
        /// <summary>
        /// When true, OnPaintBackground draws the default background across the whole client area
        /// on top of the base background.
        /// </summary>
        private bool defaultBackGround;
        /// <summary>
        /// Each instance gets a fresh Guid, which can be replaced through the Guid property.
        /// </summary>
        private Guid _Guid = Guid.NewGuid();
        private WinAPI.FadeType fadeType;
        public Guid Guid { get { return _Guid; } set { _Guid = value; } }

        private String _ControlName = String.Empty;
        private int _Numero;
        public int Numero { get { return _Numero; } set { _Numero = value; } }
        private int _Manche;
        public int Manche { get { return _Manche; } set { _Manche = value; } }
        private string _Nome;
        public string Nome { get { return _Nome; } set { _Nome = value; } }
        private string _Sesso;
        public string Sesso { get { return _Sesso; } set { _Sesso = value; } }
        private string _Categoria;
        public string Categoria { get { return _Categoria; } set { _Categoria = value; } }
        private Image _image;
        private System.ComponentModel.IContainer components;
        public PanelControl()
        {
            InitializeComponent();
            // InitializeComponent has just set Name to "PanelControl", so that is the initial
            // ControlName; later changes to Name do not update it.
            _ControlName = this.Name;
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer sends all painting
            // through OnPaintBackground and OnPaint into a back buffer, and
            // SupportsTransparentBackColor permits a transparent BackColor.
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            // Because the panel is not selectable, it does not take focus itself.
            this.SetStyle(ControlStyles.Selectable, false);
            // UpdateStyles applies the changed style bits to the window if a handle already
            // exists.
            this.UpdateStyles();
            this.AutoScaleMode = AutoScaleMode.None;
            Margin = new Padding(0);
            // The static event keeps a reference to this instance until PanelControl_Disposed
            // removes the handler.
            MLRuntime.MLRuntime.LanguageChanged +=
                new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
            this.Disposed += new EventHandler(PanelControl_Disposed);
        }
        [Browsable(true)]
        public string ControlName { get { return _ControlName; } set { _ControlName = value; } }

        [DefaultValueAttribute(WinAPI.FadeType.None)]
        [Browsable(true)]
        public WinAPI.FadeType Fade { get { return fadeType; } set { fadeType = value; } }
        [Browsable(true), DefaultValue(100)]
        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool DefaultBackGround
        {
            get { return defaultBackGround; }
            set { defaultBackGround = value; }
        }
        /// <summary>
        /// This property is an alias of FadeTime, since both read and write fadeTime, so setting
        /// one changes the other.
        /// </summary>
        [DefaultValue(100)]
        [Browsable(true)]
        public int TempoAnimazione
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        /// <summary>
        /// The same arguments go to each direct child whose exact runtime type is one of the four
        /// listed. The check uses t == typeof, so subclasses of those types and all other controls
        /// are skipped. Nested PanelControls recurse, which lets the data reach panels at every
        /// depth. A panel with no children does nothing.
        /// </summary>
        public void DataString(string data, List<string> datas, SpecialSetting specialSetting)
        {
            
            Type t;
            foreach (Control control in this.Controls)
            {
                t = control.GetType();
                if (t == typeof(DataControl))
                    (control as DataControl).DataString(data, datas, specialSetting);
                else if (t == typeof(GridControl))
                    (control as GridControl).DataString(data, datas, specialSetting);
                else if (t == typeof(VideoControl))
                    (control as VideoControl).DataString(data, datas, specialSetting);
                else if (t == typeof(PanelControl))
                    (control as PanelControl).DataString(data, datas, specialSetting);
            }
        }

        /// <summary>
        /// This method returns an empty string for every panel.
        /// </summary>
        public string GetStringToSend()
        {
            return string.Empty;
        }

        /// <summary>
        /// Any layout other than Stretch or Zoom, for example Tile or Center, yields the "Normale"
        /// text.
        /// </summary>
        public string GetImageLayoutString()
        {
            if (imageLayout == ImageLayout.Stretch)
                return MultiLang.ml.ml_string(73, "Stretch");
            else if (imageLayout == ImageLayout.Zoom)
                return MultiLang.ml.ml_string(74, "Zoom");
            else return MultiLang.ml.ml_string(75, "Normale");
        }

        /// <summary>
        /// The text is compared with the localized strings for the current language, as produced by
        /// GetImageLayoutString. Any other text, including a name from another language, sets
        /// ImageLayout.None. For example, Tile becomes "Normale" and then None after a round trip.
        /// </summary>
        public void SetImageLayoutFromString(string layout)
        {
            if(layout == MultiLang.ml.ml_string(73, "Stretch"))
                
            ImageLayout = ImageLayout.Stretch;
            else if(layout == MultiLang.ml.ml_string(74, "Zoom"))
            ImageLayout = ImageLayout.Zoom;
            else
            ImageLayout = ImageLayout.None;
            // Refresh after Invalidate repaints at once instead of waiting for the next paint
            // message.
            this.Invalidate();
            this.Refresh();
        } 
        public Image Image {
            get { return _image; }
            set
            {
                // _image and BackgroundImage receive the same value, but the getter returns only
                // _image and does not reflect later direct changes to BackgroundImage.
                this.BackgroundImage = _image = value;
            } }
        public ImageLayout ImageLayout{
            get { return imageLayout; }
            set {
                // This keeps the field and BackgroundImageLayout in step, and the field is what
                // GetImageLayoutString reads.
                this.BackgroundImageLayout = imageLayout = value;
                this.Invalidate();
            }
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            Graphics g = pevent.Graphics;
            // The base background is painted first, so the default background is drawn over it
            // from 0,0 across the client rectangle.
            if (defaultBackGround)
                g.DrawBackground(0, 0, ClientRectangle.Width, ClientRectangle.Height);
        }
        
        protected override void SetVisibleCore(bool value)
        {
            // A zero flag for this fade type and direction means no animation, so only the base
            // visibility change runs. Reading Handle creates the window handle if none exists yet.
            if (WinAPI.GetFadeFlag(fadeType, value) != 0)
            {
                WinAPI.AnimateWindow(this.Handle, fadeTime, WinAPI.GetFadeFlag(fadeType, value));
            }
            // This line runs after the animation call returns, so the base visibility is applied
            // last.
            base.SetVisibleCore(value);
        }
        public void SetFadeFromString(string fade)
        {
            // fadeType is passed by ref so that WinAPI can set it from the parsed string.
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

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// A new collection is returned because the incoming one is read-only. Every descriptor
        /// whose Name is in the list is dropped, and the rest keep their original order. Listed
        /// names this control lacks, such as form-only properties, simply match nothing.
        /// </summary>
        private System.ComponentModel.PropertyDescriptorCollection
          FilterProperties(
            System.ComponentModel.PropertyDescriptorCollection pdc)
          {
        // The incoming collection is read-only, so you have to 
        // create a new one.  Try to create the new collection by 
        // passing the filtered members to the constructor.

                ArrayList names = new ArrayList();
                // Each entry is trimmed before it is added, so the comparison uses the bare
                // property name without the padding spaces and tabs.
                foreach (string name in new string[] { 
                        "AcceptButton 			     ", 
                        "AccessibleDescription 		     ",
                        "AccessibleName 		     ",
                        "AccessibleRole 		     ",
                        "AllowDrop 			     ",
                        "Anchor 			     ",
                        "AutoScaleMode 			     ",
                        "AutoScroll 			     ",
                        "AutoScrollMargin 		     ",
                        "AutoScrollMinSize 		     ",
                        "AutoValidate 			     ",
                        "BackgroundImage 		     ",
                        "BackgroundImageLayout 		     ",
                        "CancelButton 			     ",
                        "CausesValidation 		     ",
                        "ContextMenuStrip 		     ",
                        "ControlBox 			     ",
                        "Cursor 			     ",
                        "DataBindings 			     ",
                        "DoubleBuffered 		     ",
                        "Enabled 			     ",
                        "FlatStyle 			     ",
                        "FormBorderStyle 		     ",
                        "HelpButton 			     ",
                        "Icon 				     ",
                        "ImeMode 			     ",
                        "IsMdiContainer 		     ",
                        "KeyPreview 			     ",
                        "Locked 			     ",
                        "MainMenuStrip 			     ",
                        "MaximizeBox 			     ",
                        "MaximumSize 			     ",
                        "MinimizeBox 			     ",
                        "MinimumSize 			     ",
                        "Name 				     ",
                        "Padding 			     ",
                        "RightToLeft 			     ",
                        "RightToLeftLayout 		     ",
                        "ShowIcon 			     ",
                        "ShowInTaskbar 			     ",
                        "SizeGripStyle 			     ",
                        "StartPosition 			     ",
                        "TabIndex 			     ",
                        "TabIndex 			     ",
                        "Tag 				     ",
                        "TopMost 			     ",
                        "UseMnemonic 			     ",
                        "UseWaitCursor 			     ",
                        "WindowState 			     "
                                      }) { names.Add(name.Trim()); };
                System.ComponentModel.PropertyDescriptorCollection pdcNew =
                      new System.ComponentModel.PropertyDescriptorCollection(
                        new System.ComponentModel.PropertyDescriptor[0]);

                foreach (System.ComponentModel.PropertyDescriptor pd in pdc)
                {
                    if (!names.Contains(pd.Name))
                        pdcNew.Add(pd);

                }
                return pdcNew;
        }


        public TypeConverter GetConverter()
        {
            // Passing true (noCustomTypeDesc) makes TypeDescriptor bypass this
            // ICustomTypeDescriptor implementation, which would otherwise call back into these
            // methods and recurse.
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        System.ComponentModel.EventDescriptorCollection
            ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Every property is reported as owned by this control, so the property grid reads and
        /// writes values on this instance.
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
        /// Attribute-filtered requests pass through the same name filter as the parameterless
        /// overload.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(
                   Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection baseProperties =
            TypeDescriptor.GetProperties(this, attributes, true);

            return this.FilterProperties(baseProperties);
        
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            System.ComponentModel.PropertyDescriptorCollection baseProperties =
            TypeDescriptor.GetProperties(this, true);

            return this.FilterProperties(baseProperties);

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
        /// <summary>
        /// This method is a no-op hook run on each LanguageChanged event, and subclasses override
        /// it to refresh localized text.
        /// </summary>
        protected virtual void ml_UpdateControls() { }
        public void PanelControl_Disposed(object sender, EventArgs e)
        {
            // Removing a newly built delegate works because delegate equality compares target and
            // method, so it matches the handler added in the constructor.
            MLRuntime.MLRuntime.LanguageChanged -=
            new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the managed dispose path and only when it is not
            // null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resources for "$this" are applied first, and then AutoScaleMode and Name are set, so
        /// those two values override any resource values. Layout stays suspended throughout to
        /// avoid repeated layout passes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(PanelControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "PanelControl";
            this.ResumeLayout(false);
        }
    }
}
