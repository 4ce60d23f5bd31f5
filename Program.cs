/*
 * Starts the Windows Forms app with visual styles and GDI text rendering, then runs Form_main
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace NCOM_CONFIG
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form_main());
        }
    }
}
