// Stand-in for VectorSpace.SemanticAnalyzer, an LSA space built from a news corpus: here a plain
// term vector space. The file named by the space holds global term weights, one "term weight" a
// line; a word not listed weighs 1. A text's vector is its lower-cased words' counts times their weights.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace VectorSpace
{
    public class SemanticAnalyzer
    {
        readonly Dictionary<string, double> weights = new Dictionary<string, double>();

        public SemanticAnalyzer(string space)
        {
            foreach (string line in File.ReadAllLines(space))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                    weights[parts[0]] = double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        // The cosine of the two texts' vectors: 1 for the same words, 0 when they share none or one is empty.
        public double CompareTwoStrings(string first, string second)
        {
            Dictionary<string, double> a = Vector(first), b = Vector(second);
            double dot = 0, normA = 0, normB = 0;
            foreach (KeyValuePair<string, double> entry in a)
            {
                double other;
                if (b.TryGetValue(entry.Key, out other))
                    dot += entry.Value * other;
                normA += entry.Value * entry.Value;
            }
            foreach (double value in b.Values)
                normB += value * value;
            return dot == 0 ? 0 : dot / Math.Sqrt(normA * normB);
        }

        Dictionary<string, double> Vector(string text)
        {
            Dictionary<string, double> vector = new Dictionary<string, double>();
            foreach (Match word in Regex.Matches(text.ToLowerInvariant(), "[a-z0-9]+"))
            {
                double weight;
                if (!weights.TryGetValue(word.Value, out weight))
                    weight = 1;
                double sum;
                vector.TryGetValue(word.Value, out sum);
                vector[word.Value] = sum + weight;
            }
            return vector;
        }
    }
}
