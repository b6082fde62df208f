namespace NLog.Conditions
{
    /// <summary>
    /// Condition literal expression (numeric, LogLevel.XXX, true or false).
    /// </summary>
    internal sealed class ConditionLiteralExpression : ConditionExpression
    {
        private object _literal;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionLiteralExpression"/> class.
        /// </summary>
        /// <param name="literal">The literal value.</param>
        public ConditionLiteralExpression(object literal)
        {
            // The literal is stored as given and never validated. A null here makes ToString
            // throw.
            _literal = literal;
        }

        /// <summary>
        /// Literal value represented by this node.
        /// </summary>
        /// <param name="context">Use literal variable prior to evaluation.</param>
        /// <returns>The literal value.</returns>
        public override object Evaluate(LogEventInfo context)
        {
            // The same stored object is returned on every call.
            return _literal;
        }

        /// <summary>
        /// Gets the literal value.
        /// </summary>
        /// <returns>Literal value.</returns>
        public override string ToString()
        {
            // Throws NullReferenceException when the literal is null.
            return _literal.ToString();
        }
    }
}
