/*
 * Tests for NLog's condition expression tree, taken from an assembly referenced under the alias
 * "conditions". They check that And and Or skip the right operand, what the leaf nodes read from a
 * log event, how ToString prints a tree, the order in which PopulateLayouts visits nodes, and
 * ConditionExpressionCollection. Probe is a test node that returns a fixed value, counts how often
 * it is evaluated and contributes one layout holding its value. All evaluations use the one shared
 * Event.
 */
extern alias conditions;
using System.Collections.Generic;
using conditions::NLog.Conditions;
using NLog;
using Xunit;
using LayoutCollection = conditions::NLog.LayoutCollection;

namespace SupportTool.Tests
{
    public class ConditionTests
    {
        /// <summary>A node that counts its evaluations and hands on a layout.</summary>
        private class Probe : ConditionExpression
        {
            private readonly object value;
            /// <summary>
            /// Public so tests can read how many times Evaluate ran; a count of 0 proves that a
            /// short-circuit skipped the node.
            /// </summary>
            public int Evaluated;

            public Probe(object value) { this.value = value; }

            public override object Evaluate(LogEventInfo context) { Evaluated++; return value; }

            /// <summary>
            /// Each probe adds one layout of its value's text, so the collection's order records
            /// the order in which PopulateLayouts reached the nodes.
            /// </summary>
            public override void PopulateLayouts(LayoutCollection layouts) { layouts.Add(new NLog.Layouts.SimpleLayout(value.ToString())); }

            public override string ToString() { return "probe"; }
        }

        /// <summary>
        /// Leaf expressions read level Warn and logger name "App.Module" from this event.
        /// </summary>
        private static readonly LogEventInfo Event = new LogEventInfo(LogLevel.Warn, "App.Module", "message");

        [Fact]
        public void AndEvaluatesTheRightSideOnlyAfterATrueLeft()
        {
            Probe right = new Probe(true);

            // A false left side decides And alone, so the right probe must not run and its counter
            // stays 0, as the next line checks.
            Assert.Equal(false, new ConditionAndExpression(new Probe(false), right).Evaluate(Event));
            Assert.Equal(0, right.Evaluated);
            Assert.Equal(true, new ConditionAndExpression(new Probe(true), right).Evaluate(Event));
            Assert.Equal(false, new ConditionAndExpression(new Probe(true), new Probe(false)).Evaluate(Event));
        }

        [Fact]
        public void OrEvaluatesTheRightSideOnlyAfterAFalseLeft()
        {
            Probe right = new Probe(false);

            Assert.Equal(true, new ConditionOrExpression(new Probe(true), right).Evaluate(Event));
            Assert.Equal(0, right.Evaluated);
            Assert.Equal(false, new ConditionOrExpression(new Probe(false), right).Evaluate(Event));
            Assert.Equal(true, new ConditionOrExpression(new Probe(false), new Probe(true)).Evaluate(Event));
        }

        [Fact]
        public void LeavesReadTheEventAndNotNegates()
        {
            Assert.Same(LogLevel.Warn, new ConditionLevelExpression().Evaluate(Event));
            Assert.Equal("App.Module", new ConditionLoggerNameExpression().Evaluate(Event));
            // The literal hands back the boxed int it was built with, so it compares equal to 12.
            Assert.Equal(12, new ConditionLiteralExpression(12).Evaluate(Event));
            Assert.Equal(true, new ConditionNotExpression(new ConditionLiteralExpression(false)).Evaluate(Event));
        }

        [Fact]
        public void ToStringPrintsTheTree()
        {
            ConditionExpression tree = new ConditionOrExpression(
                new ConditionAndExpression(new ConditionLevelExpression(), new ConditionNotExpression(new ConditionLiteralExpression(true))),
                new ConditionLoggerNameExpression());

            // Each operand is wrapped in parentheses, not is printed without a space, and the bool
            // literal prints as True.
            Assert.Equal("((level) and (not(True))) or (logger)", tree.ToString());
        }

        [Fact]
        public void PopulateLayoutsVisitsEveryChildLeftFirst()
        {
            LayoutCollection layouts = new LayoutCollection();
            ConditionExpression tree = new ConditionAndExpression(new Probe("a"), new ConditionNotExpression(new ConditionOrExpression(new Probe("b"), new Probe("c"))));

            tree.PopulateLayouts(layouts);
            // The level expression adds no layout, so only a, b and c appear. Trim removes any
            // single quotes that a layout's ToString puts around its text.
            new ConditionLevelExpression().PopulateLayouts(layouts);

            Assert.Equal(new[] { "a", "b", "c" }, System.Linq.Enumerable.Select(layouts, l => l.ToString().Trim('\'')));
        }

        [Fact]
        public void CollectionKeepsOrderAndEnumeratesTyped()
        {
            ConditionExpression a = new ConditionLevelExpression(), b = new ConditionLoggerNameExpression(), c = new ConditionLiteralExpression(1);
            ConditionExpressionCollection coll = new ConditionExpressionCollection(new[] { a, c });

            coll.Insert(1, b);
            // The copy takes the three entries in their current order (a, b, c). Removing a from
            // it leaves coll unchanged and makes the copy b, c, so c sits at index 1 and b at 0.
            ConditionExpressionCollection copy = new ConditionExpressionCollection(coll);
            copy.Remove(a);

            List<ConditionExpression> seen = new List<ConditionExpression>();
            foreach (ConditionExpression e in coll) seen.Add(e);
            Assert.Equal(new[] { a, b, c }, seen);
            Assert.Equal(1, copy.IndexOf(c));
            Assert.False(copy.Contains(a));
            Assert.Same(b, copy[0]);
        }
    }
}
