// Stand-in for DevExpress criteria (DevExpress.Data.Filtering): reads criteria text into the operator tree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Criteria language: members (Name, A.B, [Name]), literals ('text', numbers, #date#, True, False, Null), "?"
    /// parameters, = == &lt;&gt; != &lt; &lt;= &gt; &gt;=, Is [Not] Null, [Not] In (...), And/&amp;&amp;, Or/||, Not/!,
    /// parentheses, functions (Name(args)), collection aggregates (Items[condition].Count(), .Exists(), .Max(x),
    /// .Min(x), .Sum(x), .Avg(x)) and free joins ([&lt;Class&gt;][condition].Max(x)).
    /// </summary>
    internal sealed class CriteriaParser
    {
        private enum Kind
        {
            Name,
            BracketName,
            JoinType,
            ConditionOpen,
            ConditionClose,
            Value,
            Parameter,
            Operator,
            Open,
            Close,
            Comma,
            Dot,
            End
        }

        private readonly string text;
        private readonly object[] parameters;
        private readonly List<Token> tokens = new List<Token>();
        private int position;
        private int parameterIndex;

        public CriteriaParser(string text, object[] parameters)
        {
            this.text = text;
            this.parameters = parameters ?? new object[0];
            Tokenize();
        }

        public CriteriaOperator Parse()
        {
            if (Current.Kind == Kind.End)
                return null;
            var result = ParseOr();
            Expect(Kind.End);
            return result;
        }

        private Token Current => tokens[position];

        private CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (IsKeyword("OR") || IsOperator("||"))
            {
                position++;
                operands.Add(ParseAnd());
            }
            return GroupOperator.Combine(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (IsKeyword("AND") || IsOperator("&&"))
            {
                position++;
                operands.Add(ParseNot());
            }
            return GroupOperator.Combine(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            if (!IsKeyword("NOT") && !IsOperator("!"))
                return ParseComparison();
            position++;
            return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParsePrimary();
            if (Current.Kind == Kind.Operator && Comparisons.TryGetValue(Current.Text, out var type))
            {
                position++;
                return new BinaryOperator(left, ParsePrimary(), type);
            }
            if (IsKeyword("IS"))
            {
                position++;
                var negate = IsKeyword("NOT");
                if (negate)
                    position++;
                if (!IsKeyword("NULL"))
                    throw Error("Null expected after Is");
                position++;
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return negate ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            var notIn = IsKeyword("NOT") && tokens[position + 1].Kind == Kind.Name && tokens[position + 1].Text.Equals("IN", StringComparison.OrdinalIgnoreCase);
            if (notIn)
                position++;
            // Like and Between are not read in this stub. A criterion such as Name Like 'A%'
            // returns here and then fails the end check with FormatException, while the DevExpress
            // criteria language accepts both.
            if (!IsKeyword("IN"))
                return left;
            position++;
            Expect(Kind.Open);
            var values = new List<CriteriaOperator> { ParsePrimary() };
            while (Current.Kind == Kind.Comma)
            {
                position++;
                values.Add(ParsePrimary());
            }
            Expect(Kind.Close);
            CriteriaOperator inOperator = new InOperator(left, values);
            return notIn ? new UnaryOperator(UnaryOperatorType.Not, inOperator) : inOperator;
        }

        private CriteriaOperator ParsePrimary()
        {
            var token = Current;
            position++;
            switch (token.Kind)
            {
                case Kind.Open:
                    var inner = ParseOr();
                    Expect(Kind.Close);
                    return inner;
                case Kind.Parameter:
                    if (parameterIndex >= parameters.Length)
                        throw Error("More ? than parameters");
                    return new OperandValue(parameters[parameterIndex++]);
                case Kind.Value:
                    return new OperandValue(token.Value);
                case Kind.JoinType:
                    var joinCondition = ParseCondition();
                    var join = ParseAggregate();
                    return new JoinOperand(token.Text, joinCondition, join.Item1, join.Item2);
                case Kind.BracketName:
                    return ParseMember(token.Text);
                case Kind.Name:
                    switch (token.Text.ToUpperInvariant())
                    {
                        case "TRUE":
                            return new OperandValue(true);
                        case "FALSE":
                            return new OperandValue(false);
                        case "NULL":
                            return new OperandValue(null);
                    }
                    if (Current.Kind != Kind.Open)
                        return ParseMember(token.Text);
                    position++;
                    var arguments = new List<CriteriaOperator>();
                    if (Current.Kind != Kind.Close)
                    {
                        arguments.Add(ParseOr());
                        while (Current.Kind == Kind.Comma)
                        {
                            position++;
                            arguments.Add(ParseOr());
                        }
                    }
                    Expect(Kind.Close);
                    // "Items.Count()" is an aggregate of the collection Items.
                    var dot = token.Text.LastIndexOf('.');
                    if (dot > 0 && Enum.TryParse(token.Text.Substring(dot + 1), true, out Aggregate dotted))
                        return new AggregateOperand(token.Text.Substring(0, dot), arguments.FirstOrDefault(), dotted, null);
                    return new FunctionOperator(token.Text, arguments.ToArray());
                default:
                    position--;
                    throw Error($"Unexpected '{token.Text}'");
            }
        }

        private CriteriaOperator ParseMember(string name)
        {
            if (Current.Kind != Kind.ConditionOpen)
                return new OperandProperty(name);
            var condition = ParseCondition();
            var aggregate = ParseAggregate();
            return new AggregateOperand(name, aggregate.Item2, aggregate.Item1, condition);
        }

        private CriteriaOperator ParseCondition()
        {
            Expect(Kind.ConditionOpen);
            var condition = Current.Kind == Kind.ConditionClose ? null : ParseOr();
            Expect(Kind.ConditionClose);
            return condition;
        }

        private Tuple<Aggregate, CriteriaOperator> ParseAggregate()
        {
            Expect(Kind.Dot);
            var name = Current;
            if (name.Kind != Kind.Name || !Enum.TryParse(name.Text, true, out Aggregate aggregate))
                throw Error("Aggregate expected");
            position++;
            Expect(Kind.Open);
            var expression = Current.Kind == Kind.Close ? null : ParseOr();
            Expect(Kind.Close);
            return Tuple.Create(aggregate, expression);
        }

        private bool IsKeyword(string keyword) => Current.Kind == Kind.Name && Current.Text.Equals(keyword, StringComparison.OrdinalIgnoreCase);

        private bool IsOperator(string op) => Current.Kind == Kind.Operator && Current.Text == op;

        private void Expect(Kind kind)
        {
            if (Current.Kind != kind)
                throw Error($"{kind} expected");
            position++;
        }

        private Exception Error(string message) => new FormatException($"{message} at {Current.Start} in criteria \"{text}\".");

        private static readonly Dictionary<string, BinaryOperatorType> Comparisons = new Dictionary<string, BinaryOperatorType>
        {
            { "=", BinaryOperatorType.Equal },
            { "==", BinaryOperatorType.Equal },
            { "<>", BinaryOperatorType.NotEqual },
            { "!=", BinaryOperatorType.NotEqual },
            { "<", BinaryOperatorType.Less },
            { "<=", BinaryOperatorType.LessOrEqual },
            { ">", BinaryOperatorType.Greater },
            { ">=", BinaryOperatorType.GreaterOrEqual }
        };

        private void Tokenize()
        {
            var i = 0;
            while (true)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                    i++;
                var start = i;
                if (i >= text.Length)
                {
                    tokens.Add(new Token(Kind.End, "end", null, start));
                    return;
                }
                var c = text[i];
                var last = tokens.Count == 0 ? Kind.End : tokens[tokens.Count - 1].Kind;
                if (c == '[')
                {
                    var close = text.IndexOf(']', i);
                    if (i + 1 < text.Length && text[i + 1] == '<')
                    {
                        var end = text.IndexOf(">]", i, StringComparison.Ordinal);
                        if (end < 0)
                            throw new FormatException($"Unclosed [< at {i} in criteria \"{text}\".");
                        tokens.Add(new Token(Kind.JoinType, text.Substring(i + 2, end - i - 2).Trim(), null, start));
                        i = end + 2;
                    }
                    else if (last == Kind.Name || last == Kind.BracketName || last == Kind.JoinType)
                    {
                        tokens.Add(new Token(Kind.ConditionOpen, "[", null, start));
                        i++;
                    }
                    else
                    {
                        if (close < 0)
                            throw new FormatException($"Unclosed [ at {i} in criteria \"{text}\".");
                        tokens.Add(new Token(Kind.BracketName, text.Substring(i + 1, close - i - 1), null, start));
                        i = close + 1;
                    }
                }
                else if (c == ']')
                {
                    tokens.Add(new Token(Kind.ConditionClose, "]", null, start));
                    i++;
                }
                else if (c == '\'')
                {
                    var value = new StringBuilder();
                    for (i++; ; i++)
                    {
                        if (i >= text.Length)
                            throw new FormatException($"Unclosed string at {start} in criteria \"{text}\".");
                        if (text[i] != '\'')
                            value.Append(text[i]);
                        else if (i + 1 < text.Length && text[i + 1] == '\'')
                            value.Append(text[++i]);
                        else
                            break;
                    }
                    i++;
                    tokens.Add(new Token(Kind.Value, value.ToString(), value.ToString(), start));
                }
                else if (c == '#')
                {
                    var end = text.IndexOf('#', i + 1);
                    var date = text.Substring(i + 1, end - i - 1);
                    tokens.Add(new Token(Kind.Value, date, DateTime.Parse(date, CultureInfo.InvariantCulture), start));
                    i = end + 1;
                }
                else if (char.IsDigit(c) || c == '-' && i + 1 < text.Length && char.IsDigit(text[i + 1]) && last != Kind.Value && last != Kind.Name && last != Kind.BracketName && last != Kind.Close && last != Kind.Parameter)
                {
                    i++;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                        i++;
                    var number = text.Substring(start, i - start);
                    object value;
                    if (number.Contains("."))
                        value = double.Parse(number, CultureInfo.InvariantCulture);
                    else if (int.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var small))
                        value = small;
                    else if (long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var large))
                        value = large;
                    else
                        value = decimal.Parse(number, CultureInfo.InvariantCulture);
                    tokens.Add(new Token(Kind.Value, number, value, start));
                }
                else if (char.IsLetter(c) || c == '_' || c == '^')
                {
                    i++;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.' && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_')))
                        i++;
                    tokens.Add(new Token(Kind.Name, text.Substring(start, i - start), null, start));
                }
                else if (c == '?')
                {
                    tokens.Add(new Token(Kind.Parameter, "?", null, start));
                    i++;
                }
                else if ("(),.".IndexOf(c) >= 0)
                {
                    tokens.Add(new Token(c == '(' ? Kind.Open : c == ')' ? Kind.Close : c == ',' ? Kind.Comma : Kind.Dot, c.ToString(), null, start));
                    i++;
                }
                else
                {
                    // Arithmetic signs such as +, *, / and %, and a minus that does not start a
                    // number, are not in this list and give FormatException in this stub, while
                    // the DevExpress criteria language reads them as arithmetic operators.
                    var op = new[] { "==", "<>", "!=", "<=", ">=", "&&", "||", "=", "<", ">", "!" }.FirstOrDefault(item => string.CompareOrdinal(text, i, item, 0, item.Length) == 0)
                             ?? throw new FormatException($"Unexpected '{c}' at {i} in criteria \"{text}\".");
                    tokens.Add(new Token(Kind.Operator, op, null, start));
                    i += op.Length;
                }
            }
        }

        private sealed class Token
        {
            public Token(Kind kind, string text, object value, int start)
            {
                Kind = kind;
                Text = text;
                Value = value;
                Start = start;
            }

            public Kind Kind { get; }

            public string Text { get; }

            public object Value { get; }

            public int Start { get; }
        }
    }
}
