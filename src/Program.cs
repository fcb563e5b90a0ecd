/*
 * Entry point that runs frmMaster as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace iScribe
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMaster());
        }
    }
}
