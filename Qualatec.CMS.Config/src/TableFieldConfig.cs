/*
 * Builds SQL fragments for user-defined columns, namely the length suffix and the quoted default
 * value, and flags which types are text-searchable. The first two only produce output when
 * CMSConfig.DALSQLInstance names the SQL Server layer, and that property reads CMSConfig.config on
 * each call.
 */
using System;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Config
{
    /// <summary>
    /// 数据库字段处理公共参数
    /// </summary>
    public class TableFieldConfig
    {
        /// <summary>
        /// 获取长度限制
        /// </summary>
        /// <param name="strType"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string GetLengthLimit(string strType, int length)
        {
            string str = "";
            if (CMSConfig.DALSQLInstance == "Qualatec.CMS.DALSQLServer")
            {
                if (length <= 0)
                    return "";
                switch (strType.Trim().ToLower())
                {
                    case "varchar":
                        // varchar and nvarchar lengths are capped at 250: 300 gives "(250)" and 40
                        // gives "(40)". Other types, such as int or text, get no suffix.
                        if (length > 250) length = 250;
                        str = "(" + length.ToString() + ")";
                        break;
                    case "nvarchar":
                        if (length > 250) length = 250;
                        str = "(" + length.ToString() + ")";
                        break;
                    default:
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// 加入引号
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public static string PutDeafultValue(string strType, string val)
        {
            string str = "";
            // Empty input gives an empty string, the same as an unsupported type.
            if (TypeHelper.IsEmpty(val)) return "";
            if (CMSConfig.DALSQLInstance == "Qualatec.CMS.DALSQLServer")
            {
                switch (strType.Trim().ToLower())
                {
                    case "varchar":
                        // Single quotes are doubled and the text is wrapped as a Unicode literal,
                        // so O'Neil becomes N'O''Neil'. The same form is used for nvarchar and
                        // text, while other types give an empty string.
                        str = "N'" + val.Replace("'", "''") + "'";
                        break;
                    case "nvarchar":
                        str = "N'" + val.Replace("'", "''") + "'";
                        break;
                    case "text":
                        str = "N'" + val.Replace("'", "''") + "'";
                        break;
                    default:
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// 是否是查找字段
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public static bool IsSearch(string strType)
        {
            bool blnline = false;
            // True for the three string types varchar, nvarchar and text, in any letter case and
            // with surrounding spaces; false for all others.
            switch (strType.Trim().ToLower().Trim())
            {
                case "varchar":
                    blnline = true;
                    break;
                case "nvarchar":
                    blnline = true;
                    break;
                case "text":
                    blnline = true;
                    break;
                default:
                    blnline = false; break;
            }
            return blnline;
        }
    }
}
