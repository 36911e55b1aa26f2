/*
 * Each test starts a TcpListener on loopback port 10000, connects a GretaClient to it and reads
 * the posted records back line by line. The tests check that a tutor move sent from the window is
 * posted as BML speech, and that the Greta menu items post the typed BML, the typed FML and a
 * command. They also check that Connect throws when nothing listens.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Gui_1.Tests
{
    // Greta's whiteboard is played by a listener on 127.0.0.1:10000, where GretaClient connects.
    [Collection("Tutor")]
    public class GretaTests : IDisposable
    {
        readonly TutorFixture fixture;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own listener; Dispose
        /// stops it so the next test can bind the same port again.
        /// </summary>
        readonly TcpListener whiteboard = new TcpListener(IPAddress.Loopback, 10000);
        StreamReader received;

        public GretaTests(TutorFixture fixture)
        {
            this.fixture = fixture;
            fixture.Restart();
        }

        public void Dispose()
        {
            whiteboard.Stop();
        }

        TutorForm ConnectedWindow()
        {
            // The listener must be started before Connect so the client finds it; AcceptTcpClient
            // then blocks until that connection arrives.
            whiteboard.Start();
            GretaClient greta = new GretaClient();
            greta.Connect();
            TcpClient connection = whiteboard.AcceptTcpClient();
            // With a 10-second receive timeout, a ReadLine that gets no data throws rather than
            // hanging the test.
            connection.ReceiveTimeout = 10000;
            received = new StreamReader(connection.GetStream());
            return new TutorForm(fixture.Tutor, greta);
        }

        /// <summary>
        /// Appends whole lines, each followed by '\n', until the text contains end; for
        /// "&lt;/bml&gt;" it stops after the first line that holds it, so a record's remaining
        /// lines stay unread.
        /// </summary>
        string ReceiveUntil(string end)
        {
            StringBuilder text = new StringBuilder();
            while (!text.ToString().Contains(end))
                text.Append(received.ReadLine()).Append('\n');
            return text.ToString();
        }

        [Fact]
        public void GretaSpeaksEachTutorMoveAsBml()
        {
            TutorForm form = ConnectedWindow();
            form.Show();
            form.input.Text = "Hello";
            form.send.PerformClick();

            string speech = ReceiveUntil("</bml>");
            // A post's record has its type on one line and the content on the lines after it.
            Assert.Contains("type Greta.Data.BML\n", speech);
            Assert.Contains("What happens to the keys? Explain why.\n</speech>", speech);
        }

        [Fact]
        public void TheGretaMenuSendsTheInputAsBmlOrFmlClearsAndTests()
        {
            TutorForm form = ConnectedWindow();
            form.input.Text = "<bml>typed</bml>";
            // Items 2 and 3 post the input box as BML and FML. Posts arrive in order on one
            // connection, so waiting for the greeting clicked last also collects the earlier ones.
            form.gretaMenu.DropDownItems[2].PerformClick();
            form.input.Text = "<fml-apml>typed</fml-apml>";
            form.gretaMenu.DropDownItems[3].PerformClick();
            form.gretaMenu.DropDownItems[1].PerformClick();
            form.gretaMenu.DropDownItems[0].PerformClick();

            string posts = ReceiveUntil("Hello, I am Greta.\n</speech>");
            Assert.Contains("type Greta.Data.BML\n<bml>typed</bml>\n", posts);
            Assert.Contains("type Greta.Data.FML\n<fml-apml>typed</fml-apml>\n", posts);
            Assert.Contains("type Greta.RealtimePlayer.Command\nDELETEDIFF 0 99999\n", posts);
        }

        [Fact]
        public void ConnectWithNothingListeningSaysItCouldNotConnect()
        {
            // The listener was never started here, so the connection is refused.
            ApplicationException error = Assert.Throws<ApplicationException>(() => new GretaClient().Connect());
            Assert.StartsWith("Could not connect to the Server on 127.0.0.1 on port 10000.", error.Message);
        }
    }
}
