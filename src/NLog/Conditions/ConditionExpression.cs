namespace NLog.Conditions
{
    /// <summary>
    /// Abstract class that represents a node in the Condition Layout AST.
    /// </summary>
    public abstract class ConditionExpression
    {
        /// <summary>
        /// Retrieves value by evaluating condition when log should be processed.
        /// </summary>
        /// <param name="context">Everytime different variable per column should be set.</param>
        /// <returns>The evaluated value.</returns>
        /// <remarks>Log Event info.</remarks>
        public abstract object Evaluate(LogEventInfo context);

        /// <summary>
        /// Populates the available layouts.
        /// </summary>
        /// <param name="layouts">Collection of layouts.</param>
        public virtual void PopulateLayouts(LayoutCollection layouts)
        {
        }
    }
}
