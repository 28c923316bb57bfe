using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

/// <summary>
/// What every control offers alike: image layout names, fades, and the designer's property list.
/// </summary>
public class CommonTests
{
    static object Call(Control control, string method, params object[] args)
    {
        return control.GetType().GetMethod(method).Invoke(control, args);
    }

    static Control[] AllControls()
    {
        return new Control[] { new LabelControl(), new DataControl(), new PanelControl(), new InfoControl(), new GridControl(), new ImageControl(), new TitleDataControl() };
    }

    [Fact]
    public void ImageLayoutNamesReadBackAsSet_AnythingElseGivesNone()
    {
        // DataControl has no image layout methods, so it is left out.
        foreach (Control control in AllControls().Where(c => !(c is DataControl)))
        {
            // This falls back to BackgroundImageLayout for types that have no ImageLayout
            // property.
            var layout = control.GetType().GetProperty("ImageLayout") ?? control.GetType().GetProperty("BackgroundImageLayout");
            foreach (string name in new[] { "Stretch", "Zoom", "Normale" })
            {
                Call(control, "SetImageLayoutFromString", name);
                Assert.Equal(name, Call(control, "GetImageLayoutString"));
            }
            Call(control, "SetImageLayoutFromString", "Stretch");
            // Stretch is set first, so reading None proves the unknown name reset the layout
            // rather than leaving the old one.
            Call(control, "SetImageLayoutFromString", "Tile");
            Assert.Equal(ImageLayout.None, layout.GetValue(control));
        }
    }

    [Fact]
    public void FadeNamesReadBackAsSet_AnythingElseGivesNone()
    {
        foreach (Control control in AllControls())
        {
            string[] names = ((string)Call(control, "GetAllFadeString")).Split('|');
            Assert.Equal(Enum.GetNames(typeof(WinAPI.FadeType)), names);
            foreach (string name in names)
            {
                Call(control, "SetFadeFromString", name);
                Assert.Equal(name, Call(control, "GetFadeString"));
            }
            // A known fade is set first, so the final None comes from the unknown name.
            Call(control, "SetFadeFromString", "Blend");
            Call(control, "SetFadeFromString", "Fade out");
            Assert.Equal("None", Call(control, "GetFadeString"));
        }
    }

    [Fact]
    public void AFadeAnimatesEveryControlBeforeItShowsOrHides()
    {
        Control[] controls = AllControls();
        using (Host.Show(controls))
        {
            foreach (Control control in controls)
            {
                control.GetType().GetProperty("Fade").SetValue(control, WinAPI.FadeType.Blend);
                control.GetType().GetProperty("FadeTime").SetValue(control, 150);

                Stopwatch watch = Stopwatch.StartNew();
                control.Visible = false;
                Assert.False(control.Visible);
                // 140 rather than 150 allows for timer resolution. The animation blocks, so the
                // elapsed time covers it.
                Assert.True(watch.ElapsedMilliseconds >= 140, control.GetType().Name);

                watch.Restart();
                control.Visible = true;
                Assert.True(control.Visible);
                Assert.True(watch.ElapsedMilliseconds >= 140, control.GetType().Name);
            }
        }
    }

    [Fact]
    public void TheDesignerListsAllButTheHiddenProperties()
    {
        foreach (Control control in AllControls())
        {
            // This goes through the control's filter. Passing true, as below, lists everything.
            PropertyDescriptorCollection listed = TypeDescriptor.GetProperties(control);
            foreach (string hidden in new[] { "Name", "TabIndex", "Tag", "Cursor", "Enabled", "DataBindings" })
                Assert.Null(listed[hidden]);
            foreach (string kept in new[] { "ControlName", "Fade", "FadeTime", "BackColor", "Size" })
                Assert.NotNull(listed[kept]);
            int all = TypeDescriptor.GetProperties(control, true).Count;
            // At least the six checked names must be gone, and no more than 50 may be.
            Assert.InRange(listed.Count, all - 50, all - 6);
        }

        Assert.NotNull(TypeDescriptor.GetProperties(new LabelControl())["RightToLeft"]);
        Assert.Null(TypeDescriptor.GetProperties(new PanelControl())["RightToLeft"]);
        Assert.NotNull(TypeDescriptor.GetProperties(new LabelControl())["Text"]);
        Assert.Null(TypeDescriptor.GetProperties(new GridControl())["Text"]);

        GridControl grid = new GridControl();
        string[] names = TypeDescriptor.GetProperties(grid).Cast<PropertyDescriptor>().Select(p => p.DisplayName).ToArray();
        // The grid must list its properties in display-name order.
        for (int i = 1; i < names.Length; i++)
            Assert.True(names[i - 1].CompareTo(names[i]) <= 0, names[i - 1] + " before " + names[i]);

        ToolboxBitmapAttribute bitmap = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(grid)[typeof(ToolboxBitmapAttribute)];
        Assert.Equal(new Size(16, 16), bitmap.GetImage(grid).Size);
    }
}
