using System;
using System.Windows.Forms;

namespace Alpha400Expert
{
    static class Program
    {
        /// <summary>
        /// The registers' program-mode password, from the first command-line argument.
        /// </summary>
        public static string Password { get; set; }

        [STAThread]
        static void Main(string[] args)
        {
            Password = args.Length > 0 ? args[0] : "";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
