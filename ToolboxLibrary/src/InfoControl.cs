using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

using System.Windows.Forms;
using System.Windows.Forms.Design;
using MultiLang;
using GExtensions;
using MLRuntime;

namespace ToolboxLibrary
{
    /// <summary>
    /// ParentControlDesigner lets child controls be dropped into this control in the designer.
    /// DataString hands messages on to those children.
    /// </summary>
    [DesignerAttribute(typeof(System.Windows.Forms.Design.ParentControlDesigner), typeof(System.ComponentModel.Design.IDesigner))]
    public class InfoControl : System.Windows.Forms.UserControl, System.ComponentModel.ICustomTypeDescriptor
    {
        /// <summary>
        /// Each instance gets a new Guid. DataString only accepts messages that begin with
        /// "$STARTXB" followed by this Guid in its default lowercase, hyphenated form, so the
        /// sender and this control must carry the same value.
        /// </summary>
        System.Guid _Guid = System.Guid.NewGuid();
        public System.Guid Guid { get { return _Guid; } set { _Guid = value; } }
        ImageLayout imageLayout;
        bool defaultBackGround = false;
        private WinAPI.FadeType fadeType = WinAPI.FadeType.None;
        /// <summary>
        /// This one field backs both FadeTime and TempoAnimazione. Setting either property changes
        /// the other.
        /// </summary>
        private int fadeTime = 100;
        private int _Numero = 0;
        public int Numero { get { return _Numero; } set { _Numero = value; } }
        private int _Manche = 0;
        public int Manche { get { return _Manche; } set { _Manche = value; } }
        private string _Nome;
        public string Nome { get { return _Nome; } set { _Nome = value; } }
        private string _Sesso;
        public string Sesso { get { return _Sesso; } set { _Sesso = value; } }
        private string _Categoria;
        public string Categoria { get { return _Categoria; } set { _Categoria = value; } }
        // Campo per ottenere il nome originale del controllo
        private string _ControlName = string.Empty;
        private System.ComponentModel.IContainer components;
        public InfoControl()
        {
            InitializeComponent();
            // InitializeComponent has just set Name to "InfoControl", so ControlName starts as
            // that. Name itself is hidden from the property grid, which leaves ControlName as the
            // editable copy.
            _ControlName = this.Name;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Not selectable, so the control never takes focus.
            this.SetStyle(ControlStyles.Selectable, false);
            this.UpdateStyles();
            this.BackgroundImageLayout = ImageLayout.None;
            this.AutoScaleMode = AutoScaleMode.None;
            this.Margin = new Padding(0);
            // This is a static event, so it holds a reference to the control until the Disposed
            // handler removes it.
            MLRuntime.MLRuntime.LanguageChanged += new MLRuntime.MLRuntime.LanguageChangedDelegate(this.ml_UpdateControls);
            this.Disposed += this.InfoControl_Disposed;
        }



        #region Properties
        [BrowsableAttribute(true)]
        public string ControlName
        {
            get { return _ControlName; }
            set { _ControlName = value; }
        }

        [BrowsableAttribute(true), DefaultValue(WinAPI.FadeType.None)]
        public WinAPI.FadeType Fade
        {
            get { return fadeType; }
            set
            {
                fadeType = value;
            }
        }


        [BrowsableAttribute(true), DefaultValue(100)]
        public int FadeTime
        {
            get { return fadeTime; }
            set
            {
                fadeTime = value;
            }
        }



        [BrowsableAttribute(true), DefaultValue(false), RefreshPropertiesAttribute(RefreshProperties.All)]
        public bool DefaultBackGround
        {
            get { return defaultBackGround; }
            set { defaultBackGround = value; }
        }


        /// <summary>
        /// This is a second name for FadeTime over the same field. Its DefaultValue must stay 100,
        /// the field's initial value.
        /// </summary>
        [BrowsableAttribute(true), DefaultValue(100)]
        public int TempoAnimazione
        {
            get { return fadeTime; }
            set
            {
                fadeTime = value;
            }
        }

        #endregion Properties


        #region PublicMethods


        // Passa i dati ricevuti a tutti i controlli dipendenti.
        public void DataString(string data,List<string> datas, SpecialSetting specialSetting)
        {
            // A null data throws here. A message whose prefix carries another Guid is dropped
            // without touching datas.
            if (false == data.StartsWith("$STARTXB" + this._Guid.ToString()))
                return;
            // The "$STARTXB<guid>#$#" header becomes "$STARTXA", which is the form the children
            // check for. For example, "$STARTXB<guid>#$#ROSSI" turns into "$STARTXAROSSI".
            data = data.Replace("$STARTXB" + this._Guid.ToString() + "#$#", "$STARTXA");
            // This changes the caller's list in place and throws if it is empty. Every child, and
            // every nested InfoControl, sees the shortened list.
            datas.RemoveAt(0);

            foreach (Control c in this.Controls)
            {
                Type type = c.GetType();
                // The comparison is by exact type, so a control of a type derived from one of
                // these gets nothing. So does any type not listed.
                if (type == typeof(DataControl))
                {
                    (c as DataControl).DataString(data, datas, specialSetting);
                }
                else if (type == typeof(GridControl))
                {
                    (c as GridControl).DataString(data, datas, specialSetting);
                }
                else if (type == typeof(VideoControl))
                {
                    (c as VideoControl).DataString(data, datas, specialSetting);
                }
                else if (type == typeof(InfoControl))
                {
                    (c as InfoControl).DataString(data, datas, specialSetting);
                }
                else if (type == typeof(PanelControl))
                {
                    (c as PanelControl).DataString(data, datas, specialSetting);
                }
            }
        }

        public string GetStringToSend()
        {
            return string.Empty;
        }


        /// <summary>
        /// The names come from ml_string, so they follow the current language. Tile and Center both
        /// report the third name, which maps back to None.
        /// </summary>
        public string GetImageLayoutString()
        {
            if (imageLayout == ImageLayout.Stretch)
                return MultiLang.ml.ml_string(73, "Stretch");
            if (imageLayout == ImageLayout.Zoom)
                return MultiLang.ml.ml_string(74, "Zoom");
            return MultiLang.ml.ml_string(75, "Normale");
        }


        public void SetImageLayoutFromString(string layout)
        {
            // The input is compared with the current language's text. A name saved under another
            // language, or any unknown text, gives None.
            if (layout == MultiLang.ml.ml_string(73, "Stretch"))
                this.ImageLayout = ImageLayout.Stretch;
            else if (layout == MultiLang.ml.ml_string(74, "Zoom"))
                this.ImageLayout = ImageLayout.Zoom;
            else
                this.ImageLayout = ImageLayout.None;

            this.Invalidate();
            // Refresh repaints at once rather than waiting for the queued Invalidate.
            this.Refresh();
        }

        #endregion PublicMethods

        #region Overrides

        public ImageLayout ImageLayout
        {
            get { return imageLayout; }
            set
            {
                // ImageLayout and BackgroundImageLayout are kept equal. BackgroundImageLayout is
                // hidden from the grid, so this property is the one users edit.
                this.BackgroundImageLayout = imageLayout = value;
                this.Invalidate();
            }
        }



        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The base class paints BackColor first, so the extra background is drawn over it.
            base.OnPaintBackground(pevent);
            Graphics g = pevent.Graphics;
            if (defaultBackGround)
                g.DrawBackground(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
        }



        protected override void SetVisibleCore(bool value)
        {
            // A zero flag means no animation. AnimateWindow blocks for about fadeTime milliseconds
            // and shows or hides the window itself. Reading Handle creates the handle if it does
            // not exist yet.
            if (WinAPI.GetFadeFlag(fadeType, value) != 0)
            {
                WinAPI.AnimateWindow(this.Handle, fadeTime, WinAPI.GetFadeFlag(fadeType, value));
            }
            base.SetVisibleCore(value);
        }


        #endregion Overrides

        #region Fade

        public void SetFadeFromString(string fade)
        {
            // fadeType is passed by ref, so WinAPI decides the stored value.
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


        #endregion Fade








        #region ICustomTypeDescriptor impl
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
        {
            // The names are padded with spaces and trimmed before use. The match against pd.Name
            // is exact and case-sensitive. Names this control lacks, and the repeated TabIndex,
            // simply match nothing.
            ArrayList hiddenNames = new ArrayList();

            // This array is the list of properties hidden from the PropertyGrid.
            string[] names = new string[] {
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
	    };
            foreach (string name in names)
            {
                hiddenNames.Add(name.Trim());
            }

            // This is a new, writable collection. The one passed in is left unchanged.
            PropertyDescriptorCollection filteredPDC = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            foreach (PropertyDescriptor pd in pdc)
            {
                if (!hiddenNames.Contains(pd.Name))
                {
                    filteredPDC.Add(pd);
                }
            }
            return filteredPDC;
        }

        public System.ComponentModel.TypeConverter GetConverter()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
        }

        public System.ComponentModel.EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
        }

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName()
        {
            return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
        }

        public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            // Every descriptor describes this object itself.
            return this;
        }

        public System.ComponentModel.AttributeCollection GetAttributes()
        {
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        public System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            // Passing true skips this ICustomTypeDescriptor. Without it, the call would come back
            // into GetProperties and recurse forever.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
            return FilterProperties(pdc);
        }

        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, true);
            return FilterProperties(pdc);
        }

        public object GetEditor(Type editorBaseType)
        {
            return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
        }

        public System.ComponentModel.EventDescriptor GetDefaultEvent()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
        }

        public string GetClassName()
        {
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        #endregion

        protected virtual void ml_UpdateControls()
        {
        }

        public void InfoControl_Disposed(object sender, System.EventArgs e)
        {
            MLRuntime.MLRuntime.LanguageChanged -= this.ml_UpdateControls;
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base dispose does any work.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }




        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "InfoControl";
            this.ResumeLayout(false);

        }

        #endregion


    }
}
