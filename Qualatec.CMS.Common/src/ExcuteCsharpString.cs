/*
 * Evaluates a template expression string and returns its result, setting a ref flag that says
 * whether evaluation succeeded. Execute sorts the text by the characters it contains. Text with no
 * parentheses and no + - * / goes to ComplexBool when it has && or ||, and to SingleBool when it
 * has a comparison sign or !. Anything else is placed inside a generated C# class, compiled in
 * memory through CodeDomProvider and invoked by reflection. The two boolean paths parse the text
 * themselves: they split on operators, reduce each operand with BaseArithmetic, and compare the
 * operands as strings or as doubles. The flag is set to false only for empty input or when the
 * compiler path throws.
 */
using System;
using System.Text;
using System.CodeDom.Compiler;
using System.Reflection;

namespace Qualatec.CMS.Common
{
    /// <summary>
    /// 执行C#字符串
    /// </summary>
    public static class ExcuteCsharpString
    {
        /// <summary>
        /// 执行表达式
        /// </summary>
        /// <param name="strExpression">表达式,用的是VB的表达式写法，所以需要进行简单转换下</param>
        /// <param name="blnExcute"></param>
        /// <returns></returns>
        public static object Execute(string strExpression, ref bool blnExcute)
        {
            // Null or empty input returns string.Empty with the flag set to false, and never
            // reaches classification.
            if (string.IsNullOrEmpty(strExpression))
            {
                blnExcute = false;
                return string.Empty;
            }

            object objReturn = null;
            switch (CheckExecuteType(strExpression))
            {
                case ExecuteType.ExecuteByComplier:
                    objReturn = ExecuteByComplier(strExpression, out blnExcute);
                    break;
                case ExecuteType.ExecuteSingleBool:
                    // Both boolean paths set the flag to true before evaluating. If SingleBool
                    // then throws, for example on double.Parse of a non-numeric operand of <, the
                    // exception leaves Execute with the flag already true.
                    blnExcute = true;
                    objReturn = SingleBool(strExpression);
                    break;
                case ExecuteType.ExecuteComplexBool:
                    blnExcute = true;
                    objReturn = ComplexBool(strExpression);
                    break;
                default:
                    objReturn = ExecuteByComplier(strExpression, out blnExcute);
                    break;
            }

            return objReturn;
        }

        /// <summary>
        /// 检查表达式的类型
        /// </summary>
        /// <param name="strExpression">表达式</param>
        /// <returns></returns>
        private static ExecuteType CheckExecuteType(string strExpression)
        {
            // Any parenthesis or any of + - * / sends the text to the compiler, even if it also
            // contains comparisons. So a-1>2 is compiled, while 7%2==1 is parsed by SingleBool
            // because % is not in this list. && and || are checked before the comparison signs, so
            // 1>0&&2>1 is handled as complex. A lone = matches none of the tests and goes to the
            // compiler.
            if (!strExpression.Contains("(") && !strExpression.Contains(")")
                && !strExpression.Contains("+") && !strExpression.Contains("-")
                && !strExpression.Contains("*") && !strExpression.Contains("/"))
            {
                //判断是不是有布尔表达式
                if (strExpression.Contains("&&") || strExpression.Contains("||"))
                {
                    return ExecuteType.ExecuteComplexBool;
                }
                if (strExpression.Contains(">") || strExpression.Contains("<")
                    || strExpression.Contains("!") || strExpression.Contains("=="))
                {
                    return ExecuteType.ExecuteSingleBool;
                }


            }

            //获取值类型
            return ExecuteType.ExecuteByComplier;
        }

        /// <summary>
        /// 执行件布尔类型
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private static bool ComplexBool(string strExpression)
        {
            // This guard returns false when there is no && or ||. Execute only calls this method
            // when one of them is present.
            if (!strExpression.Contains("&&") && !strExpression.Contains("||"))
            {
                return false;
            }

            // Splitting on || first and then on && gives && higher precedence. For example,
            // 1>2&&3>2||5==5 splits into 1>2&&3>2, which is false at 1>2, and 5==5, which is true,
            // so the result is true.
            string[] strArray = strExpression.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            //任意一个||分支成立即为真，分支内的&&需全部成立
            foreach (string strOr in strArray)
            {
                bool blnAnd = true;
                foreach (string str in strOr.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!SingleBool(str))
                    {
                        blnAnd = false;
                        break;
                    }
                }
                if (blnAnd)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 执行简单布尔类型表达式
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private static bool SingleBool(string strExpression)
        {
            string strLeft = string.Empty;
            string strRight = string.Empty;

            string[] strArray;
            //判断是一元表达式还是二元表达式
            if (strExpression.Contains("!=") || strExpression.Contains("=="))
            {
                // The text is split on both != and ==. For example, 5 == 5 becomes ["5 ", " 5"],
                // and the operands are trimmed later.
                strArray = strExpression.Split(new string[] { "!=", "==" }, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (strExpression.Contains("<") || strExpression.Contains(">"))
            {

                // The two-character operators are tried first. When that gives fewer than two
                // parts, the text is split again on single < or >. For example, 3>=2 gives
                // ["3","2"] directly, while 3>2 first gives one part and is then re-split into
                // ["3","2"].
                strArray = strExpression.Split(new string[] { "<=", ">=" }, StringSplitOptions.RemoveEmptyEntries);
                //不是三个就再找两个
                if (strArray.Length < 2)
                {
                    strArray = strExpression.Split(new string[] { "<", ">" }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            else
            {
                //一元表达式：已求出的布尔值
                return strExpression.Trim() == "true";
            }

            // A split that does not yield exactly two operands falls through to false. For
            // example, 1==2==3 yields three parts. Text with only !, such as !x, takes the unary
            // branch and is true only if it trims to the literal true.
            if (strArray.Length == 2)
            {
                // Each operand is reduced by BaseArithmetic before comparing, so a modulo such as
                // 7%2 becomes the string 1 first.
                strLeft = BaseArithmetic(strArray[0].Trim());
                strRight = BaseArithmetic(strArray[1].Trim());

                // For == and != the reduced strings are compared ordinally, not as numbers. So
                // 7%2==1 is true, but 1.0==1 is false.
                bool blnEqual = string.Equals(strLeft, strRight);

                //判断他的状态
                if (strExpression.Contains("!="))
                {
                    return !blnEqual;
                }
                else if (strExpression.Contains("=="))
                {
                    return blnEqual;
                }
                else
                {
                    // Only the relational operators parse the operands as doubles. A non-numeric
                    // operand throws FormatException, and that exception is not caught here.
                    double dblLeft = double.Parse(strLeft);
                    double dblRight = double.Parse(strRight);

                    // >= is tested before > and <= before <, because the text of >= also contains
                    // >.
                    if (strExpression.Contains(">="))
                    {
                        return dblLeft >= dblRight;
                    }
                    else if (strExpression.Contains(">"))
                    {
                        return dblLeft > dblRight;
                    }
                    else if (strExpression.Contains("<="))
                    {
                        return dblLeft <= dblRight;
                    }
                    else if (strExpression.Contains("<"))
                    {
                        return dblLeft < dblRight;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 执行简单的算数表达式。
        /// </summary>
        /// <param name="strArithmetic"></param>
        /// <returns></returns>
        private static string BaseArithmetic(string strArithmetic)
        {
            //执行简单的求模运算
            if (strArithmetic.Contains("%"))
            {
                // Only the first two parts of the %-split are used, and both are parsed as int.
                // For example, 7%2 returns 1, and 7%4%3 evaluates 7%4 to 3. A zero right-hand side
                // throws DivideByZeroException.
                string[] strExpreesion = strArithmetic.Split('%');
                int intLeft = int.Parse(strExpreesion[0].ToString().Trim());
                int intRight = int.Parse(strExpreesion[1].ToString().Trim());
                return (intLeft % intRight).ToString();
            }
            // An operand without % is returned unchanged, still as text.
            return strArithmetic;
        }
        /// <summary>
        /// 通过编译器来运算
        /// </summary>
        /// <param name="strExpression"></param>
        /// <param name="blnExcute"></param>
        /// <returns></returns>
        private static object ExecuteByComplier(string strExpression, out bool blnExcute)
        {
            object objReturn = null;

            //输出的布尔状态
            blnExcute = true;
            // Any exception inside this block, whether from compiling, loading or invoking, sets
            // the flag to false and turns the message into the return value.
            try
            {
                //编译器类型
                string strCodeDomProviderType = "C#";

                //类名
                string strClassName = "QualatecCMSTemplateExecuteString";

                //类方法  
                string strFunctionName = "TemplateExecuteString";

                //替换单引号
                strExpression = strExpression.Replace(".", "+");
                // Every dot becomes + and every single quote becomes a double quote. For example,
                // 'ab'.'cd' is compiled as "ab"+"cd" and returns abcd.
                strExpression = strExpression.Replace("'", "\"");

                //创建编译器
                CodeDomProvider provider = CodeDomProvider.CreateProvider(strCodeDomProviderType);

                // 创建参数
                CompilerParameters parameters = new CompilerParameters();
                //不生成可执行
                parameters.GenerateExecutable = false;
                //内存中返回
                parameters.GenerateInMemory = true;
                //创建类文档
                StringBuilder builder = new StringBuilder();
                // The generated source is a namespace-less public class whose parameterless method
                // returns the expression boxed as object.
                builder.Append("public   class   " + strClassName + "\n ");
                builder.Append("{\n ");
                builder.Append("         public   object   " + strFunctionName + "()\n ");
                builder.Append("         {\n ");
                builder.Append("                 return   " + strExpression + ";\n ");
                builder.Append("         }\n ");
                builder.Append("} ");

                // CompileAssemblyFromSource reports compile errors in results.Errors instead of
                // throwing. This method does not read that collection, so a failed compile shows
                // up only as an exception in the steps below.
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, builder.ToString());

                //获取编译器生成的程序集
                Assembly assembly = results.CompiledAssembly;
                // The class is created by its unqualified name, which works because the generated
                // source declares no namespace.
                object objInstance = assembly.CreateInstance(strClassName);

                //获取方法
                MethodInfo method = objInstance.GetType().GetMethod(strFunctionName);

                //执行计算获取结果
                objReturn = method.Invoke(objInstance, null);
            }
            catch (System.Exception e)
            {
                blnExcute = false;
                // The error text is returned as the result. Because a successful expression can
                // also return a string, callers must check the flag rather than the type of the
                // result.
                objReturn = "函数执行错误,错误信息是: " + e.Message;
            }

            return objReturn;
        }


        private enum ExecuteType
        {
            /// <summary>
            /// 通过编译器执行
            /// </summary>
            ExecuteByComplier = 0,
            /// <summary>
            /// 执行复杂的布尔表达式
            /// </summary>
            ExecuteComplexBool = 1,
            /// <summary>
            /// 执行简单的布尔表达式
            /// </summary>
            ExecuteSingleBool = 2
        }
    }
}
