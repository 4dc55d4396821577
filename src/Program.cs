/*
 * Starts the Windows Forms application by running a MainForm built from the command-line arguments
 * until it closes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("EvnoMex.Tests")]

namespace EvnoMex
{
    static class Program
    {
        /// <summary>EvnoMex.exe [file1.nwk11 [file2.nwk11]]</summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles must be on before any control is created, so this comes before
            // MainForm is constructed.
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}
