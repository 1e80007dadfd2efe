/*
 * Truncates and paginates HTML by counting visible characters while keeping tags balanced.
 * subStringHTML cuts at a length limit, appends a suffix and closes every element left open.
 * GetPageContent sizes pages from the tag-free text of RemoveHtml and calls SubString once per
 * page. SubString asks Gindex for the raw cut position, moves the cut so no tag is split, closes
 * the open tags and writes the remainder back through its ref argument, prefixed with those
 * opening tags. CutString is the bounds-tolerant substring they share.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace Qualatec.CMS.Common
{
    /// <summary>
    /// 实现文章内容过长时进行分页
    /// </summary>
    public static class CutHtml
    {

        /// <summary>
        /// 截取自定义长度
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="length"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static string subStringHTML(string strSource, int length, string end)
        {
            string Reg = null;
            MatchCollection mc = null;
            StringBuilder sb = new StringBuilder();
            bool bHTML = false;
            bool isCode = false;
            int LetterCounts = 0;
            // Characters inside a tag or entity are not counted; the closing '>' or ';' falls
            // through to the count below, so the -1 cancels it for tags while each entity counts
            // as one.
            foreach (char c in strSource.ToCharArray())
            {
                if (c == '<')
                    bHTML = true;
                else if (c == '&')
                    isCode = true;
                else if (c == '>' && bHTML)
                {
                    LetterCounts -= 1;
                    bHTML = false;
                }
                else if (c == ';' && isCode == true)
                {
                    isCode = false;
                }

                if (!bHTML && !isCode)
                {
                    LetterCounts += 1;
                    // A character taking more than one byte in Encoding.Default counts twice.
                    if (Encoding.Default.GetBytes(c + "").Length > 1)
                    {
                        LetterCounts += 1;
                    }
                }
                sb.Append(c);

                // The cut may fall inside a tag; "<b>Hello world</b>" with length 5 stops at
                // "<b>Hello".
                if (LetterCounts >= length)
                {
                    break;
                }
            }
            sb.Append(end);
            // These replacements work on a copy: strip text after each '>', drop the listed
            // elements that need no closing tag, then remove matched open/close pairs in one pass.
            string CutHTML = System.Text.RegularExpressions.Regex.Replace(sb.ToString(), @"(>)[^<>]*(<?)", "$1$2", RegexOptions.IgnoreCase);
            CutHTML = System.Text.RegularExpressions.Regex.Replace(CutHTML, @"</?(area|base|basefont|body|br|col|colgroup|dd|dt|frame|head|hr|html|img|input|isindex|li|link|meta|option|p|param|tbody|td|tfoot|th|thead|tr)[^<>]*/?>", "", RegexOptions.IgnoreCase);
            CutHTML = System.Text.RegularExpressions.Regex.Replace(CutHTML, @"<([a-zA-Z]+)[^<>]*>(.*?)</\1>", "", RegexOptions.IgnoreCase);
            Reg = @"<([a-zA-Z]+)[^<>]*>";

            // Every opening tag still left is treated as unclosed and closed in reverse order, so
            // the example with end "..." returns "<b>Hello...</b>".
            mc = System.Text.RegularExpressions.Regex.Matches(CutHTML, Reg);
            ArrayList endHTML = new ArrayList();
            foreach (Match m in mc)
                endHTML.Add(m.Result("$1"));
            for (int i = endHTML.Count - 1; i >= 0; i--)
            {
                sb.Append("</");
                sb.Append(endHTML[i]);
                sb.Append(">");
            }
            return sb.ToString();
        }


        /// <summary>
        /// 把文章进行分页
        /// </summary>
        /// <param name="strContent">文章</param>
        /// <param name="intPageSize">每页字符数</param>
        /// <param name="isOpen">是否开启截取长度调整功能</param>
        /// <returns></returns>
        public static ArrayList GetPageContent(string strContent, int intPageSize, bool isOpen)
        {
            // Line breaks are removed first, so they affect neither the lengths nor the cut
            // positions.
            strContent = strContent.Replace("\n", "").Replace("\r", "");
            ArrayList arl = new ArrayList();
            string strLastContent = strContent;

            int intStrContentLen = RemoveHtml(strLastContent.ToString()).Length;
            // Pages are sized 20% larger and rounded up: 1000 visible characters with intPageSize
            // 300 give tmpLen 360 and 3 pages.
            int tmpLen = intPageSize + intPageSize / 5;
            int intPageCount = intStrContentLen % tmpLen == 0 ? intStrContentLen / tmpLen : intStrContentLen / tmpLen + 1;
            for (int i = 0; i < intPageCount && strLastContent.Length > 0; i++)
            {
                arl.Add(SubString(intPageSize, ref strLastContent));
                intStrContentLen = RemoveHtml(strLastContent.ToString()).Length;
                // With isOpen, a remainder under a quarter page (75 for size 300) joins the
                // current page and ends the loop.
                if (isOpen && intStrContentLen < intPageSize / 4)
                {
                    arl[arl.Count - 1] = arl[arl.Count - 1].ToString() + strLastContent + "";
                    strLastContent = "";
                }
            }
            // Anything left after the planned count becomes one more page.
            if (strLastContent.Length > 0) arl.Add(strLastContent);
            return arl;
        }

        private static bool IsBegin(char cr)
        {
            return cr.Equals('<');
        }

        private static bool IsEnd(char cr)
        {
            return cr.Equals('>');
        }

        private static string SubString(int index, ref string str)
        {
            ArrayList strTmp = new ArrayList();
            ArrayList strTmpEnd = new ArrayList();

            string temp = "";
            char tmp = '0';
            bool isBegin = false;
            bool isB = false;
            index = Gindex(str, index);//截断HTML代码前面实际需要的字符数

            string cStr = CutString(str, 0, index);
            string ncStr = CutString(str, index, str.Length - cStr.Length);

            //判断cStr的末尾是否是完整的 如果值为真 截取到合适位置
            int lastIndex = cStr.LastIndexOf("<");//判断cStr中是否有"<"符号
            int LastF = 0;
            // A last '<' after position 0 with no later '>' means the cut is inside a tag, so the
            // cut moves past the next '>' in ncStr.
            if (lastIndex > 0) LastF = CutString(cStr, lastIndex, cStr.Length - lastIndex).IndexOf(">");//需要提取>号位置

            if (LastF < 0)//如果没提取到则使用遍历后半部分找到的位置来截取
            {
                index = index + ncStr.IndexOf(">") + 1;
                cStr = CutString(str, 0, index);
                ncStr = CutString(str, index, str.Length - cStr.Length);
            }

            //使用"/>"与"</"之间的关系也可以判断所截取的开始标签完整性
            int idxBegin = cStr.LastIndexOf("/>") + 1;
            // idxBegin is never negative, since -1 becomes 0. When the text from the last "/>" to
            // the next closing tag holds no angle brackets, that text and the closing tag up to,
            // but not including, its '>' move into cStr.
            int idxEnd = ncStr.IndexOf("</");
            if (idxBegin >= 0 && idxEnd >= 0)//说明可能存在标签定义缺失
            {
                temp = CutString(cStr, idxBegin, cStr.Length - idxBegin) + CutString(ncStr, 0, idxEnd);//取出两标签中间部分文本
                if (temp.IndexOf('>') == -1 && temp.IndexOf('<') == -1)//如果不包含>与<说明开始标签需要修复
                {
                    cStr += CutString(ncStr, 0, idxEnd);
                    temp = CutString(ncStr, idxEnd, ncStr.Length - idxEnd);
                    int idxNextEnd = temp.IndexOf('>');
                    cStr += CutString(temp, 0, idxNextEnd);
                    ncStr = CutString(temp, idxNextEnd, temp.Length - idxNextEnd);
                }
            }

            // Collects each complete tag: tags ending "/>" are dropped, "<br" tags are ignored,
            // closing tags go to strTmpEnd and opening tags to strTmp; tmp holds the previous
            // character.
            foreach (char c in cStr)
            {
                //////////////判断开始//////////////////////

                if (IsBegin(c))
                    isBegin = true;
                if (isBegin)
                    temp += c;
                if (isBegin && c.Equals('/') && tmp.Equals('<'))
                    isB = true;
                if (IsEnd(c))
                {
                    if (tmp.Equals('/'))
                    {
                        //判断结束
                        isBegin = false;
                        isB = false;
                        temp = "";
                    }
                    if (isBegin)
                    {
                        //判断开始
                        if (!CutString(temp.ToLower(), 0, 3).Equals("<br"))
                        {
                            if (isB)
                                strTmpEnd.Add(temp);
                            else
                                strTmp.Add(temp);
                        }
                        isB = false;
                        temp = "";
                        isBegin = false;
                    }
                }
                tmp = c;
            }
            // An opening tag is cut at its first space and compared as a closing tag, so "<div
            // class='x'>" matches "</div>"; after each removal, i = -1 restarts the search,
            // leaving only unclosed tags.
            for (int i = 0; i < strTmp.Count; i++)
            {
                for (int j = 0; j < strTmpEnd.Count; j++)
                {
                    string cTmp = strTmp[i].ToString().ToLower();
                    int cHI = cTmp.IndexOf(' ');
                    if (cHI > 0) cTmp = CutString(cTmp, 0, cHI) + ">";
                    if (cTmp.ToLower().Replace("<", "</").Equals(strTmpEnd[j].ToString().ToLower()))
                    {
                        strTmp.RemoveAt(i);
                        strTmpEnd.RemoveAt(j);
                        i = -1;
                        break;
                    }
                }
            }
            // Closes unclosed tags innermost first: "<p><b>ab" becomes "<p><b>ab</b></p>".
            for (int i = strTmp.Count; i > 0; i--)
            {
                string cTmp = (string)strTmp[i - 1];
                cStr += cTmp.IndexOf(" ") == -1 ? cTmp.Replace("<", "</") : CutString(cTmp, 0, cTmp.IndexOf(" ")).Replace("<", "</") + ">";
            }
            string strTemp = "";
            for (int i = 0; i < strTmp.Count; i++) strTemp += strTmp[i].ToString();
            // The same opening tags, in their original order, prefix the remainder, so the next
            // page reopens them.
            str = strTemp + ncStr;
            return cStr;
        }


        private static int Gindex(string str, int index)
        {
            // Returns the raw length that holds index counted characters, or the full length if
            // there are fewer. Tag contents, spaces, '\r' and '\n' are not counted; the '>' ending
            // each tag adds one.
            bool isBegin = false;
            bool isEnd = false;
            bool isCode = false;
            bool isHtmlEncode = false;
            string HtmlEncode = "";
            int intM = 0;
            int lb = 0;
            foreach (char c in str)
            {
                if (!isBegin)
                {
                    if (IsBegin(c))
                    {
                        isBegin = true;
                        isEnd = false;
                    }
                }
                if (isBegin)
                {
                    if (IsEnd(c))
                    {
                        isBegin = false;
                        isEnd = true;
                    }
                }
                if (isEnd && !isBegin)
                {
                    // After the first tag, an entity is collected from '&' until ';', or dropped
                    // once it exceeds six characters.
                    if (c.Equals('&')) isCode = true;
                    if (isCode)
                    {
                        HtmlEncode += c.ToString();
                        if (HtmlEncode.Length > "&nbsp;".Length)
                        {
                            isCode = false;
                            HtmlEncode = "";
                        }
                        if (c.Equals(';')) isCode = false;
                    }
                    if (!isCode)
                    {
                        if (!"".Equals(HtmlEncode))
                        {
                            isHtmlEncode = HtmlEncode.ToLower().Equals("&nbsp;");
                        }
                    }
                }
                if ((isEnd || (!isBegin && !isEnd)) && (!c.Equals('\n') && !c.Equals('\r') && !c.Equals(' ')))
                {
                    lb++;
                }
                // All six characters of &nbsp; were counted, so subtracting 6 makes it count as
                // zero.
                if (isHtmlEncode)
                {
                    lb = lb - 6;
                    isHtmlEncode = false;
                    HtmlEncode = "";
                }
                intM++;
                if (lb == index) return intM;
            }
            return intM;
        }

        /// <summary>
        /// 去除HTML标记
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private static string RemoveHtml(string content)
        {
            // Only <...> sequences and &nbsp; are removed; other entities keep their full length.
            content = System.Text.RegularExpressions.Regex.Replace(content, "<[^>]*>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return Regex.Replace(content, "&nbsp;", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /////截取自定义字符串函数(A=str:截取字符串,B=start:开始,C=length:长度)
        private static string CutString(string str, int startIndex, int length)
        {
            // A negative length takes characters before startIndex ("abcdef", 4, -2 gives "cd"). A
            // negative start shortens the length from position 0 ("abc", -1, 3 gives "ab"). A
            // start past the end gives "", and the length is clamped to the string.
            if (startIndex >= 0)
            {
                if (length < 0)
                {
                    length = length * -1;
                    if (startIndex - length < 0)
                    {
                        length = startIndex;
                        startIndex = 0;
                    }
                    else
                    {
                        startIndex = startIndex - length;
                    }
                }

                if (startIndex > str.Length)
                {
                    return "";
                }
            }
            else
            {
                if (length < 0)
                {
                    return "";
                }
                else
                {
                    if (length + startIndex > 0)
                    {
                        length = length + startIndex;
                        startIndex = 0;
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            if (str.Length - startIndex < length)
            {
                length = str.Length - startIndex;
            }
            try
            {
                // If Substring still throws, the whole input is returned.
                return str.Substring(startIndex, length);
            }
            catch
            {
                return str;
            }
        }

    }
}
