/*
 * Program entry point: it enables visual styles, turns off compatible text rendering, then runs
 * MainForm's message loop until the form closes.
 */
using System;
using System.Windows.Forms;

namespace IPTC_Preset_Manager {
    static class Program {
        /// <summary>
        /// アプリケーションのエントリポイント
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
