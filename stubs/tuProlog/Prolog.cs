// Stand-in for tuProlog, the Prolog engine for .NET: each Prolog hands its theory and goals on
// to its own SWI-Prolog process (swipl in traditional mode, so that [] is the atom '[]'),
// which runs tuprolog.pl beside this assembly; see that file for the line protocol.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using tuProlog.events;
using tuProlog.lib;

namespace tuProlog
{
    public class Prolog
    {
        readonly Process swipl;
        readonly StreamWriter input;
        readonly string theoryFile = Path.GetTempFileName();
        readonly Dictionary<string, Library> libraries = new Dictionary<string, Library>();
        readonly List<SpyHandler> spyHandlers = new List<SpyHandler>();
        readonly CSharpLibrary csharpLibrary = new CSharpLibrary();
        bool spy;
        Theory theory;

        public Prolog()
        {
            libraries[typeof(CSharpLibrary).FullName] = csharpLibrary;
            string bridge = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tuprolog.pl");
            ProcessStartInfo start = new ProcessStartInfo("swipl", "--traditional -q \"" + bridge + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.StandardOutputEncoding = Encoding.UTF8;
            swipl = Process.Start(start);
            input = new StreamWriter(swipl.StandardInput.BaseStream, new UTF8Encoding(false));
        }

        public void LoadLibrary(string name)
        {
            if (!libraries.ContainsKey(name))
                libraries[name] = (Library)Activator.CreateInstance(Type.GetType(name, true));
        }

        public Library GetLibrary(string name)
        {
            Library library;
            libraries.TryGetValue(name, out library);
            return library;
        }

        public Theory Theory
        {
            get { return theory; }
            set
            {
                File.WriteAllText(theoryFile, value.Text);
                string[] reply = Ask("consult(" + Quote(theoryFile) + ").");
                if (reply[0] != "ok")
                    throw new ApplicationException("The theory could not be consulted: " + reply[1]);
                theory = value;
            }
        }

        public SolveInfo Solve(string goal)
        {
            return new SolveInfo(Ask("solve(" + Quote(goal) + "," + (spy ? "true" : "false") + ")."));
        }

        public void AddSpyHandler(SpyHandler handler)
        {
            spyHandlers.Add(handler);
        }

        public void SetSpy(bool on)
        {
            spy = on;
        }

        // Sends a command, answers the calls and hands on the spy steps that come before its reply.
        string[] Ask(string command)
        {
            input.WriteLine(command);
            input.Flush();
            while (true)
            {
                string line = swipl.StandardOutput.ReadLine();
                if (line == null)
                    throw new ApplicationException("swipl has ended");
                string[] fields = line.Split('\t');
                if (fields[0] == "spy")
                {
                    foreach (SpyHandler handler in spyHandlers)
                        handler.SpyEventHandler(this, new PrologEventArgs(fields[1], new Term(fields[2])));
                }
                else if (fields[0] == "call")
                {
                    input.WriteLine(csharpLibrary.Invoke(fields));
                    input.Flush();
                }
                else
                    return fields;
            }
        }

        internal static string Quote(string text)
        {
            return "'" + text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r") + "'";
        }
    }

    public class SolveInfo
    {
        public readonly bool IsSuccess;
        public readonly ArrayList BindingVars = new ArrayList();

        internal SolveInfo(string[] reply)
        {
            IsSuccess = reply[0] == "yes";
            for (int i = 1; i < reply.Length; i++)
                BindingVars.Add(new Term(reply[i]));
        }
    }

    // A term as Prolog writes it quoted.
    public class Term
    {
        readonly string text;

        public Term(string text)
        {
            this.text = text;
        }

        public Term GetTerm
        {
            get { return this; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Struct : Term
    {
        public readonly string Name;

        public Struct(string name) : base(Prolog.Quote(name))
        {
            Name = name;
        }
    }

    public class Theory
    {
        internal readonly string Text;

        public Theory(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
                Text = reader.ReadToEnd();
        }
    }
}

namespace tuProlog.events
{
    public interface SpyHandler
    {
        void SpyEventHandler(object source, PrologEventArgs e);
    }

    public class PrologEventArgs : EventArgs
    {
        public readonly string Msg;
        public readonly object Snapshot;

        public PrologEventArgs(string msg, object snapshot)
        {
            Msg = msg;
            Snapshot = snapshot;
        }
    }
}
