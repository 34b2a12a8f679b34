/*
 * Starts the Windows Forms app with visual styles and runs frm_Main.
 */
using System;
using System.Windows.Forms;

namespace LFS_Tune
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frm_Main());
        }
    }
}
