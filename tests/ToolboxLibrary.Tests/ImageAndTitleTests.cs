/*
 * Renders ImageControl and TitleDataControl on a shown form and checks by pixel where their
 * content lands. The image is shown stretched, zoomed or unscaled over the back colour, and the
 * title draws the name of its type centred. It also checks that replacing an image disposes the
 * old one and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

public class ImageAndTitleTests
{
    [Fact]
    public void ImageControlShowsItsImageStretchedZoomedOrPlainOverBackColor()
    {
        ImageControl[] images = new ImageControl[3];
        // 'Normale' is the layout string that leaves the image unscaled at the top left.
        string[] layouts = { "Stretch", "Zoom", "Normale" };
        for (int i = 0; i < 3; i++)
        {
            images[i] = new ImageControl { Bounds = new Rectangle(0, 0, 100, 50), BackColor = Color.White };
            images[i].Image = Host.Solid(Color.Red, 10, 10);
            images[i].SetImageLayoutFromString(layouts[i]);
        }
        using (Host.Show(images))
        {
            Bitmap stretched = Host.Render(images[0]), zoomed = Host.Render(images[1]), plain = Host.Render(images[2]);
            Assert.True(Host.IsRed(stretched.GetPixel(95, 45)));
            // Zoom keeps the 10x10 square's shape, so in a 100x50 control it fills only the
            // middle. The pixel at x 5 still shows the white back colour.
            Assert.True(Host.IsRed(zoomed.GetPixel(50, 25)));
            Assert.Equal(Color.White.ToArgb(), zoomed.GetPixel(5, 25).ToArgb());
            Assert.True(Host.IsRed(plain.GetPixel(5, 5)));
            Assert.Equal(Color.White.ToArgb(), plain.GetPixel(50, 25).ToArgb());

            // A new image or null releases the previous copy and repaints at once.
            int invalidated = 0;
            images[0].Invalidated += delegate { invalidated++; };
            Image first = images[0].Image;
            images[0].Image = Host.Solid(Color.Blue, 10, 10);
            // The replaced bitmap has been disposed, so reading its Width throws.
            Assert.Throws<ArgumentException>(() => first.Width);
            images[0].Image = null;
            // The two assignments, a new image and then null, cause exactly two invalidations.
            Assert.Equal(2, invalidated);
        }
        Assert.NotNull(new ImageControl().BackgroundImage);
    }

    [Fact]
    public void TitleDataControlPaintsTheNameOfItsTypeCentred()
    {
        TitleDataControl title = new TitleDataControl
        {
            Bounds = new Rectangle(0, 0, 200, 40),
            BackColor = Color.White,
            ForeColor = Color.Black,
            TypeDataControl = DataType.Name,
        };
        using (Host.Show(title))
        {
            Rectangle ink = Host.Ink(Host.Render(title), Host.IsDark);
            // The ink's centre must fall near (100, 20) in the 200x40 control. Its width is
            // compared with that of 'Nome', the text painted for this type, with room for
            // MeasureText's padding.
            Assert.InRange(ink.Left + ink.Width / 2, 95, 105);
            Assert.InRange(ink.Top + ink.Height / 2, 16, 24);
            int width = TextRenderer.MeasureText("Nome", title.Font).Width;
            Assert.InRange(ink.Width, width / 2, width);
        }
    }
}
