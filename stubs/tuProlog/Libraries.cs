// Stand-in for tuProlog's libraries. SWI-Prolog has the basic, I/O and ISO predicates built in;
// the CSharpLibrary lets the theory call registered objects: name <- Method(Args) [returns R].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace tuProlog.lib
{
    public class Library
    {
    }

    public class BasicLibrary : Library
    {
    }

    public class IOLibrary : Library
    {
    }

    public class ISOLibrary : Library
    {
    }

    public class CSharpLibrary : Library
    {
        readonly Dictionary<string, object> objects = new Dictionary<string, object>();

        public void Register(Struct name, object obj)
        {
            objects[name.Name] = obj;
        }

        // fields: "call", the object's name, the method's name, then an argument each, as tuprolog.pl writes them.
        // Returns the answer to read back: r(Result), or fail when the method throws or returns null.
        internal string Invoke(string[] fields)
        {
            try
            {
                object obj = objects[fields[1]];
                object[] args = new object[fields.Length - 3];
                for (int i = 0; i < args.Length; i++)
                    args[i] = Argument(fields[i + 3]);
                MethodInfo method = Array.Find(obj.GetType().GetMethods(),
                    m => m.Name == fields[2] && m.GetParameters().Length == args.Length);
                object result = method.Invoke(obj, args);
                if (method.ReturnType == typeof(void))
                    return "r(true).";
                if (result == null)
                    return "fail.";
                if (result is bool)
                    return (bool)result ? "r(true)." : "r(false).";
                if (result is Term || result is int || result is long)
                    return "r(" + result + ").";
                if (result is double || result is float)
                {
                    string number = Convert.ToDouble(result).ToString("R", CultureInfo.InvariantCulture);
                    if (!number.Contains("."))
                        number = number.Contains("E") ? number.Replace("E", ".0E") : number + ".0";
                    return "r(" + number + ").";
                }
                return "r(" + Prolog.Quote(result.ToString()) + ").";
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(fields[1] + " <- " + fields[2] + ": " + (e.InnerException ?? e).Message);
                return "fail.";
            }
        }

        static object Argument(string field)
        {
            string value = field.Substring(2);
            switch (field[0])
            {
                case 'a':
                    string text = "";
                    if (value.Length > 0)
                        foreach (string code in value.Split(','))
                            text += char.ConvertFromUtf32(int.Parse(code));
                    return text;
                case 'i':
                    return int.Parse(value);
                case 'f':
                    return double.Parse(value, CultureInfo.InvariantCulture);
                default:
                    return new Term(value);
            }
        }
    }
}
