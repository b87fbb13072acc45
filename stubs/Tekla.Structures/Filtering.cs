// Stand-in for the Tekla Structures Open API filters (the CAD host, not on these machines): each
// expression is evaluated on one object of the in-memory model.
using System.Collections.Generic;
using Tekla.Structures.Model;

namespace Tekla.Structures.Filtering
{
    public enum NumericOperatorType { IS_EQUAL }

    public enum StringOperatorType { IS_EQUAL }

    public enum BinaryFilterOperatorType { BOOLEAN_AND, BOOLEAN_OR }

    public abstract class FilterExpression
    {
        internal abstract object Evaluate(ModelObject modelObject);

        internal bool Matches(ModelObject modelObject) { return true.Equals(Evaluate(modelObject)); }
    }

    public class NumericConstantFilterExpression : FilterExpression
    {
        readonly TeklaStructuresDatabaseTypeEnum value;

        public NumericConstantFilterExpression(TeklaStructuresDatabaseTypeEnum value) { this.value = value; }

        internal override object Evaluate(ModelObject modelObject) { return value; }
    }

    public class StringConstantFilterExpression : FilterExpression
    {
        readonly string value;

        public StringConstantFilterExpression(string value) { this.value = value; }

        internal override object Evaluate(ModelObject modelObject) { return value; }
    }

    /// <summary>
    /// IS_EQUAL is the only operator: the two sides are compared by value.
    /// </summary>
    public class BinaryFilterExpression : FilterExpression
    {
        readonly FilterExpression left, right;

        public BinaryFilterExpression(FilterExpression left, NumericOperatorType operatorType, FilterExpression right)
        {
            this.left = left;
            this.right = right;
        }

        public BinaryFilterExpression(FilterExpression left, StringOperatorType operatorType, FilterExpression right)
        {
            this.left = left;
            this.right = right;
        }

        internal override object Evaluate(ModelObject modelObject) { return Equals(left.Evaluate(modelObject), right.Evaluate(modelObject)); }
    }

    public class BinaryFilterExpressionItem
    {
        internal readonly FilterExpression Expression;
        /// <summary>
        /// Joins this item to the next one.
        /// </summary>
        internal readonly BinaryFilterOperatorType Operator;

        public BinaryFilterExpressionItem(FilterExpression expression, BinaryFilterOperatorType operatorType = BinaryFilterOperatorType.BOOLEAN_AND)
        {
            Expression = expression;
            Operator = operatorType;
        }
    }

    public class BinaryFilterExpressionCollection : FilterExpression
    {
        readonly List<BinaryFilterExpressionItem> items = new List<BinaryFilterExpressionItem>();

        public void Add(BinaryFilterExpressionItem item) { items.Add(item); }

        internal override object Evaluate(ModelObject modelObject)
        {
            bool result = false;
            BinaryFilterOperatorType join = BinaryFilterOperatorType.BOOLEAN_OR;
            foreach (BinaryFilterExpressionItem item in items)
            {
                bool match = item.Expression.Matches(modelObject);
                result = join == BinaryFilterOperatorType.BOOLEAN_AND ? result && match : result || match;
                join = item.Operator;
            }
            return result;
        }
    }
}

namespace Tekla.Structures.Filtering.Categories
{
    public static class ObjectFilterExpressions
    {
        public class Type : FilterExpression
        {
            internal override object Evaluate(ModelObject modelObject)
            {
                // Any object that is not a Reinforcement reads as PART in this stub, whereas Tekla
                // gives each object its own database type.
                return modelObject is Reinforcement ? TeklaStructuresDatabaseTypeEnum.REBAR : TeklaStructuresDatabaseTypeEnum.PART;
            }
        }
    }

    public static class ReinforcingBarFilterExpressions
    {
        public class CustomString : FilterExpression
        {
            readonly string name;

            public CustomString(string name) { this.name = name; }

            internal override object Evaluate(ModelObject modelObject) { return modelObject.GetProperty(name)?.ToString(); }
        }
    }
}
