/*
 * Runs one tutoring dialogue turn by combining speech-act classification, semantic similarity and
 * a Prolog script. The constructor collects expectation texts from the aspect lines of
 * at2simple.pl. It then loads that same file as the Prolog theory and registers the state table
 * and this object with the CSharpLibrary, so script clauses can reach them. GetMove drives each
 * turn: it stores the student text, classifies it, scores it against every expectation, then asks
 * Prolog for the tutor reply through handlesac. The steps share data only through stateTable,
 * whose string values hold the moves, cosines, aspect coverage flags and cycle counts.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using tuProlog;
using tuProlog.events;

using tuProlog.lib;

using System.Xml;
using VectorSpace;
using System.IO;

using System.Windows;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;

using Gui_1;




namespace OpenTutor
{
	/// <summary>
	/// Implements SpyHandler, so Prolog spy events reach SpyEventHandler once AddSpyHandler has
	/// registered this object.
	/// </summary>
	internal class Tutor : tuProlog.events.SpyHandler
	{
        /// <summary>
        /// Shared with Prolog under the name stateTable. Every value this class stores is a string,
        /// which is why numbers are parsed again on each read.
        /// </summary>
        public StateTable stateTable;
        public XmlTextWriter xmlTextWriter;
        /// <summary>
        /// Expectation texts in file order. The index of each expectation is the suffix of its
        /// cosine key and is also its aspect key.
        /// </summary>
        public ArrayList expectations;
        public string scriptFile;

        public SemanticAnalyzer semanticAnalyzer;
        public NLPlib tagger;

        public Prolog prolog;
        public ArrayList prologDebugInfo;
        public Gui_1.SpeechActClassifier sac;
        /// <summary>
        /// Both boxes are assigned from outside after construction. They must be set before GetMove
        /// or any spied Prolog solve, because those write to them directly.
        /// </summary>
        public System.Windows.Forms.RichTextBox richTextBox1;
        public System.Windows.Forms.TextBox textBox3;


		/**
		 * Constructor
		 */
		public Tutor()
		{
			this.stateTable = new StateTable();
            xmlTextWriter = new XmlTextWriter("logfile_" + DateTime.Now.ToLongDateString() + ".txt", System.Text.Encoding.ASCII);

            scriptFile = "at2simple.pl";
            expectations = new ArrayList();

            
            string line = "";
            StreamReader sr = new StreamReader(scriptFile);
            // The pattern is greedy, so a match runs from the first [ to the last ] on the line.
            Regex r = new Regex(@"\[.*\]");
            while ((line = sr.ReadLine()) != null)
            {
                if (line.StartsWith("aspect("))
                {
                    Match m = r.Match(line);
                    // Drops the first two and the last four characters of the match; a
                    // 12-character match keeps its middle 6. A line with no bracket, or a match
                    // shorter than six characters, makes Substring throw and construction fail.
                    expectations.Add(m.Value.Substring(2, m.Value.Length - 6));
                    
                }
            }


            sr.Close();


            prolog = new Prolog();
            prolog.LoadLibrary("tuProlog.lib.BasicLibrary");
            prolog.LoadLibrary("tuProlog.lib.IOLibrary");
            prolog.LoadLibrary("tuProlog.lib.ISOLibrary");

            
            CSharpLibrary cs = (CSharpLibrary) prolog.GetLibrary("tuProlog.lib.CSharpLibrary");
            // The same script file supplies both the expectations read above and the Prolog
            // clauses.
            prolog.Theory = new Theory(new FileStream(scriptFile,System.IO.FileMode.Open));

            // Makes the state table and this Tutor reachable from Prolog under the atoms
            // stateTable and tutor.
            cs.Register(new Struct("stateTable"), stateTable);
            cs.Register(new Struct("tutor"), this);
            //default last move
            stateTable.SetValue("lastmove", "[]");
            // to enable interaction to Prolog clauses
            // by means of the SpyListener interface
            this.prolog.AddSpyHandler(this);
            //for prolog debug information
            prologDebugInfo = new ArrayList();
            // With spy on, solving raises spy events, so richTextBox1 must be assigned before the
            // first Solve.
            prolog.SetSpy(true);


            string prefix = "";
            string corpus = "wsj+nanews_global";
            semanticAnalyzer = new SemanticAnalyzer(prefix + corpus);
            tagger = new NLPlib();

            sac = new Gui_1.SpeechActClassifier();
		}



        // SpyListener interface
        public void SpyEventHandler(Object source, PrologEventArgs e){

            // Always true, so every event is both stored in prologDebugInfo and shown; events
            // without a snapshot get a dashed prefix.
            bool debug = true;

            if (debug)
            {

                if (e.Snapshot == null)
                {
                    prologDebugInfo.Add(e.Msg);
                    richTextBox1.AppendText("-----------" + e.Msg + "\n");

                }
                else
                {
                    prologDebugInfo.Add(e.Msg + e.Snapshot.ToString());

                    richTextBox1.AppendText(e.Msg + e.Snapshot.ToString() + "\n");

                }
                
            }
        }




        public string GetMove(string studentMove)
        {
            // Clears the debug views so they show only this turn.
            richTextBox1.Clear();
            textBox3.Clear();

            // Order matters: LanguageAnalysis and CalculateCosines read studentMove and write sac
            // and the cosine keys before SaySomething runs the Prolog goal.
            stateTable.SetValue("studentMove", studentMove);
            LanguageAnalysis();
            CalculateCosines();
            
            SaySomething();

            string lastMove = (string)stateTable.GetValue("tutorMove");
            // Turns list text into plain words. For example, ['Hello','there'] becomes ['Hello
            // there'] after the "','" step, then ['Hello there after the "']" step, and finally "
            // Hello there " after the "['" step.
            string lastMoveFixed = lastMove.Replace("'|[_|'['", " ").Replace("','", " ").Replace("']", " ").Replace("['", " ");
            
            return lastMoveFixed;

        }


        public void LanguageAnalysis()
        {
            string sacValue = "";
           
            
            string studentMove = (string)stateTable.GetValue("studentMove");

            ArrayList tokens = tagger.tokenize(studentMove);
            ArrayList tagged = tagger.tag(tokens);
            
            sacValue = sac.Classify(studentMove);
            // A text the classifier calls a question but that lacks a trailing question mark is
            // stored as a contribution; "why is that?" stays a question, "why is that" does not.
            if (sacValue.Equals("question") & !studentMove.EndsWith("?"))
                sacValue = "contribution";
            stateTable.SetValue("sac", sacValue);

        }

        public void CalculateCosines()
        {
            string studentMove = (string)stateTable.GetValue("studentMove");
            // Stores one cosine per expectation as text under cosine0, cosine1 and so on,
            // overwriting the previous turn's values.
            for (int i = 0; i < expectations.Count; i++)
            {
                double cos = semanticAnalyzer.CompareTwoStrings((string)expectations[i], studentMove);
                stateTable.SetValue("cosine" + i, cos.ToString());
            }

        }


        public void SaySomething()
        {
            // The first binding, X, becomes the reply. A failed goal stores a fixed fallback
            // string instead, so tutorMove is always set.
            SolveInfo info = prolog.Solve("handlesac(X,[]).");

            string tutorMove;
            if (info.IsSuccess)
                tutorMove = ((Term)info.BindingVars[0]).GetTerm.ToString();
            else
                tutorMove = "somethings wrong with me";

            stateTable.SetValue("tutorMove", tutorMove);

            bool debug = true;
            if (debug)
            {
                Console.WriteLine("-------------------------------------------");
                // Dumps every state entry to textBox3 for inspection.
                foreach (System.Collections.DictionaryEntry s in stateTable.internalHash)
                {
                    textBox3.AppendText(s.Key + " " + s.Value + "\n");
                }
            }

        }

        /// <summary>
        /// Picks the uncovered aspect with the highest cosine. With cosine0=0.2 and aspect 0 false,
        /// cosine1=0.5 and aspect 1 true, and cosine2=0.4 and aspect 2 false, the result is "2". It
        /// throws when no aspect is still false.
        /// </summary>
        public string SelectAspect()
        {
            string selectedAspect = "";
            double maxcosine = -1;

            ArrayList keys = stateTable.GetKeys();

            for (int i = 0; i < keys.Count; i++)
            {
                string key = (string)keys[i];
                if (key.StartsWith("cosine"))
                { 

                    //get cos for this aspect
                    double cos = StringToDouble((string)stateTable.GetValue(key));
                    //get corresponding aspect
                    string aspect = key.Remove(0, 6);
                    //get scorekeeper state
                    string statevalue = (string)stateTable.GetValue(aspect);
                    // A missing aspect key leaves statevalue null, so Equals throws. On equal
                    // cosines the key earlier in GetKeys order is kept.
                    if (cos > maxcosine && statevalue.Equals("false"))
                    {
                        //save max cos
                        maxcosine = cos;
                        //save key selctaed
                        selectedAspect = key.Remove(0, 6);
                    }
                }
            }

            if (selectedAspect == "")
                throw new ApplicationException("No aspect was selected in SelectAspect()");

            return selectedAspect;
        }

        /// <summary>
        /// Also returns true when the table holds no cosine keys at all.
        /// </summary>
        public bool CheckAspectsCovered()
        {
            ArrayList keys = stateTable.GetKeys();

            for (int i = 0; i < keys.Count; i++)
            {
                string key = (string)keys[i];
                if (key.StartsWith("cosine"))
                {
                    string aspect = key.Remove(0, 6);
                    string statevalue = (string)stateTable.GetValue(aspect);
                    if (statevalue.Equals("false"))
                    {
                        //there is one aspect not covered so the student does NOT have
                        //everything correct
                        return false;
                    }
                }
            }

            //all aspects are covered so return true (good enough)
            return true;
        }



        /// <summary>
        /// The keywords are split on single spaces and matched as case-sensitive substrings, so
        /// "cat" matches "concatenate". An empty token from a doubled space is contained in any
        /// text, so the method then returns true.
        /// </summary>
        public bool StringMatch(string keywords)
        {
            string studentMove = (string)stateTable.GetValue("studentMove");
            
            char[] stringSeparators = new char[] { ' ' };
            String[] split = keywords.Split(stringSeparators);
            for (int i = 0; i < split.Length; i++)
            {
                if (studentMove.Contains(split[i]))
                {
                    return true;
                }
            }
            
            return false;
        }


        public bool HighCosine(string completion)
        {

            string studentMove = (string)stateTable.GetValue("studentMove");

            double cos = semanticAnalyzer.CompareTwoStrings(completion, studentMove);
            // Uses a strict greater-than against 0.3. The completion is compared anew rather than
            // read from the stored cosines.
            if (cos > 0.3)
                return true;
            else return false;


        }


        /// <summary>
        /// Starts the count at 1 when none exists and returns true in every case. A non-numeric
        /// stored count makes Parse throw.
        /// </summary>
        public bool IncrementCycleCount()
        {
            if (stateTable.ContainsKey("cycle_count"))
            {
                int n = Int32.Parse((string)stateTable.GetValue("cycle_count"));
                n++;
                stateTable.SetValue("cycle_count", n.ToString());
            }
            else
            {
                stateTable.SetValue("cycle_count", "1");
            }

            return true;
        }


        public double StringToDouble(string value)
        {
            return Double.Parse(value);

        }

        public int StringToInt(string value)
        {
            return Int32.Parse(value);

        }



        /// <summary>
        /// Marks the current aspect covered when either its cosine reaches the threshold or the
        /// cycle count reaches cycleMax. For example, with cycleMax "3", threshold "0.6" and
        /// cycle_count "3", it is marked even at cosine 0.1. Marking also resets current_aspect to
        /// "false" and cycle_count to "0".
        /// </summary>
        public bool UpdateCoverage(string cycleMax, string thresholdString)
        {
            try
            {
                float threshold = float.Parse(thresholdString);

                bool allDone = false;

                string currentAspect = (string)stateTable.GetValue("current_aspect");

                if (stateTable.ContainsKey("cycle_count"))
                {
                    int cycleCount = Int32.Parse((string)stateTable.GetValue("cycle_count"));
                    if (cycleCount >= Int32.Parse(cycleMax))
                        allDone = true;
                }


                // The literal "false" means no current aspect. A null current_aspect throws here
                // and ends in the catch.
                if (!currentAspect.Equals("false"))
                {
                    double cos = Double.Parse((string)stateTable.GetValue("cosine" + currentAspect));
                    if (cos >= threshold)
                        allDone = true;
                }


                if (allDone)
                {
                    if (currentAspect != null)
                    {
                        stateTable.SetValue(currentAspect, "true");
                        //reset the aspect we are working on
                        stateTable.SetValue("current_aspect", "false");
                        //reset the cycle count
                        stateTable.SetValue("cycle_count", "0");
                    }
                }

                //update all aspects if there cosine is too high
                ArrayList keys = stateTable.GetKeys();
                //loop through hashtable (not including tutorMove)
                for (int i = 0; i < keys.Count; i++)
                {

                    string key = (string)keys[i];
                    // This second pass marks every aspect whose cosine reaches the threshold,
                    // whether it is current or not.
                    if (key.StartsWith("cosine"))
                    {
                        double cos = Double.Parse((string)stateTable.GetValue(key));
                        if (cos >= threshold)
                        {
                            string aspect = key.Remove(0, 6);
                            stateTable.SetValue(aspect, "true");
                        }

                    }

                }



                return true;
            }
            catch (Exception e)
            {
                // Any parse or lookup failure is logged and still reported as true. Updates made
                // before the failure stay in place.
                Console.WriteLine(e.Message);
                return true;
            }
        }


        /// <summary>
        /// Joins all expectations, each followed by a space. The result is empty when there are
        /// none.
        /// </summary>
        public string GenerateSummary()
        {
            string summary = "";
            foreach (string line in expectations)
            {
                summary += line +" ";
            }
            return summary;

        }


	}
}
