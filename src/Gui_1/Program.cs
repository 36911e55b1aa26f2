using System;
using System.Windows.Forms;
using OpenTutor;

namespace Gui_1
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new TutorForm(new Tutor()));
        }
    }
}
