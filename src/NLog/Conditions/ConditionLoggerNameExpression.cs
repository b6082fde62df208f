namespace NLog.Conditions
{
    /// <summary>
    /// Condition logger name expression.
    /// </summary>
    internal sealed class ConditionLoggerNameExpression : ConditionExpression
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionLoggerNameExpression"/> class.
        /// </summary>
        public ConditionLoggerNameExpression()
        {
        }

        /// <summary>
        /// Gets the value off logger name by log-event context.
        /// </summary>
        /// <param name="context">Every property has a value upon defining different variable prior to evaluation.</param>
        /// <returns>A logger name.</returns>
        public override object Evaluate(LogEventInfo context)
        {
            // Returned as stored on the event, which may be null.
            return context.LoggerName;
        }

        /// <summary>
        /// Returns a string representation of this expression.
        /// </summary>
        /// <returns>A <c>logger</c> as literal.</returns>
        public override string ToString()
        {
            // Matches the keyword for this node.
            return "logger";
        }
    }
}
