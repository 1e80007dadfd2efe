/*
 * Helpers for ASP.NET admin pages. They provide an add/edit label, a textbox emptiness check,
 * option lists for drop-downs, conversions between check-box lists and delimited strings, string
 * repetition and a Unix-seconds timestamp. The config-backed lists map a path under the admin root
 * with Util.GetMapPath and load the //items nodes through ConfigManage.GetDataSource. They then
 * copy each row's Value and Key columns into a new dictionary, using hard-coded entries only when
 * no table is returned.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Qualatec.Base.Common;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.Common
{
    public class PageAssist
    {

        /// <summary>
		/// 编辑器上传文件对应的form名称
		/// </summary>
		public static string EditorUpLoadFieldKey = "editor_upfile";

        public static string AddOrEdit(bool isAdd)
        {
            return isAdd ? "新增" : "修改";
        }

        /// <summary>
        /// On failure this appends a fixed suffix to msg rather than replacing it. The caller is
        /// expected to put the field name into msg first, and the message accumulates across calls.
        /// </summary>
        public static bool CheckForm(TextBox txtBox, ref String msg)
        {
            if (TypeHelper.IsEmpty(txtBox.Text))
            {
                msg += " 不能为空 ";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 返回所有PSN站点
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, String> GetAllPSNType(string strAdminRoot)
        {
            Dictionary<int, String> d = new Dictionary<int, String>();
            // For example, an admin root of admin maps ~/admin/config/PSNType.config.
            string resultConfigFilePhysicalPath = Util.GetMapPath("~/" + strAdminRoot + "/config/PSNType.config");
            DataTable dtConfig = ConfigManage.GetDataSource(resultConfigFilePhysicalPath, "//items");
            // The fallback is used only when no table is returned. An empty table produces an
            // empty dictionary, not the local-site entry.
            if (dtConfig != null)
            {
                foreach (DataRow dr in dtConfig.Rows)
                {
                    // The Value column becomes the int key and Key becomes the label. Two rows
                    // with the same Value make Add throw ArgumentException.
                    d.Add(TypeHelper.ParseInt(dr["Value"].ToString()), dr["Key"].ToString());
                }
            }
            else
            {
                d.Add(0, "本地站点");
                
            }
            return d;
        }

        #region 返回替换类型下拉列表
        /// <summary>
        /// 返回替换类型下拉列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, String> GetAllWordReplaceType(string strAdminRoot)
        {
            Dictionary<int, String> d = new Dictionary<int, String>();
            string strConfigFilePhysicalPath = Util.GetMapPath("~/" + strAdminRoot + "/config/WordReplaceType.config");
            DataTable dtConfig = ConfigManage.GetDataSource(strConfigFilePhysicalPath, "//items");
            // This follows the same pattern as GetAllPSNType, with a two-entry fallback keyed 0
            // and 1.
            if (dtConfig != null)
            {
                foreach (DataRow dr in dtConfig.Rows)
                {
                    d.Add(TypeHelper.ParseInt(dr["Value"].ToString()), dr["Key"].ToString());
                }
            }
            else
            {
                d.Add(0, "简单文字替换");
                d.Add(1, "高级文字替换");                
            }
            return d;
        }

        #endregion

        #region 返回字段类型

        /// <summary>
        /// 返回字段类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, String> GetAllFieldType(string strAdminRoot)
        {
            Dictionary<string, String> d = new Dictionary<string, String>();
            string strConfigFilePhysicalPath = Util.GetMapPath("~/" + strAdminRoot + "/config/FieldType.config");
            DataTable dtConfig = ConfigManage.GetDataSource(strConfigFilePhysicalPath, "//items");
            if (dtConfig != null)
            {
                foreach (DataRow dr in dtConfig.Rows)
                {
                    // Here the key is the Value column kept as text. In the fallback, the key is
                    // the readable label and the value is the column type name, such as int.
                    d.Add(dr["Value"].ToString(), dr["Key"].ToString());
                }
            }
            else
            {
                d.Add("字符串(长度最大250)", "varchar");
                d.Add("数值", "int");
                d.Add("一般文本(不用设长度)", "text");

            }
            return d;
        }
        #endregion

        #region 返回模型输出格式类型

        /// <summary>
        /// 返回模型输出格式类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, String> GetAllVarInputType()
        {
            // Each entry maps a label to an input kind.
            Dictionary<string, String> d = new Dictionary<string, String> {
                {"文本","text"},
                {"布尔值","radio"},
                {"文本域","textarea"},
                {"PSN站点","PSN"},
                {"PSNURL","PSNURL"}
            };
            return d;
        }
        #endregion

        #region 字段录入picker
        public static Dictionary<string, string> GatAllFieldInputPicker()
        {
            // This returns FieldInputPickerType's table as it is: picker codes are the keys and
            // labels are the values.
            Dictionary<string, string> fieldInputPicker = FieldInputPickerType.GetAll();
            return fieldInputPicker;
        }
        #endregion

        #region 复选框辅助

        public static void ControlCHKSelect(string values, string interval, CheckBoxList CHKL)
        {
            StringBuilder valueTemp = new StringBuilder();
            // Every value is wrapped in pipes so that matching is on whole values. For example,
            // 1,12 with interval , becomes |1|12|, so an item with value 2 is not selected even
            // though 12 contains 2. Items that are already selected are never cleared.
            valueTemp.Append("|");

            // allowstate[i]状态表示的复选框值进行|拼接之后组成的字符串等于：|n（0）|n（1）|n（2）|
            foreach (string k in StringHelper.SplitString(values, interval))
            {
                valueTemp.Append(k + "|");
            }
            string valstr = valueTemp.ToString();

            foreach (ListItem chkItem in CHKL.Items)
            {
                if (valstr.IndexOf("|" + chkItem.Value + "|") >= 0)
                {
                    chkItem.Selected = true;
                }
            }
        }

        public static string ControlCHKGetValue(string interval, CheckBoxList CHKL)
        {
            StringBuilder valueTemp = new StringBuilder();
            // The can flag puts the interval only between selected values. For example, selected
            // items A and C with interval , give A,C, and no selection gives an empty string.
            bool can = true;
            foreach (ListItem item in CHKL.Items)
            {
                if (can && item.Selected == true)
                {
                    valueTemp.Append(item.Value);
                    can = false;
                }
                else if (item.Selected == true)
                {
                    valueTemp.Append(interval + item.Value);
                }
            }
            return valueTemp.ToString();
        } 
        #endregion

        #region 添加字符串到字符串右边
        /// <summary>
        /// 添加字符串到字符串右边
        /// </summary>
        /// <param name="nCount">添加字符串的次数（nCount=1正常添加到字符串右边，当nCount=2默认返回两倍的字符串再添加到字符串右边</param>
        /// <param name="AddStr">需要添加到字符串右边的字符串</param>
        /// <returns></returns>
        public static string AppendStr(int nCount, string AddStr)
        {
            StringBuilder strBuilder = new StringBuilder();
            // An nCount of zero or less skips the loop and returns an empty string. For example,
            // nCount 3 with AddStr ab returns ababab.
            for (int i = 0; i < nCount; i++)
            {
                strBuilder.Append(AddStr);
            }
            return strBuilder.ToString();
        }
        #endregion

        #region 返回sourceRoot的枚举求值
        public static Dictionary<string, string> SourceRootReg
        {
            get
            {
                // A new dictionary is built on each get. The entries - and none map to empty
                // values, and every other pattern maps to itself.
                return new Dictionary<string, string>
                {
                  {"-",""},
                  {"none",""},
                  {"Y/md","Y/md"},
                  {"Y-m-d","Y-m-d"},
                  {"Y/m/d","Y/m/d"},
                  {"Y-m","Y-m"},
                  {"Y","Y"},
                  {"auto","auto"}
                };
            }
        }
        #endregion

        #region 返回10位的时间戳
        /// <summary>
        /// 返回10位的时间戳
        /// </summary>
        /// <returns></returns>
        public static long ConvertDateTimeInt(System.DateTime time)
        {
            long intResult = 0;
            // The 1970-01-01 value has an unspecified Kind, and ToLocalTime treats it as UTC, so
            // startTime is the epoch in local time. For example, at UTC+8, a local time of
            // 1970-01-01 08:00:10 gives 10. The cast drops any fractional second.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            intResult = (long)(time - startTime).TotalSeconds;
            return intResult;
        }
        #endregion


    }
}
