// Stand-in for Psyclone's AIR plug (com.cmlabs.air): a TCP connection to host:port on which each
// call writes a plain-text record of what it sends; for a message: from, to, type, then its content.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace com.cmlabs.air
{
    public class JavaAIRPlug
    {
        readonly string name, host;
        readonly int port;
        StreamWriter writer;

        public JavaAIRPlug(string name, string host, int port)
        {
            this.name = name;
            this.host = host;
            this.port = port;
        }

        public bool init()
        {
            try
            {
                writer = new StreamWriter(new TcpClient(host, port).GetStream(), new UTF8Encoding(false));
                return Write("plug " + name);
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public bool openTwoWayConnectionTo(string module)
        {
            return Write("connect " + module);
        }

        public bool sendRegistration(string registration)
        {
            return Write("register\n" + registration);
        }

        public bool postOutputMessage(Message message)
        {
            return Write("post from " + message.from + " to " + message.to + " type " + message.type + "\n" + message.content);
        }

        bool Write(string record)
        {
            if (writer == null)
                return false;
            try
            {
                writer.Write(record + "\n\n");
                writer.Flush();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }

    public class Message
    {
        public readonly string from, to, type;
        public string content;

        public Message(string from, string to, string type)
        {
            this.from = from;
            this.to = to;
            this.type = type;
        }
    }
}
