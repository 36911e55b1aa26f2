/*
 * Sends BML, FML and player commands to the Greta.Whiteboard over an AIR plug connection. Connect
 * must run first, because connect is the only place plug is created, initialised, opened two-way
 * to the whiteboard and registered as a module that may post the three message types. Every public
 * send path (SendBML, SendFML, Clear, Test, Speak) ends in process. process wraps the text in a
 * Message of the matching type, posts it and records the outcome in the message field. The
 * constructor only loads the sample BML that Test sends.
 */
using System;

using System.Windows.Forms;

using System.Text;
using System.IO;

using com.cmlabs.air;
using Message = com.cmlabs.air.Message;


namespace Gui_1
{
    class GretaClient
    {


        /// <summary>
        /// Null until connect runs. A send before Connect makes process dereference null, and its
        /// catch turns that into an ApplicationException.
        /// </summary>
        JavaAIRPlug plug;

        /// <summary>
        /// Status text of the last post attempt: either the failure text or the time of posting.
        /// </summary>
        string message;
        string xml;
        private bool ready = false;

        /// <summary>
        /// Set before the post is tried, so it holds the script even when posting fails or throws.
        /// </summary>
        public string lastSent;


        public GretaClient()
        {
            
            
            // The path comes from application settings, and a missing or unreadable file makes
            // construction throw.
            StreamReader sr = new StreamReader(Properties.Settings.Default.GretaBmlExample);
            xml = sr.ReadToEnd();
            
        }


        //run this once
        void connect(string host, int port)
        {

            plug = new JavaAIRPlug("SimpleBMLSender", host, port);
            // Each of the three setup steps throws ApplicationException on failure, so ready
            // becomes true only when init, the two-way link and registration all succeed.
            if (!plug.init())
                throw new ApplicationException("Could not connect to the Server on " + host + " on port " + port + ". Exit.");
            if (!plug.openTwoWayConnectionTo("Greta.Whiteboard"))
                throw new ApplicationException("Could not open callback connection to Greta.Whiteboard. Exit.");
            
            //some kind of module that will send messages to greta
            string msg = "<module name=\"SimpleBMLSender\" allowselftriggering=\"yes\">" +
                       "    <spec>" +
                        "                 <context name=\"Psyclone.System.Ready\">" +
                        "   <phase id=\"Phase One\">" +
                        "                       <post to=\"Greta.Whiteboard\" type=\"Greta.Data.BML\" />" +
                        "                       <post to=\"Greta.Whiteboard\" type=\"Greta.Data.FML\" />" +
                        "                       <post to=\"Greta.Whiteboard\" type=\"Greta.RealtimePlayer.Command\" /></phase>" +
                       "   </context>" +    
                       "              </spec>" +
                       "           </module>";
            // The registration declares posts of exactly the three types that SendBML, SendFML and
            // Clear use, all addressed to the whiteboard opened above.
            if (!plug.sendRegistration(msg))
                throw new ApplicationException("Could not register for messages. Exit.");

    
            ready = true;
        }


        //run this repeatedly
        void process(string send, string message_type)
        {
            lastSent = send;

            Message m = new Message("SimpleBMLSender", "Greta.Whiteboard", message_type);

    


            // Any exception from setting the content or posting is rethrown as
            // ApplicationException carrying the original message text.
            try
            {
                m.content = send;                              

                // A false return does not throw; it only stores the failure text in message.
                if (!plug.postOutputMessage(m))
                    message = "I could not post message...";
                else
                {
                    DateTime t = DateTime.Now;
                    message = "Message posted at:" + t.ToShortTimeString();
                }

            }
            catch (Exception ee)
            { throw new ApplicationException("I could not generate answer..." + ee.Message); }
        }

        public void Connect()
        {
            // The host and port are fixed, so the whiteboard server must listen locally on port
            // 10000.
            connect("127.0.0.1", 10000);
        }

        public void SendBML(string script)
        {
            process(script, "Greta.Data.BML");
        }

        public void SendFML(string script)
        {
            process(script, "Greta.Data.FML");
        }

        //clears bml queue
        public void Clear()
        {
            process("DELETEDIFF 0 99999", "Greta.RealtimePlayer.Command");
        }

        public void Test()
        {
            SendBML(xml);
        }


        public void Speak(string text)
        {

            StringBuilder stb = new StringBuilder();

            stb.AppendLine("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
            stb.AppendLine("<!DOCTYPE bml SYSTEM \"bml/bml.dtd\" []>");
            stb.AppendLine("<bml>");
            // The speech element carries a fixed text attribute and fixed voice settings. The
            // caller's text is appended as element content after the description, as is and
            // without escaping, so any markup in it becomes part of the BML document.
            stb.AppendLine("<speech id='s1' start='0.0' language='english' voice='mary.english.woman' speed_num='1' speed_sym='medium' type='application/wav' text='what are you doing here? did you pay attention to what I said or not? you should take all of your stuff and get out of this place immediately.'>");
            
            stb.AppendLine("<description level='1' type='gretabml'>");
            stb.AppendLine("<reference>");
            stb.AppendLine("tmp/from-fml-apml.pho");
            stb.AppendLine("</reference>");
            stb.AppendLine("</description>");
            stb.AppendLine(text);
            stb.AppendLine("</speech>");
            stb.AppendLine("</bml>");

            SendBML(stb.ToString());

        }



    }

}
