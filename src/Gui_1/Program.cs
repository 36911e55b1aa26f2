/*
 * Starts the tutor window, first connecting to Greta when the settings choose it as the agent.
 */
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
            GretaClient greta = null;
            if (Properties.Settings.Default.AgentType == AgentType.Greta)
            {
                greta = new GretaClient();
                try
                {
                    greta.Connect();
                }
                catch (ApplicationException e)
                {
                    // A failed Greta connection shows its message and ends the program before any
                    // window opens.
                    MessageBox.Show(e.Message, "OpenTutor");
                    return;
                }
            }
            Application.Run(new TutorForm(new Tutor(), greta));
        }
    }
}
