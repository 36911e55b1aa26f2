using System.Collections;

namespace OpenTutor
{
    /// <summary>
    /// The tutor's state: what the dialogue script and the Tutor know of the current dialogue, by name.
    /// </summary>
    internal class StateTable
    {
        public Hashtable internalHash = new Hashtable();

        public void SetValue(string key, object value)
        {
            internalHash[key] = value;
        }

        public object GetValue(string key)
        {
            return internalHash[key];
        }

        public ArrayList GetKeys()
        {
            return new ArrayList(internalHash.Keys);
        }

        public bool ContainsKey(string key)
        {
            return internalHash.ContainsKey(key);
        }
    }
}
