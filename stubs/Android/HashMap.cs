// Stand-in for the Java class java.util.HashMap, with the string keys and values the game puts in it.
using System.Collections.Generic;

namespace Android
{
    public class HashMap
    {
        readonly Dictionary<string, string> pairs = new Dictionary<string, string>();

        // As Java's put: returns the value the key had before, or null.
        public string put(string key, string value)
        {
            string previous;
            pairs.TryGetValue(key, out previous);
            pairs[key] = value;
            return previous;
        }

        // As Java's toString: {key=value, key=value}.
        public override string ToString()
        {
            List<string> items = new List<string>();
            foreach (KeyValuePair<string, string> pair in pairs)
            {
                items.Add(pair.Key + "=" + pair.Value);
            }
            return "{" + string.Join(", ", items) + "}";
        }
    }
}
