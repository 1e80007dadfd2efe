/*
 * Answers a JSONP-style request with published content rows. ProcessRequest writes the checked
 * callback name, then the JSON from GetJSON in parentheses. GetJSON reads node ids, columns, an
 * optional where, order by and top count from the request, and checks each against a fixed
 * pattern. It then builds a SELECT on the content table limited to PubStatus=1. Rows come back as
 * an object keyed "1","2",... with every value as a string; no rows or an exception gives Status
 * "error" with ErrorInfo.
 */
using System;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;
using System.Data;
using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Config;
using Qualatec.CMS.Common;
using Newtonsoft.Json;

namespace Qualatec.CMS.Web.ExtraBus
{   
    public class GetBaseInfoJSON : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            // With an empty callback the body is just the JSON in parentheses, e.g. "({...})"; the
            // content type stays text/plain either way.
            context.Response.Write(RequestCallback() + "(" + GetJSON(context) + ")");
        }
        /// <summary>
        /// jsoncallback参数,不是脚本函数名时为空
        /// </summary>
        internal static string RequestCallback()
        {
            string strCallback = RequestHelper.RequestString("jsoncallback");
            // Only an identifier, optionally dotted, is kept: "jQuery17_cb" or "a.b" pass,
            // "alert(1)" fails and yields an empty string; null is tested as empty, which fails.
            return Regex.IsMatch(strCallback ?? string.Empty, @"^[A-Za-z_$][\w$.]*$") ? strCallback : string.Empty;
        }
        public string GetJSON(HttpContext context)
        {
            string strNodeID = RequestHelper.RequestString("nodeid").SQLFilter();
            int intTopNum = RequestHelper.RequestInt("topnum");
            string strOrderby = RequestHelper.RequestString("orderby").SQLFilter();
            string strWhere = RequestHelper.RequestString("where").SQLFilter();
            string strColumns = RequestHelper.RequestString("columns").SQLFilter();
            // A missing node list or column list returns an empty string, so the response becomes
            // "callback()".
            if (string.IsNullOrEmpty(strNodeID) || string.IsNullOrEmpty(strColumns))
                return string.Empty;
            // Node ids must be comma-separated digits: "3, 7" passes and later becomes "NodeID in
            // (3, 7)", while "3;7" fails.
            if (!Regex.IsMatch(strNodeID, @"^\s*\d+(\s*,\s*\d+)*\s*$"))
                return string.Empty;
            // 字段只能是字段名，排序是字段名加asc/desc，条件是字段与数字的比较，用and/or连接
            if (!Regex.IsMatch(strColumns, @"^\s*(\*|\w+)(\s*,\s*(\*|\w+))*\s*$")
                || !Regex.IsMatch(strOrderby, @"^(\s*\w+(\s+(asc|desc))?(\s*,\s*\w+(\s+(asc|desc))?)*)?\s*$", RegexOptions.IgnoreCase)
                || !Regex.IsMatch(strWhere, @"^(\s*\w+\s*(=|<>|!=|<=|>=|<|>)\s*-?\d+(\.\d+)?(\s+(and|or)\s+\w+\s*(=|<>|!=|<=|>=|<|>)\s*-?\d+(\.\d+)?)*)?\s*$", RegexOptions.IgnoreCase))
                return string.Empty;
            // topnum of 0 or less leaves TOP out; topnum 10 with columns "Title,NodeID" gives "
            // SELECT  TOP  10 Title,NodeID FROM  " plus prefixDB and "_content_Content".
            string strSQL =string.Format(" SELECT {0} {1} FROM  {2}  ",intTopNum>0?" TOP  "+intTopNum.ToString():" ",strColumns,CMSConfig.prefixDB + "_content_Content");
            // The "1=1" lets each optional clause below start with AND.
            strSQL=strSQL+" WHERE 1=1 AND PubStatus=1  AND NodeID in ("+strNodeID +") ";
            if(!string.IsNullOrEmpty(strWhere))
            {
                strSQL=strSQL+" AND  "+strWhere;
            }
            if(!string.IsNullOrEmpty(strOrderby))
            {
                strSQL=strSQL+" ORDER BY  "+strOrderby;
            }
            JavaScriptObject js = new JavaScriptObject();
            try
            {
                DataSet ds = ICommonDALAccess.GetInstance().GetDataSet( strSQL);
                // A null dataset, no tables and zero rows all give the same "no data" error.
                if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count<=0)
                {
                    js.Add("Status", "error");
                    js.Add("ErrorInfo", "没有数据");
                }
                else
                {
                    JavaScriptObject infoList = new JavaScriptObject();
                    // Keys start at 1 and follow the row order of the query, so ORDER BY decides
                    // which row is "1".
                    int index = 1;
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        JavaScriptObject infoItem = new JavaScriptObject();
                        for (int i = 0; i < dr.Table.Columns.Count;i++ )
                        {
                            // DBNull values become empty strings through ToString.
                            infoItem.Add(dr.Table.Columns[i].ColumnName, dr[i].ToString());
                        }
                        infoList.Add(index.ToString(), infoItem);
                        index++;
                    }
                    js.Add("InfoList", infoList);
                }
            }
            catch (Exception ex)
            {
                // A database error message is passed to the caller in ErrorInfo, and InfoList is
                // not added.
                js.Add("Status", "error");
                js.Add("ErrorInfo", ex.Message);
            }
            return JavaScriptConvert.SerializeObject(js);
        }
        /// <summary>
        /// The handler keeps no fields, so one instance can serve many requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
