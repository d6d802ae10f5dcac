using System;
using System.Windows.Forms;

namespace DALSALIA
{
    /// <summary>
    /// Starts the Project Center. ProjectCenter reads the command line itself.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ProjectCenter());
        }
    }
}
