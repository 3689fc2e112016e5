/*
 * Holds the output rules for one column, keyed by an int and kept in ascending key order. Each
 * rule pairs a type with a CommonInputOuputRule. CircleInputputRule recognises formulas that start
 * with a fixed prefix, reads the text after it (braces stripped) into OutputFieldName, and
 * ToString rebuilds the formula in that same form.
 */
using System;
using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Functions.PrintLabel
{
    /// <summary>
    /// 一列中所需要的输出规则
    /// </summary>
    public class OutputRules
    {
        public OutputRules()
        {
            // SortedDictionary keeps the rules enumerated in ascending key order, whatever order
            // they were added in.
            this.OutputRuleDict = new SortedDictionary<int, OutputRule>();
        }
 
        public SortedDictionary<int,OutputRule> OutputRuleDict { get; set; }
    }


    public class OutputRule
    {
        public OutputRule()
        {
            // Every new rule starts as Unknow until a caller sets its type.
            this.OutputRuleType =OutputRuleType.Unknow;
        }

        /// <summary>
        /// 输出规则分类
        /// </summary>
        public OutputRuleType OutputRuleType { get; set; }

        /// <summary>
        /// 输出规则
        /// </summary>
        public CommonInputOuputRule OuputRule { get; set; }


    }

    /// <summary>
    /// 循环输出
    /// </summary>
    public class CircleInputputRule : CommonInputOuputRule
    {

        /// <summary>
        /// 循环规则
        /// </summary>
        public List<int> CycleCount { get; set; }



        private static string prefix = "{$}";

        public CircleInputputRule()
        {
            // CycleCount starts empty, and AddCircleInputputRule does not fill it.
            this.CycleCount = new List<int>();
        }

        public override string ToString()
        {
            return prefix + "{" + this.OutputFieldName + "}";
        }


        public static CircleInputputRule AddCircleInputputRule(string formula)
        {
            CircleInputputRule rec = new CircleInputputRule();

            // Substring cuts the prefix length without checking it, so call IsRule first; a
            // formula shorter than the prefix throws.
            formula = formula.Substring(prefix.Length);
            // Example: "{$}{Name}" becomes "{Name}" and then "Name". The Trim calls remove every
            // leading and trailing brace, so "{$}{{Name}}" also gives "Name".
            formula = formula.TrimStart('{').TrimEnd('}');
            rec.OutputFieldName = formula;

            return rec;
        }

        public static bool IsRule(string formula)
        {
            return formula.StartsWith(prefix);
        }

    }


}
