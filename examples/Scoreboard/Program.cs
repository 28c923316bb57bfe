using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ToolboxLibrary;

namespace Scoreboard
{
    /// <summary>
    /// Lays the library's controls on a form as a host does, and feeds them the messages of a
    /// file, one per line: the file named on the command line, or sample.txt beside the program.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // With no argument, the program reads sample.txt beside the executable rather than in
            // the working directory.
            string file = args.Length > 0 ? args[0]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.txt");

            Form form = new Form { Text = "Scoreboard", ClientSize = new Size(640, 420), BackColor = Color.SteelBlue };

            LabelControl title = new LabelControl { Text = "Live results", Bounds = new Rectangle(10, 10, 300, 30), Font = new Font("Arial", 14), ForeColor = Color.White, DefaultBackGround = true };

            PanelControl panel = new PanelControl { Bounds = new Rectangle(10, 50, 620, 60) };
            DataType[] types = { DataType.Number, DataType.Name, DataType.Time };
            int[] widths = { 80, 340, 180 };
            // x adds up the widths, so columns start at 0, 80 and 420, and their 600 pixels fit
            // the 620-wide panel. Titles take y 0 to 20, values 20 to 60.
            for (int i = 0, x = 0; i < types.Length; x += widths[i], i++)
            {
                panel.Controls.Add(new TitleDataControl { TypeDataControl = types[i], Bounds = new Rectangle(x, 0, widths[i], 20), ForeColor = Color.White });
                panel.Controls.Add(new DataControl { TypeDataControl = types[i], Bounds = new Rectangle(x, 20, widths[i], 40), Font = new Font("Arial", 16), ForeColor = Color.White });
            }

            GridControl grid = new GridControl { Bounds = new Rectangle(10, 120, 400, 220), RankType = GridType.RankFinish, HeaderImageIndex = 1 };

            // With a fixed Guid, only lines that begin with "$STARTXB" and this Guid reach the two
            // fields inside.
            InfoControl info = new InfoControl { Bounds = new Rectangle(420, 120, 210, 80), Guid = new Guid("6f1c0d2e-0b7a-4c57-9d3e-2a4b5c6d7e8f"), BackColor = Color.Navy };
            info.Controls.Add(new DataControl { TypeDataControl = DataType.Name, Bounds = new Rectangle(5, 5, 200, 30), ForeColor = Color.White, Font = new Font("Arial", 12) });
            info.Controls.Add(new DataControl { TypeDataControl = DataType.Time, Bounds = new Rectangle(5, 40, 200, 30), ForeColor = Color.White, Font = new Font("Arial", 12) });

            ImageControl image = new ImageControl { Bounds = new Rectangle(420, 210, 210, 130), BackColor = Color.White, Image = SystemIcons.Information.ToBitmap() };
            image.SetImageLayoutFromString("Zoom");

            form.Controls.AddRange(new Control[] { title, panel, grid, info, image });

            // Shown fires once the handles exist. The whole file is fed on the UI thread before
            // the form responds to input.
            form.Shown += delegate
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.Length == 0)
                        continue;
                    foreach (Control control in form.Controls)
                    {
                        // Only the form's direct children are tried. Nested controls are reached
                        // when their containers forward the message.
                        MethodInfo dataString = control.GetType().GetMethod("DataString");
                        if (dataString != null)
                        {
                            // Each control gets its own list because InfoControl.DataString
                            // removes entries from it.
                            List<string> datas = new List<string>(line.Split(new[] { "#$#" }, StringSplitOptions.None));
                            dataString.Invoke(control, new object[] { line, datas, SpecialSetting.None });
                        }
                    }
                }
            };
            Application.Run(form);
        }
    }
}
