/*
 * Immutable name/value pair. FromString splits on '=' and drops empty pieces, so only exactly two
 * non-empty pieces give a parameter: "a==b" gives a/b, while "a=b=c" and "=b" give null.
 */
using System;

namespace ElmeBex.Datas
{
    public class FHParameter
    {
        public FHParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public static FHParameter FromString(string inStr)
        {
            var t = inStr.Split(new char[1] { '=' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 2)
                return new FHParameter(t[0], t[1]);
            return null;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }
}
