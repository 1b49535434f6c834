// Stand-in for DevExpress criteria (DevExpress.Data.Filtering): the operator tree and its evaluation on the stored
// objects of the XPO stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// A condition or value over a stored object. Member paths are dotted ("Plugin.PluginInfo.Name"); "This" is
    /// the object itself.
    /// </summary>
    public abstract class CriteriaOperator
    {
        /// <summary>
        /// Reads criteria text; each "?" takes the next parameter.
        /// </summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters) => new CriteriaParser(criteria, parameters).Parse();

        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.And, operands);

        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => GroupOperator.Combine(GroupOperatorType.And, operands);

        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);

        public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);

        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) => And(left, right);

        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right) => Or(left, right);

        public static CriteriaOperator operator !(CriteriaOperator operand) => new UnaryOperator(UnaryOperatorType.Not, operand);

        internal abstract object Evaluate(Row row);
    }

    public sealed class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        internal override object Evaluate(Row row) => row.GetValue(PropertyName);
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; }

        internal override object Evaluate(Row row) => Value;
    }

    /// <summary>
    /// Only the six comparisons exist in this stub; the DevExpress enum also has arithmetic and
    /// bitwise kinds such as Plus, Minus, Multiply, Divide, Modulo and BitwiseAnd.
    /// </summary>
    public enum BinaryOperatorType
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        LessOrEqual,
        GreaterOrEqual
    }

    public sealed class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type = BinaryOperatorType.Equal)
            : this(new OperandProperty(propertyName), value as CriteriaOperator ?? new OperandValue(value), type)
        {
        }

        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }

        public CriteriaOperator LeftOperand { get; }

        public CriteriaOperator RightOperand { get; }

        public BinaryOperatorType OperatorType { get; }

        internal override object Evaluate(Row row)
        {
            var left = LeftOperand.Evaluate(row);
            var right = RightOperand.Evaluate(row);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal:
                    return ValueComparer.AreEqual(left, right);
                case BinaryOperatorType.NotEqual:
                    return !ValueComparer.AreEqual(left, right);
            }
            // An ordering against null is unknown, as in SQL.
            if (left == null || right == null)
                return null;
            var order = ValueComparer.Instance.Compare(left, right);
            switch (OperatorType)
            {
                case BinaryOperatorType.Greater:
                    return order > 0;
                case BinaryOperatorType.Less:
                    return order < 0;
                case BinaryOperatorType.LessOrEqual:
                    return order <= 0;
                default:
                    return order >= 0;
            }
        }
    }

    /// <summary>
    /// Only Not and IsNull exist in this stub; the DevExpress enum also has BitwiseNot, Plus and
    /// Minus.
    /// </summary>
    public enum UnaryOperatorType
    {
        Not,
        IsNull
    }

    public sealed class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand)
        {
            OperatorType = operatorType;
            Operand = operand;
        }

        public UnaryOperatorType OperatorType { get; }

        public CriteriaOperator Operand { get; }

        internal override object Evaluate(Row row)
        {
            var value = Operand.Evaluate(row);
            return OperatorType == UnaryOperatorType.IsNull ? value == null : !CriteriaEvaluator.IsTrue(value);
        }
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    public sealed class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
            : this(type, (IEnumerable<CriteriaOperator>) operands)
        {
        }

        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = operands.ToList();
        }

        public GroupOperatorType OperatorType { get; }

        public IList<CriteriaOperator> Operands { get; }

        /// <summary>
        /// Joins the operands that are not null; none gives null (no condition), one gives itself.
        /// </summary>
        public static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            var list = operands.Where(item => !ReferenceEquals(item, null)).ToList();
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }

        internal override object Evaluate(Row row) =>
            OperatorType == GroupOperatorType.And
                ? Operands.All(item => CriteriaEvaluator.IsTrue(item.Evaluate(row)))
                : Operands.Any(item => CriteriaEvaluator.IsTrue(item.Evaluate(row)));
    }

    public sealed class InOperator : CriteriaOperator
    {
        public InOperator(string propertyName, IEnumerable values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(item => item as CriteriaOperator ?? new OperandValue(item)))
        {
        }

        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands = operands.ToList();
        }

        public CriteriaOperator LeftOperand { get; }

        public IList<CriteriaOperator> Operands { get; }

        internal override object Evaluate(Row row)
        {
            var value = LeftOperand.Evaluate(row);
            return Operands.Any(item => ValueComparer.AreEqual(value, item.Evaluate(row)));
        }
    }

    /// <summary>
    /// Call of a criteria function: IsInstanceOfType(This, 'Full.Type.Name') and IsExactType(This, ...).
    /// </summary>
    public sealed class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(string functionName, params CriteriaOperator[] operands)
        {
            FunctionName = functionName;
            Operands = operands;
        }

        public string FunctionName { get; }

        public IList<CriteriaOperator> Operands { get; }

        internal override object Evaluate(Row row)
        {
            var values = Operands.Select(item => item.Evaluate(row)).ToList();
            // Only IsInstanceOfType and IsExactType are evaluated in this stub, and any other name
            // throws NotSupportedException; DevExpress evaluates its many built-in functions as
            // well.
            switch (FunctionName.ToUpperInvariant())
            {
                case "ISINSTANCEOFTYPE":
                    return values[0] is Row target && values[1] != null && SelfAndBases(target.Type).Any(type => NameFits(type, values[1].ToString()));
                case "ISEXACTTYPE":
                    return values[0] is Row exact && values[1] != null && NameFits(exact.Type, values[1].ToString());
                default:
                    throw new NotSupportedException($"The criteria function {FunctionName} is not supported by the stand-in.");
            }
        }

        private static IEnumerable<Type> SelfAndBases(Type type)
        {
            for (; type != null; type = type.BaseType)
                yield return type;
        }

        private static bool NameFits(Type type, string name) => type.FullName == name || type.Name == name;
    }

    /// <summary>
    /// This stub has no Single member, unlike the DevExpress Aggregate enum.
    /// </summary>
    public enum Aggregate
    {
        Exists,
        Count,
        Max,
        Min,
        Sum,
        Avg
    }

    /// <summary>
    /// An aggregate over an association collection of the object ("Items[condition].Count()").
    /// </summary>
    public class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand(string collectionProperty, CriteriaOperator aggregatedExpression, Aggregate aggregateType, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty;
            AggregatedExpression = aggregatedExpression;
            AggregateType = aggregateType;
            Condition = condition;
        }

        public string CollectionProperty { get; }

        public CriteriaOperator AggregatedExpression { get; }

        public Aggregate AggregateType { get; }

        public CriteriaOperator Condition { get; }

        internal override object Evaluate(Row row) => Compute(((IEnumerable<Row>) row.GetValue(CollectionProperty)) ?? Enumerable.Empty<Row>());

        internal object Compute(IEnumerable<Row> rows)
        {
            var matching = rows.Where(item => CriteriaEvaluator.Fit(Condition, item));
            switch (AggregateType)
            {
                case Aggregate.Exists:
                    return matching.Any();
                case Aggregate.Count:
                    return matching.Count();
            }
            var values = matching.Select(item => AggregatedExpression.Evaluate(item)).Where(item => item != null).ToList();
            if (values.Count == 0)
                return null;
            switch (AggregateType)
            {
                case Aggregate.Max:
                    return values.OrderBy(item => item, ValueComparer.Instance).Last();
                case Aggregate.Min:
                    return values.OrderBy(item => item, ValueComparer.Instance).First();
                case Aggregate.Sum:
                    return values.Sum(Convert.ToDecimal);
                default:
                    return values.Average(Convert.ToDecimal);
            }
        }
    }

    /// <summary>
    /// True when any object of the collection fits the condition.
    /// </summary>
    public sealed class ContainsOperator : AggregateOperand
    {
        public ContainsOperator(string collectionProperty, CriteriaOperator condition)
            : base(collectionProperty, null, Aggregate.Exists, condition)
        {
        }
    }

    /// <summary>
    /// An aggregate over all stored objects of a class ("[&lt;Class&gt;][condition].Max(Member)"), the class named by its
    /// short or full name.
    /// </summary>
    public sealed class JoinOperand : CriteriaOperator
    {
        public JoinOperand(string joinTypeName, CriteriaOperator condition, Aggregate type, CriteriaOperator aggregatedExpression)
        {
            JoinTypeName = joinTypeName;
            Condition = condition;
            AggregateType = type;
            AggregatedExpression = aggregatedExpression;
        }

        public string JoinTypeName { get; }

        public CriteriaOperator Condition { get; }

        public Aggregate AggregateType { get; }

        public CriteriaOperator AggregatedExpression { get; }

        internal override object Evaluate(Row row) =>
            new AggregateOperand(null, AggregatedExpression, AggregateType, Condition)
                .Compute(row.View.Rows(CriteriaEvaluator.FindPersistentType(JoinTypeName)).Where(item => !item.Deleted));
    }

    internal static class CriteriaEvaluator
    {
        private static readonly Dictionary<string, Type> PersistentTypes = new Dictionary<string, Type>();

        public static bool Fit(CriteriaOperator criteria, Row row) => ReferenceEquals(criteria, null) || IsTrue(criteria.Evaluate(row));

        public static object Evaluate(CriteriaOperator criteria, Row row) => criteria.Evaluate(row);

        public static bool IsTrue(object value) => value is bool flag && flag;

        public static Type FindPersistentType(string name)
        {
            lock (PersistentTypes)
            {
                if (PersistentTypes.TryGetValue(name, out var known))
                    return known;
                var found = AppDomain.CurrentDomain.GetAssemblies()
                                .SelectMany(item =>
                                {
                                    try
                                    {
                                        return item.GetTypes();
                                    }
                                    catch (System.Reflection.ReflectionTypeLoadException e)
                                    {
                                        return e.Types.Where(type => type != null).ToArray();
                                    }
                                })
                                .Where(type => typeof(XPBaseObject).IsAssignableFrom(type))
                                .OrderBy(type => type.FullName == name ? 0 : 1)
                                .FirstOrDefault(type => type.FullName == name || type.Name == name)
                            ?? throw new InvalidOperationException($"No persistent class is named {name}.");
                PersistentTypes[name] = found;
                return found;
            }
        }
    }

    /// <summary>
    /// Compares values the way the criteria do: numbers and enums by value, strings ignoring case (as the SQL
    /// collation did), a Guid with its text, stored objects (rows or session objects) by key.
    /// </summary>
    internal sealed class ValueComparer : IComparer<object>
    {
        public static readonly ValueComparer Instance = new ValueComparer();

        public static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
                return left == null && right == null;
            var leftKey = KeyOf(left);
            var rightKey = KeyOf(right);
            if (leftKey != null || rightKey != null)
            {
                if (ReferenceEquals(left, right))
                    return true;
                return AreEqual(leftKey ?? left, rightKey ?? right);
            }
            if (IsNumber(left) && IsNumber(right))
                return Convert.ToDecimal(left) == Convert.ToDecimal(right);
            if (left is string leftText && right is string rightText)
                return string.Equals(leftText, rightText, StringComparison.OrdinalIgnoreCase);
            if (left is Guid && right is string || left is string && right is Guid)
                return Guid.TryParse(left.ToString(), out var leftGuid) && Guid.TryParse(right.ToString(), out var rightGuid) && leftGuid == rightGuid;
            if (left is byte[] leftBytes && right is byte[] rightBytes)
                return leftBytes.SequenceEqual(rightBytes);
            return left.Equals(right);
        }

        public int Compare(object left, object right)
        {
            if (left == null || right == null)
                return left == null ? (right == null ? 0 : -1) : 1;
            left = KeyOf(left) ?? left;
            right = KeyOf(right) ?? right;
            if (IsNumber(left) && IsNumber(right))
                return Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
            if (left is string leftText && right is string rightText)
                return string.Compare(leftText, rightText, StringComparison.CurrentCultureIgnoreCase);
            return ((IComparable) left).CompareTo(right);
        }

        private static object KeyOf(object value) => value is Row row ? row.Key : value is XPBaseObject item ? item.Key : null;

        private static bool IsNumber(object value)
        {
            var code = Type.GetTypeCode(value.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }
}
