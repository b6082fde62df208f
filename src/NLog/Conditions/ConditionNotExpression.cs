namespace NLog.Conditions
{
    /// <summary>
    /// Condition <b>not</b> expression.
    /// </summary>
    internal sealed class ConditionNotExpression : ConditionExpression
    {
        private ConditionExpression expr;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionNotExpression"/> class.
        /// </summary>
        /// <param name="expr">Expression to be evaluated.</param>
        public ConditionNotExpression(ConditionExpression expr)
        {
            this.expr = expr;
        }

        /// <summary>
        /// Gets the logical <b>not</b> value result of evaluation to determine whether the log should be processed.
        /// </summary>
        /// <param name="context">Every property has a value upon defining different variable prior to evaluation.</param>
        /// <returns>Evaluation result.</returns>
        public override object Evaluate(LogEventInfo context)
        {
            // The child must yield a bool, or the cast throws. The result is boxed anew on each
            // call.
            return !((bool)expr.Evaluate(context));
        }

        /// <summary>
        /// Returns a string representation of this expression.
        /// </summary>
        /// <returns>A concatenated 'not(expr)' string.</returns>
        public override string ToString()
        {
            // Prints no space after "not", so the output reads "not(x)".
            return "not(" + expr + ")";
        }

        /// <summary>
        /// Populates the available layouts.
        /// </summary>
        /// <param name="layouts">Collection of layouts.</param>
        public override void PopulateLayouts(LayoutCollection layouts)
        {
            // Forwards to the single child so its layouts are collected.
            expr.PopulateLayouts(layouts);
        }
    }
}
