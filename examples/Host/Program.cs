// Example host: does only the host program's part for VeldaTor. The host owns the recent-file
// list key that the import-model screen writes into, and it calls the plug-in's start.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VeldaTor
{
    static class HostExample
    {
        [STAThread]
        static void Main()
        {
            Registry.CurrentUser.CreateSubKey("Software\\TELRANIX\\Lanlafen Accounting System\\Recent File List").Close();
            Application.EnableVisualStyles();
            Console.WriteLine(VeldaTor.ShowImportModel(null));
        }
    }
}
