namespace NLog.Conditions
{
    /// <summary>
    /// Condition level expression.
    /// </summary>
    internal sealed class ConditionLevelExpression : ConditionExpression
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionLevelExpression"/> class.
        /// </summary>
        public ConditionLevelExpression()
        {
        }

        /// <summary>
        /// Gets the value out of log-event context.
        /// </summary>
        /// <param name="context">Every property has a value upon defining different variable prior to evaluation.</param>
        /// <returns>A log level from <see cref="LogEventInfo"/> context.</returns>
        public override object Evaluate(LogEventInfo context)
        {
            // Returns the event's level object, not a bool. Used directly under and, or or not, it
            // fails their cast.
            return context.Level;
        }

        /// <summary>
        /// Returns a string representation of this expression.
        /// </summary>
        /// <returns>A <c>level</c> string as literal.</returns>
        public override string ToString()
        {
            // Matches the keyword for this node, so the printed condition reads as source text.
            return "level";
        }
    }
}
