using System;
using System.Windows.Forms;

namespace NFCALA
{
    static class Program
    {
        /// <summary>
        /// With no argument the profile list runs; with "password" the password store page opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0 && args[0] == "password")
            {
                new PassTxt().ShowDialog();
            }
            else
            {
                Application.Run(new SingalAdd());
            }
        }
    }
}
