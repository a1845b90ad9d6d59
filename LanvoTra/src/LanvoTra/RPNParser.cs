/*
 * Evaluates infix arithmetic in two passes. The first pass is a shunting-yard loop that moves
 * numbers and operators into a postfix token list, with a stack of pending operators and
 * parentheses. The second pass walks that list with a value stack and applies each operator to the
 * two values beneath it. Every failure shows up as an exception rather than a result value.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LanvoTra
{
    /// <summary>
    /// Works out an arithmetic expression (numbers, + - * /, parentheses) by turning it into
    /// reverse Polish notation; integral results read as whole numbers.
    /// </summary>
    public static class RPNParser
    {
        private static int Precedence(char op)
        {
            // Every character other than * and / gets 1. That includes '(', which is never
            // compared, because the pop loops stop at it.
            return op == '*' || op == '/' ? 2 : 1;
        }

        /// <summary>Throws FormatException on anything it cannot read.</summary>
        public static string EvaluateExpression(string expression)
        {
            List<string> output = new List<string>();
            Stack<char> ops = new Stack<char>();
            // True where a number may start. It lets a '-' in that spot become part of the number,
            // so "-3*2" gives tokens -3, 2, * and the result "-6".
            bool expectOperand = true;
            for (int i = 0; i < expression.Length; i++)
            {
                char c = expression[i];
                if (char.IsWhiteSpace(c))
                    continue;
                if (char.IsDigit(c) || c == '.' || (c == '-' && expectOperand))
                {
                    int start = i++;
                    while (i < expression.Length && (char.IsDigit(expression[i]) || expression[i] == '.'))
                        i++;
                    // Moves i back one so the for loop's increment lands on the first character
                    // after the number. A lone '-' becomes a token that double.Parse rejects, so
                    // "-(2)" throws FormatException.
                    output.Add(expression.Substring(start, i-- - start));
                    expectOperand = false;
                }
                else if (c == '(')
                {
                    ops.Push(c);
                    expectOperand = true;
                }
                else if (c == ')')
                {
                    while (ops.Count > 0 && ops.Peek() != '(')
                        output.Add(ops.Pop().ToString());
                    if (ops.Count == 0)
                        throw new System.FormatException("Unbalanced ) in " + expression);
                    ops.Pop();
                }
                else if ("+-*/".IndexOf(c) >= 0)
                {
                    // Popping at equal precedence makes operators left-associative: "8-3-2"
                    // becomes 8 3 - 2 -, which is 3.
                    while (ops.Count > 0 && ops.Peek() != '(' && Precedence(ops.Peek()) >= Precedence(c))
                        output.Add(ops.Pop().ToString());
                    ops.Push(c);
                    expectOperand = true;
                }
                else
                    throw new System.FormatException("Unexpected '" + c + "' in " + expression);
            }
            while (ops.Count > 0)
                output.Add(ops.Pop().ToString());

            Stack<double> values = new Stack<double>();
            foreach (string token in output)
            {
                if (token.Length == 1 && "+-*/".IndexOf(token[0]) >= 0)
                {
                    // b is popped first because it is the right operand, so "7-2" computes 7 minus
                    // 2.
                    double b = values.Pop(), a = values.Pop();
                    values.Push(token == "+" ? a + b : token == "-" ? a - b : token == "*" ? a * b : a / b);
                }
                else
                    values.Push(double.Parse(token, CultureInfo.InvariantCulture));
            }
            if (values.Count != 1)
                throw new System.FormatException("Malformed expression " + expression);
            // Whole results print without a decimal point and others in invariant form, so
            // "2*(3+4)" gives "14" and "7/2" gives "3.5". Division by zero yields the infinity
            // text rather than an exception.
            return values.Pop().ToString(CultureInfo.InvariantCulture);
        }
    }
}
