/*
 * Builds the tutor window and passes the student's input to the Tutor. The constructor creates the
 * trace and state controls and gives them to the Tutor, so they exist before Send first calls
 * GetMove. Send clears the input, asks the Tutor for a reply, adds both to the transcript, and
 * hands the reply to Greta when a client was given. The Greta menu is built only when there is a
 * client, and it sends the input box's text as BML or FML.
 */
using System.Drawing;
using System.Windows.Forms;
using OpenTutor;

namespace Gui_1
{
    /// <summary>
    /// The tutor's window: the dialogue transcript, the student's input box, and the panes
    /// where the tutor writes the Prolog trace and the state table. With Greta as the agent,
    /// Greta speaks each tutor move and the Greta menu is there.
    /// </summary>
    internal class TutorForm : Form
    {
        readonly Tutor tutor;
        readonly GretaClient greta;
        internal readonly RichTextBox transcript = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        internal readonly TextBox input = new TextBox { Dock = DockStyle.Fill };
        internal readonly Button send = new Button { Text = "Send", Dock = DockStyle.Right };
        internal readonly ToolStripMenuItem gretaMenu = new ToolStripMenuItem("Greta");

        public TutorForm(Tutor tutor, GretaClient greta)
        {
            this.tutor = tutor;
            this.greta = greta;
            Text = "OpenTutor";
            ClientSize = new Size(1000, 650);
            // The Tutor writes its Prolog trace and state table into these controls, and the form
            // only places them in its panes.
            tutor.richTextBox1 = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false };
            tutor.textBox3 = new TextBox { Multiline = true, Dock = DockStyle.Fill, ReadOnly = true, ScrollBars = ScrollBars.Both };

            Panel inputPanel = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            inputPanel.Controls.Add(input);
            inputPanel.Controls.Add(send);
            Panel panes = new Panel { Dock = DockStyle.Right, Width = 420 };
            // The trace pane fills and is added before the State pane, because docking lays out
            // the last-added control first, so State keeps its 260 pixels at the bottom.
            panes.Controls.Add(Pane("Prolog trace", tutor.richTextBox1, DockStyle.Fill));
            panes.Controls.Add(Pane("State", tutor.textBox3, DockStyle.Bottom));
            // The transcript is added first for the same reason: it fills whatever space the input
            // panel and the panes leave.
            Controls.Add(transcript);
            Controls.Add(inputPanel);
            Controls.Add(panes);
            if (greta != null)
            {
                gretaMenu.DropDownItems.Add("Test", null, delegate { greta.Test(); });
                gretaMenu.DropDownItems.Add("Clear", null, delegate { greta.Clear(); });
                gretaMenu.DropDownItems.Add("Send BML", null, delegate { greta.SendBML(input.Text); });
                gretaMenu.DropDownItems.Add("Send FML", null, delegate { greta.SendFML(input.Text); });
                MainMenuStrip = new MenuStrip();
                MainMenuStrip.Items.Add(gretaMenu);
                Controls.Add(MainMenuStrip);
            }

            // Pressing Enter in the form clicks Send.
            AcceptButton = send;
            send.Click += delegate { Send(); };
        }

        static Panel Pane(string title, Control content, DockStyle dock)
        {
            Panel pane = new Panel { Dock = dock, Height = 260 };
            pane.Controls.Add(content);
            pane.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 18 });
            return pane;
        }

        // Hands the student's move to the tutor, shows both in the transcript, and has Greta speak the reply.
        void Send()
        {
            string move = input.Text;
            input.Clear();
            transcript.AppendText("Student: " + move + "\n");
            // An empty input box still goes to the Tutor as an empty move.
            string reply = tutor.GetMove(move).Trim();
            transcript.AppendText("Tutor: " + reply + "\n\n");
            transcript.ScrollToCaret();
            if (greta != null)
                greta.Speak(reply);
        }
    }
}
