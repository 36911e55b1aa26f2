using System.Drawing;
using System.Windows.Forms;
using OpenTutor;

namespace Gui_1
{
    /// <summary>
    /// The tutor's window: the dialogue transcript, the student's input box, and the panes
    /// where the tutor writes the Prolog trace and the state table.
    /// </summary>
    internal class TutorForm : Form
    {
        readonly Tutor tutor;
        internal readonly RichTextBox transcript = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        internal readonly TextBox input = new TextBox { Dock = DockStyle.Fill };
        internal readonly Button send = new Button { Text = "Send", Dock = DockStyle.Right };

        public TutorForm(Tutor tutor)
        {
            this.tutor = tutor;
            Text = "OpenTutor";
            ClientSize = new Size(1000, 650);
            tutor.richTextBox1 = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false };
            tutor.textBox3 = new TextBox { Multiline = true, Dock = DockStyle.Fill, ReadOnly = true, ScrollBars = ScrollBars.Both };

            Panel inputPanel = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            inputPanel.Controls.Add(input);
            inputPanel.Controls.Add(send);
            Panel panes = new Panel { Dock = DockStyle.Right, Width = 420 };
            panes.Controls.Add(Pane("Prolog trace", tutor.richTextBox1, DockStyle.Fill));
            panes.Controls.Add(Pane("State", tutor.textBox3, DockStyle.Bottom));
            Controls.Add(transcript);
            Controls.Add(inputPanel);
            Controls.Add(panes);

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

        // Hands the student's move to the tutor and shows both in the transcript.
        void Send()
        {
            string move = input.Text;
            input.Clear();
            transcript.AppendText("Student: " + move + "\n");
            transcript.AppendText("Tutor: " + tutor.GetMove(move).Trim() + "\n\n");
            transcript.ScrollToCaret();
        }
    }
}
