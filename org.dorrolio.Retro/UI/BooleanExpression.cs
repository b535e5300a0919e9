/*
 * Tests whether a text satisfies a query of words joined by and, or, not and parentheses.
 * ConvertToPostFix rewrites the infix query into postfix form with an operator stack, and IsMatch
 * then evaluates that postfix form with a stack of booleans, where each term is true when it
 * occurs anywhere in the text, ignoring case. Operators are recognised only in lowercase, so "AND"
 * counts as a plain term.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace org.dorrolio.Retro.UI
{
    public class BooleanExpression
    {
        public static bool IsMatch(string text, string sExpression)
        {
            // Convert the Expression to a PostFix expression
            string postFixExpr = ConvertToPostFix(sExpression);
            // ConvertToPostFix joins tokens with single spaces and trims the result, so this split
            // yields no empty tokens unless the query itself is empty. In that case the single
            // empty term is contained in every text, and the result is true.
            string[] exprArray = postFixExpr.Split(null);
            Stack<Boolean> evaluationStack = new Stack<Boolean>();

            Boolean A, B;
            // Both the text and each term are uppercased, which makes the substring test
            // case-insensitive.
            String txt = text.ToUpper();
            foreach (String s in exprArray)
            {
                if (s != "and" && s != "or" && s != "not")
                {
                    if (txt.Contains(s.ToUpper()))
                    {
                        evaluationStack.Push(true);
                    }
                    else
                    {
                        evaluationStack.Push(false);
                    }
                }
                else if (s == "and")
                {
                    // If an operator arrives without enough values on the stack, Pop throws; a
                    // query of just "and" does this.
                    A = evaluationStack.Pop();
                    B = evaluationStack.Pop();

                    evaluationStack.Push(A & B);
                }
                else if (s == "or")
                {
                    A = evaluationStack.Pop();
                    B = evaluationStack.Pop();

                    evaluationStack.Push(A | B);
                }
                else if (s == "not")
                {
                    A = evaluationStack.Pop();
                    evaluationStack.Push(!A);
                }
            }
            // More than one value left means terms with no operator between them, as in "a b", and
            // that gives false.
            if (evaluationStack.Count == 1)
                return evaluationStack.Pop();
            return false;
        }

        /// <summary>
        /// Shunting-yard conversion. Example: "a and (b or not c)" gives "a b c not or and". The
        /// terms b and c go straight to the output, not stays above or because it binds tighter,
        /// and the closing parenthesis flushes both.
        /// </summary>
        private static string ConvertToPostFix(string expr)
        {
            // Higher numbers bind tighter: not binds tighter than and, and and binds tighter than
            // or.
            Dictionary<string, int> opPrecedence = new Dictionary<string, int>();
            opPrecedence.Add("or", 1);
            opPrecedence.Add("and", 2);
            opPrecedence.Add("not", 3);

            ArrayList exprArr = new ArrayList();

            string postfixExpr = "";
            Stack<string> OpStack = new Stack<string>();
            string tmpToken;

            // Whitespace tokens are split further so that parentheses touching a word, as in "(a"
            // or "b))", become separate tokens. Empty pieces from repeated spaces are dropped.
            string[] exprTok = expr.Split(null);
            foreach (string t in exprTok)
            {
                string tok = t;
                int ndx = tok.IndexOf('(');
                while (ndx != -1)
                {
                    if (ndx > 0)    // Is there stuff before the paren?
                        exprArr.Add(tok.Substring(0, ndx));
                    exprArr.Add("(");
                    tok = tok.Substring(ndx + 1);    // Strip off the first part of the token
                    ndx = tok.IndexOf('(');
                }

                ndx = tok.IndexOf(')');
                while (ndx != -1)
                {
                    if (ndx > 0)    // Is there stuff before the paren?
                        exprArr.Add(tok.Substring(0, ndx));
                    exprArr.Add(")");
                    tok = tok.Substring(ndx + 1);    // Strip off the first part of the token
                    ndx = tok.IndexOf(')');
                }

                if (tok.Length > 0)
                    exprArr.Add(tok);
            }

            foreach (string s in exprArr)
            {
                if (s != "and" && s != "or" && s != "not" && s != "(" && s != ")")
                {
                    postfixExpr = postfixExpr + ' ' + s;
                    continue;   // A term just add it to the output
                }
                if (OpStack.Count == 0 || s == "(")
                {
                    OpStack.Push(s); // The Op stack is empty, Just push the token
                    continue;
                }
                if (s == ")")
                {
                    tmpToken = OpStack.Pop();
                    while (tmpToken != "(")
                    {
                        postfixExpr = postfixExpr + ' ' + tmpToken;
                        tmpToken = OpStack.Pop();
                    }
                    continue;
                }
                // Pop the operators of higher precedence than this token to the output,
                // then push the token
                if (OpStack.Peek() == "(")
                {
                    OpStack.Push(s);
                    continue;
                }
                // Only operators of strictly higher precedence are popped, so equal operators stay
                // stacked and are emitted right to left at the end. For and and or, that order
                // does not change the result.
                while (OpStack.Count != 0 && OpStack.Peek() != "(" && opPrecedence[OpStack.Peek()] > opPrecedence[s])
                {
                    tmpToken = OpStack.Pop();
                    postfixExpr = postfixExpr + ' ' + tmpToken;
                }
                OpStack.Push(s);
            }

            // Operators still on the stack are appended in pop order.
            while (OpStack.Count > 0)
                postfixExpr = postfixExpr + ' ' + OpStack.Pop();
            return postfixExpr.Trim();
        }
    }
}
