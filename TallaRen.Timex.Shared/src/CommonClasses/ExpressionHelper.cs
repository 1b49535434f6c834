using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public static class ExpressionHelper
    {
        /// <summary>
        /// Walks from the outer node inward, accumulating member accesses; stops at the first node
        /// that is neither unary, member nor lambda, such as the parameter or a method call.
        /// </summary>
        private static IEnumerable<MemberExpression> GetExpressionsMemberList(Expression currentExpression, IEnumerable<MemberExpression> expressions)
        {
            //Specify when to stop the iteration
            if (currentExpression == null)
                return expressions;
            //Get the expression as unary one.
            UnaryExpression unaryExpression = currentExpression as UnaryExpression;
            //Check if the unary expression is NOT null
            if (unaryExpression != null)
                //Go deeper using the Operand property to get the child expression
                return GetExpressionsMemberList(unaryExpression.Operand, expressions);
            //***************************************************************************
            //Operation below is similar to the one above.
            //The differences are just the class type, and member info type.
            MemberExpression memberExpression = currentExpression as MemberExpression;
            // Members are met outermost first, so each is prepended; for e =>
            // e.Employee.Department.Name this yields Employee, Department, Name. Union drops a
            // member equal to one already collected.
            if (memberExpression != null)
                return GetExpressionsMemberList(memberExpression.Expression,
                                                    //Via the Union function we can concatenate collections
                                                    EnumerableEx.Return(memberExpression).Union(expressions));
            //***************************************************************************
            LambdaExpression lambdaExpression = currentExpression as LambdaExpression;
            // A non-lambda node here ends the walk, so anything left of a method call is ignored.
            var body = lambdaExpression?.Body;

            if (body == null)
            {
                return expressions;
            }
            return GetExpressionsMemberList(body, expressions);
        }

        /// <summary>
        /// Return the dotted member path of an Expression
        /// </summary>
        public static string GetPropertyPath(this Expression expression)
        {
            // An expression with no member accesses gives an empty string.
            return string.Join(".", GetExpressionsMemberList(expression, Enumerable.Empty<MemberExpression>()).Select(item => item.Member.Name));
        }

        /// <summary>
        /// Casting to Expression avoids calling this overload again; value-type properties arrive
        /// wrapped in a Convert node, which the walk skips.
        /// </summary>
        public static string GetPropertyPath<T1>(Expression<Func<T1, object>> expression)
        {
            return GetPropertyPath((Expression)expression);
        }
    }
}
