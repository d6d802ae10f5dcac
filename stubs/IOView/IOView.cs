// Stand-in for IOView.exe, the I/O-map tool of the product, which is not in the repository. The
// Project Center starts it (Tools > IOView) with the project's .tio file; this stand-in opens that
// file and says so (on its standard output and in a small window), and edits nothing.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace IOViewStandIn
{
    static class IOViewProgram
    {
        [STAThread]
        static int Main(string[] args)
        {
            string tioPath = args.Length > 0 ? args[0] : "";
            string text;
            int rc = 0;
            try
            {
                byte[] content = File.ReadAllBytes(tioPath);
                text = string.Format("IOView stand-in: opened the I/O map {0} ({1} bytes).", tioPath, content.Length);
            }
            catch (Exception exc)
            {
                text = string.Format("IOView stand-in: cannot open the I/O map '{0}': {1}", tioPath, exc.Message);
                rc = 1;
            }
            Console.WriteLine(text);

            Form form = new Form { Text = "IOView (stand-in)", ClientSize = new Size(520, 110), StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(new Label { Text = text, Location = new Point(12, 12), Size = new Size(496, 56) });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(433, 74), Size = new Size(75, 26) };
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            form.ShowDialog();
            return rc;
        }
    }
}
