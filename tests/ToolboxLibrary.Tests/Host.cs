using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ToolboxLibrary;

/// <summary>
/// Does what a host program does: lays controls on a shown form and hands them messages split
/// on "#$#"; and reads what a control paints.
/// </summary>
static class Host
{
    public static Form Show(params Control[] controls)
    {
        Form form = new Form { ClientSize = new Size(400, 300) };
        form.Controls.AddRange(controls);
        form.Show();
        return form;
    }

    public static List<string> Split(string data)
    {
        return new List<string>(data.Split(new[] { "#$#" }, StringSplitOptions.None));
    }

    /// <summary>
    /// A message of count fields: the family, then "v1", "v2"... with the given fields replaced.
    /// </summary>
    public static string Message(string family, int count, params string[] indexValuePairs)
    {
        string[] fields = new string[count];
        fields[0] = family;
        for (int i = 1; i < count; i++)
            fields[i] = "v" + i;
        for (int i = 0; i < indexValuePairs.Length; i += 2)
            fields[int.Parse(indexValuePairs[i])] = indexValuePairs[i + 1];
        return string.Join("#$#", fields);
    }

    public static void Send(DataControl control, string data, SpecialSetting setting = SpecialSetting.None)
    {
        control.DataString(data, Split(data), setting);
    }

    public static Bitmap Render(Control control)
    {
        Bitmap bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
        return bitmap;
    }

    public static bool IsDark(Color c)
    {
        return c.R + c.G + c.B < 300;
    }

    /// <summary>
    /// The bounds of the pixels that pass the test, or an empty rectangle when none does.
    /// </summary>
    public static Rectangle Ink(Bitmap bitmap, Func<Color, bool> isInk)
    {
        int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
        for (int y = 0; y < bitmap.Height; y++)
            for (int x = 0; x < bitmap.Width; x++)
                if (isInk(bitmap.GetPixel(x, y)))
                {
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                }
        return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
    }

    public static Bitmap Solid(Color color, int width, int height)
    {
        Bitmap bitmap = new Bitmap(width, height);
        using (Graphics g = Graphics.FromImage(bitmap))
            g.Clear(color);
        return bitmap;
    }

    public static bool IsRed(Color c)
    {
        return c.R > 200 && c.G < 60 && c.B < 60;
    }
}
