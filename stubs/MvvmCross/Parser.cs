// Stands in for MvvmCross (MvvmCross 6) text bindings (the "Swiss"/"Tibet" syntax,
// MvvmCross.Binding.Binders): "Target Source[, Converter=Name][, ConverterParameter=X]
// [, FallbackValue=X][, Mode=TwoWay]; Target2 ...". The source is a property path or an expression
// of literals ('text', "text", numbers, true, false, null), paths, '+', '&&', '||', parentheses and
// calls: If/Or/And/Not/Format, or a named value converter (Name(path[, parameter])).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using MvvmCross.Binding.Bindings.Source;

namespace MvvmCross.Binding.Binders
{
    public static class MvxBindingDescriptionParser
    {
        /// <summary>All bindings of a text such as "Text Name; Visible IsShown, Converter=Not".</summary>
        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            // Bad text throws a FormatException from Reader.Error in this stub, whereas MvvmCross
            // logs an error and returns null for the bindings.
            var result = new List<MvxBindingDescription>();
            var r = new Reader(text ?? "");
            while (true)
            {
                r.SkipSpace();
                if (r.End) break;
                if (r.Peek == ';') { r.Pos++; continue; }
                var d = new MvxBindingDescription { TargetName = r.Identifier() };
                ParseRest(r, d);
                result.Add(d);
                r.SkipSpace();
                if (!r.End && r.Peek != ';') throw r.Error("';' expected");
            }
            return result;
        }

        /// <summary>Fills the source (and any Converter=..., Mode=... parts) of a description.</summary>
        public static void ParseSource(string text, MvxBindingDescription description)
        {
            var r = new Reader(text ?? "");
            ParseRest(r, description);
            r.SkipSpace();
            if (!r.End) throw r.Error("unexpected text");
        }

        /// <summary>
        /// CommandParameter is not among these keys, so "CommandParameter=x" after the source
        /// throws here, while MvvmCross accepts it and passes the value through its
        /// CommandParameter converter.
        /// </summary>
        static readonly string[] Keys = { "Path", "Converter", "ConverterParameter", "FallbackValue", "Mode" };

        static void ParseRest(Reader r, MvxBindingDescription d)
        {
            bool first = true;
            while (true)
            {
                r.SkipSpace();
                if (r.End || r.Peek == ';') break;
                if (!first) { r.Expect(','); r.SkipSpace(); }
                var key = r.KeyAhead(Keys);
                if (key == null)
                {
                    if (!first) throw r.Error("key=value expected");
                    d.Source = Simplify(Expression(r), d);
                }
                else if (key == "Path") d.Source = Simplify(Expression(r), d);
                else if (key == "Converter") { d.ConverterName = r.Identifier(); d.Converter = null; }
                else if (key == "ConverterParameter") d.ConverterParameter = Value(r);
                else if (key == "FallbackValue") d.FallbackValue = Value(r);
                else d.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), r.Identifier(), true);
                first = false;
            }
            if (d.Source == null) d.Source = new MvxPathSourceStepDescription { SourcePropertyPath = "" };
        }

        /// <summary>An outer named converter over one path becomes the binding's converter, so two-way works.</summary>
        static MvxSourceStepDescription Simplify(MvxSourceStepDescription s, MvxBindingDescription d)
        {
            if (s is MvxCombinerSourceStepDescription c && !MvxCombinerSourceStep.IsBuiltIn(c.Name) && c.InnerSteps.Count >= 1 && c.InnerSteps.Count <= 2
                && c.InnerSteps[0] is MvxPathSourceStepDescription && (c.InnerSteps.Count == 1 || c.InnerSteps[1] is MvxLiteralSourceStepDescription))
            {
                d.ConverterName = c.Name;
                d.Converter = null;
                if (c.InnerSteps.Count == 2) d.ConverterParameter = ((MvxLiteralSourceStepDescription)c.InnerSteps[1]).Literal;
                return c.InnerSteps[0];
            }
            return s;
        }

        static object Value(Reader r) => Primary(r) is MvxLiteralSourceStepDescription l ? l.Literal : throw r.Error("literal expected");

        /// <summary>
        /// The only operators are '||', '&amp;&amp;' and '+', with '+' binding tightest.
        /// MvvmCross's Tibet syntax also has '-', '*', '/', '%' and comparisons such as '==' and
        /// '&gt;'. This stub stops the value at any of those, and ParseRest then throws for the
        /// missing ','.
        /// </summary>
        static MvxSourceStepDescription Expression(Reader r) => Binary(r, "||", "Or", rr => Binary(rr, "&&", "And", rrr => Binary(rrr, "+", "Add", Primary)));

        static MvxSourceStepDescription Binary(Reader r, string op, string name, Func<Reader, MvxSourceStepDescription> next)
        {
            var left = next(r);
            while (true)
            {
                r.SkipSpace();
                if (!r.TryTake(op)) return left;
                left = new MvxCombinerSourceStepDescription { Name = name, InnerSteps = { left, next(r) } };
            }
        }

        static MvxSourceStepDescription Primary(Reader r)
        {
            r.SkipSpace();
            if (r.End) throw r.Error("value expected");
            var c = r.Peek;
            if (c == '\'' || c == '"') return new MvxLiteralSourceStepDescription { Literal = r.Quoted() };
            if (char.IsDigit(c) || (c == '-' && r.Pos + 1 < r.Text.Length && char.IsDigit(r.Text[r.Pos + 1]))) return new MvxLiteralSourceStepDescription { Literal = r.Number() };
            if (c == '(')
            {
                r.Pos++;
                var inner = Expression(r);
                r.SkipSpace();
                r.Expect(')');
                return inner;
            }
            if (c == '.') { r.Pos++; return new MvxPathSourceStepDescription { SourcePropertyPath = "" }; }
            var name = r.Identifier();
            r.SkipSpace();
            if (!r.End && r.Peek == '(')
            {
                r.Pos++;
                var call = new MvxCombinerSourceStepDescription { Name = name };
                r.SkipSpace();
                while (!r.End && r.Peek != ')')
                {
                    call.InnerSteps.Add(Expression(r));
                    r.SkipSpace();
                    if (!r.End && r.Peek == ',') r.Pos++;
                    r.SkipSpace();
                }
                r.Expect(')');
                return call;
            }
            switch (name)
            {
                case "true": return new MvxLiteralSourceStepDescription { Literal = true };
                case "false": return new MvxLiteralSourceStepDescription { Literal = false };
                case "null": return new MvxLiteralSourceStepDescription { Literal = null };
                default: return new MvxPathSourceStepDescription { SourcePropertyPath = name };
            }
        }

        sealed class Reader
        {
            public readonly string Text;
            public int Pos;
            public Reader(string text) { Text = text; }
            public bool End => Pos >= Text.Length;
            public char Peek => Text[Pos];
            public Exception Error(string what) => new FormatException($"Binding text \"{Text}\" at {Pos}: {what}");
            public void SkipSpace() { while (!End && char.IsWhiteSpace(Peek)) Pos++; }
            public void Expect(char c) { if (End || Peek != c) throw Error($"'{c}' expected"); Pos++; }
            public bool TryTake(string s) { if (string.CompareOrdinal(Text, Pos, s, 0, s.Length) != 0) return false; Pos += s.Length; return true; }

            /// <summary>A name or dotted path (letters, digits, '_', '.').</summary>
            public string Identifier()
            {
                SkipSpace();
                int start = Pos;
                while (!End && (char.IsLetterOrDigit(Peek) || Peek == '_' || Peek == '.')) Pos++;
                if (Pos == start) throw Error("name expected");
                return Text.Substring(start, Pos - start);
            }

            /// <summary>Takes "Key=" when one of the keys comes next.</summary>
            public string KeyAhead(string[] keys)
            {
                foreach (var k in keys)
                {
                    int p = Pos + k.Length;
                    if (!TryTake(k)) continue;
                    while (!End && char.IsWhiteSpace(Peek)) Pos++;
                    if (!End && Peek == '=' && (Pos + 1 >= Text.Length || Text[Pos + 1] != '=')) { Pos++; SkipSpace(); return k; }
                    Pos = p - k.Length;
                }
                return null;
            }

            public string Quoted()
            {
                var q = Text[Pos++];
                var sb = new StringBuilder();
                while (!End && Peek != q)
                {
                    if (Peek == '\\' && Pos + 1 < Text.Length) Pos++;
                    sb.Append(Text[Pos++]);
                }
                Expect(q);
                return sb.ToString();
            }

            public object Number()
            {
                int start = Pos++;
                while (!End && (char.IsDigit(Peek) || Peek == '.')) Pos++;
                var s = Text.Substring(start, Pos - start);
                return s.Contains(".") ? (object)double.Parse(s, CultureInfo.InvariantCulture) : int.Parse(s, CultureInfo.InvariantCulture);
            }
        }
    }
}
