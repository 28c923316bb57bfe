/*
 * Paints LabelControl on a shown form and measures where its dark or red pixels land. It checks
 * the prefix, text and suffix, alignment from TextAlign and RightToLeft, trimming of text too wide
 * for its width, an image in three layouts, and the default plate behind the text. Every label is
 * 200x40 and shows black Arial 14 on white.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

public class LabelControlTests
{
    static LabelControl Label(string text, string prefix = "", string suffix = "")
    {
        LabelControl label = new LabelControl
        {
            Bounds = new Rectangle(0, 0, 200, 40),
            BackColor = Color.White,
            ForeColor = Color.Black,
            Font = new Font("Arial", 14),
        };
        label.Text = text;
        label.Prefix = prefix;
        label.Suffix = suffix;
        return label;
    }

    static Rectangle InkOf(LabelControl label, Func<Color, bool> isInk = null)
    {
        // Ink defaults to dark pixels. The form is disposed once the label has been rendered.
        using (Host.Show(label))
            return Host.Ink(Host.Render(label), isInk ?? Host.IsDark);
    }

    [Fact]
    public void PaintsPrefixTextAndSuffix_TheSuffixOnlyAfterText()
    {
        Rectangle prefixOnly = InkOf(Label("", "A"));
        // For whitespace-only text, the suffix B must not be drawn, so this ink ends before that
        // of the label showing X.
        Rectangle blankText = InkOf(Label("  ", "A", "B"));
        Rectangle withText = InkOf(Label("X", "A"));
        Rectangle withSuffix = InkOf(Label("X", "A", "B"));

        Assert.False(prefixOnly.IsEmpty);
        // Text does not move the prefix: the blank-text label starts at the same x as the
        // prefix-only one.
        Assert.Equal(prefixOnly.Left, blankText.Left);
        Assert.True(blankText.Right < withText.Right);
        Assert.True(withText.Right < withSuffix.Right);
    }

    [Fact]
    public void AlignsTheTextAsTextAlignAndRightToLeftSay()
    {
        LabelControl left = Label("Text");
        LabelControl center = Label("Text");
        center.TextAlign = ContentAlignment.MiddleCenter;
        LabelControl right = Label("Text");
        right.TextAlign = ContentAlignment.MiddleRight;
        LabelControl rightToLeft = Label("Text");
        // RightToLeft alone, with TextAlign left at its default, puts the text against the right
        // edge.
        rightToLeft.RightToLeft = RightToLeft.Yes;

        Assert.True(InkOf(left).Left < 10);
        Rectangle middle = InkOf(center);
        Assert.InRange(middle.Left + middle.Width / 2, 95, 105);
        Assert.True(InkOf(right).Right > 190);
        Assert.True(InkOf(rightToLeft).Right > 190);
    }

    [Fact]
    public void TrimStringCutsTooWideTextToFitWithATrailingDot()
    {
        LabelControl label = Label("A rather long competitor name");
        label.TrimString = true;
        using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
        {
            // Trim cuts the text to fit within 120 pixels as measured on this Graphics and ends it
            // with a dot. Text that already fits comes back unchanged.
            string cut = label.Trim(label.Text, label.Font, 120, g);
            Assert.EndsWith(".", cut);
            Assert.StartsWith(cut.Substring(0, cut.Length - 1), label.Text);
            Assert.True(g.MeasureString(cut, label.Font).Width <= 120);
            Assert.Equal("Ok", label.Trim("Ok", label.Font, 120, g));
        }
        // With TrimString on, the painted label differs from an untrimmed label with the same
        // text.
        Assert.NotEqual(InkOf(Label(label.Text)), InkOf(label));
    }

    [Fact]
    public void DrawsTheImageStretchedZoomedOrPlainUnderTheText()
    {
        LabelControl stretch = Label("");
        stretch.Image = Host.Solid(Color.Red, 10, 10);
        stretch.SetImageLayoutFromString("Stretch");
        LabelControl zoom = Label("");
        zoom.Image = Host.Solid(Color.Red, 10, 10);
        zoom.SetImageLayoutFromString("Zoom");
        LabelControl plain = Label("");
        plain.Image = Host.Solid(Color.Red, 10, 10);

        // Scaled images blur their edges by a few pixels.
        Rectangle stretched = InkOf(stretch, Host.IsRed);
        Assert.True(stretched.Width > 180 && stretched.Height > 30);
        Rectangle zoomed = InkOf(zoom, Host.IsRed);
        // Zoom fits the square to the 40-pixel height, so it spans roughly x 80 to 120 in the
        // middle of the 200-pixel label. The ranges allow for blurred edges.
        Assert.InRange(zoomed.Left, 78, 86);
        Assert.InRange(zoomed.Right, 114, 122);
        // Without a layout string, the image is drawn unscaled at the top left.
        Assert.Equal(new Rectangle(0, 0, 10, 10), InkOf(plain, Host.IsRed));
    }

    [Fact]
    public void DefaultBackGroundPaintsThePlate()
    {
        LabelControl plain = Label("");
        LabelControl plate = Label("");
        // The plate is painted over BackColor, so the centre pixel is no longer white.
        plate.DefaultBackGround = true;

        Color without, with;
        using (Host.Show(plain, plate))
        {
            without = Host.Render(plain).GetPixel(100, 20);
            with = Host.Render(plate).GetPixel(100, 20);
        }
        Assert.Equal(Color.White.ToArgb(), without.ToArgb());
        Assert.NotEqual(Color.White.ToArgb(), with.ToArgb());
    }
}
