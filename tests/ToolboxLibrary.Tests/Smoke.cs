using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

public class Smoke
{
    [Fact]
    public void Make()
    {
        using (Form f = new Form())
        {
            var p = new PanelControl();
            var d = new DataControl();
            var g = new GridControl();
            var i = new InfoControl();
            var t = new TitleDataControl();
            var im = new ImageControl();
            var l = new LabelControl();
            f.Controls.AddRange(new Control[] { p, g, i, t, im, l });
            p.Controls.Add(d);
            f.Show();
            Assert.NotNull(im.BackgroundImage);
            g.HeaderImageIndex = 4;
            Assert.NotNull(g.HeaderImage);
            Assert.Equal(Color.FromArgb(255, 0, 0), ((Bitmap)g.HeaderImage).GetPixel(5, 5));
            string msg = "$STARTT0Rank\tName#$#2\t0#$#2\t0#$#1\tX#$#2\tY";
            g.DataString(msg, new List<string>(msg.Split(new[] { "#$#" }, System.StringSplitOptions.None)), SpecialSetting.None);
            Assert.Equal(3, g.Columns.Count);
            var img = ((ToolboxBitmapAttribute)System.ComponentModel.TypeDescriptor.GetAttributes(typeof(GridControl))[typeof(ToolboxBitmapAttribute)]).GetImage(g);
            Assert.NotNull(img);
        }
    }
}
