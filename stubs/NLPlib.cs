// Stand-in for NLPlib, a part-of-speech tagger: tokens are words and punctuation marks; each gets
// a Penn Treebank tag from a small list of closed-class words, else from suffix rules, else NN.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class NLPlib
{
    static readonly Dictionary<string, string> closedClass = new Dictionary<string, string>
    {
        { "the", "DT" }, { "a", "DT" }, { "an", "DT" }, { "this", "DT" }, { "that", "DT" },
        { "i", "PRP" }, { "you", "PRP" }, { "he", "PRP" }, { "she", "PRP" }, { "it", "PRP" }, { "we", "PRP" }, { "they", "PRP" },
        { "is", "VBZ" }, { "are", "VBP" }, { "was", "VBD" }, { "were", "VBD" }, { "be", "VB" }, { "do", "VBP" }, { "does", "VBZ" },
        { "can", "MD" }, { "will", "MD" }, { "would", "MD" }, { "should", "MD" },
        { "of", "IN" }, { "in", "IN" }, { "on", "IN" }, { "at", "IN" }, { "with", "IN" }, { "as", "IN" }, { "by", "IN" }, { "for", "IN" },
        { "and", "CC" }, { "or", "CC" }, { "but", "CC" }, { "not", "RB" }, { "to", "TO" },
        { "what", "WP" }, { "who", "WP" }, { "why", "WRB" }, { "how", "WRB" }, { "where", "WRB" }, { "when", "WRB" }
    };

    public ArrayList tokenize(string text)
    {
        ArrayList tokens = new ArrayList();
        foreach (Match token in Regex.Matches(text, @"[\w']+|[^\w\s]"))
            tokens.Add(token.Value);
        return tokens;
    }

    public ArrayList tag(ArrayList tokens)
    {
        ArrayList tags = new ArrayList();
        foreach (string token in tokens)
        {
            string word = token.ToLowerInvariant(), tag;
            tags.Add(closedClass.TryGetValue(word, out tag) ? tag : OpenClassTag(word));
        }
        return tags;
    }

    static string OpenClassTag(string word)
    {
        if (!char.IsLetterOrDigit(word[0])) return word;
        if (char.IsDigit(word[0])) return "CD";
        if (word.EndsWith("ly")) return "RB";
        if (word.EndsWith("ing")) return "VBG";
        if (word.EndsWith("ed")) return "VBD";
        if (word.EndsWith("s")) return "NNS";
        return "NN";
    }
}
