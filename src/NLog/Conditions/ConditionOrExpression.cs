namespace NLog.Conditions
{
    /// <summary>
    /// Condition <b>or</b> expression.
    /// </summary>
    internal sealed class ConditionOrExpression : ConditionExpression
    {

        /// <summary>
        /// Shared boxed results, so Evaluate allocates no new box on each call.
        /// </summary>
        static object _boxedFalse = false;
        static object _boxedTrue = true;

        /// <summary>
        /// Gets the left hand side of the condition.
        /// </summary>
        public readonly ConditionExpression Left;

        /// <summary>
        /// Gets the right hand side of the condition.
        /// </summary>
        public readonly ConditionExpression Right;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionOrExpression"/> class.
        /// </summary>
        /// <param name="left">Left hand side of the or.</param>
        /// <param name="right">Right hand side of the or.</param>
        public ConditionOrExpression(ConditionExpression left, ConditionExpression right)
        {
            Left = left;
            Right = right;
        }

        /// <summary>
        /// Gets the logical value result of evaluation to determine whether the log should be processed.
        /// </summary>
        /// <param name="context">Every property has a value upon defining different variable prior to evaluation.</param>
        /// <returns>Evaluation result.</returns>
        public override object Evaluate(LogEventInfo context)
        {
            // Both sides must yield a boxed bool, or this cast throws InvalidCastException.
            bool l = (bool)Left.Evaluate(context);
            if (l)
            {
                return _boxedTrue;
            }
            // Reached only when Left is false, so Right is never evaluated after a true Left.
            bool r = (bool)Right.Evaluate(context);
            if (r)
            {
                return _boxedTrue;
            }
            return _boxedFalse;
        }

        /// <summary>
        /// Returns a string representation of this condition node.
        /// </summary>
        /// <returns>A concatenated '(expr) or (expr)' string.</returns>
        public override string ToString()
        {
            // Each side is parenthesised, so nested trees keep their grouping when printed.
            return "(" + Left + ") or (" + Right + ")";
        }

        /// <summary>
        /// Populates the available layouts.
        /// </summary>
        /// <param name="layouts">Collection of layouts.</param>
        public override void PopulateLayouts(LayoutCollection layouts)
        {
            // Both sides are visited whatever their values, left first.
            Left.PopulateLayouts(layouts);
            Right.PopulateLayouts(layouts);
        }
    }
}
