/*
 * Renders a paging bar into Table1 as a single row of cells: optional text cells for current page,
 * page size and record count, followed by page hyperlinks. The host sets RecordCount and PageSize
 * (or TotalPages when PageSize is 0), and the bar is built in Page_Load through Reader; if those
 * values change afterwards, Page_ReLoad clears the row and rebuilds it. Reader reads the requested
 * page from the query string, clamps it, then picks one of several link layouts by where that page
 * sits relative to the first and last pages. Every link URL comes from getNewURL, which keeps the
 * current file path and query and replaces only page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Qualatec.Base;


namespace Qualatec.CMS.Web.Controls
{
    /// <summary>
    /// Control 的摘要说明
    /// </summary>
    public partial class UC_Pager : System.Web.UI.UserControl
    {

        #region 控件

        /// <summary>
        /// Reader adds one row here per call, which is why Page_ReLoad removes row 0 before
        /// rebuilding.
        /// </summary>
        protected Table Table1;

        #endregion

        #region 变量

        /// <summary>
        /// 总页数
        /// </summary>
        private int p_intTotalPages = 0;
      
        /// <summary>
        /// 页面显示数
        /// </summary>
        private int p_intDisplayedPages = 11;
        /// <summary>
        /// 记录总数
        /// </summary>
        private int p_intRecordCount = 0;
        /// <summary>
        /// 每页数量
        /// </summary>
        private int p_intPageSize = 20;
        
        /// <summary>
        /// 当前URL
        /// </summary>
        private string p_strCurrentURL = "";
        /// <summary>
        /// 当前URL查询字符串
        /// </summary>
        private string p_strCurrentQueryString = "";
        /// <summary>
        /// 当前URL页面名称
        /// </summary>
        private string p_strCurrentPath = "";
        /// <summary>
        /// 当前页码
        /// </summary>
        public int p_intCurrentPage = 0;
        /// <summary>
        /// 是否显示记录数
        /// </summary>
        private bool p_blShowRecordCount = false;
        /// <summary>
        /// 是否显示页面数
        /// </summary>
        private bool p_blShowPageSize = false;
        /// <summary>
        /// 是否显示当前页面
        /// </summary>
        private bool p_blShowCurrentPage = false;

        #endregion


        #region 属性

        /// <summary>
        /// 总页数
        /// </summary>
        public  int TotalPages
        {
            get { return p_intTotalPages; }
            // A value set here survives only when PageSize is 0; otherwise Reader recomputes it
            // from RecordCount and PageSize.
            set { p_intTotalPages = value; }
        }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount
        {
            get { return p_intRecordCount; }
            set { p_intRecordCount = value; }
        }

        /// <summary>
        /// 每页显示数
        /// </summary>
        public int PageSize
        {
            get { return p_intPageSize; }
            // Setting 0 makes Reader skip its page count calculation and use TotalPages as given.
            set { p_intPageSize = value; }
        }

        /// <summary>
        /// 页面显示数
        /// </summary>
        public int DisplayedPages
        {
            get { return p_intDisplayedPages; }
            // This is the cell count of the windowed layouts, including previous, first-page,
            // ellipsis and next links. Reader derives Max from it: 11 / 2 - 1 = 4 by default.
            set { p_intDisplayedPages = value; }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int CurrentPage
        {
            // Each get calls GetCurrentPageNo, which assigns p_intCurrentPage from the query
            // string again; if page is missing or unparsable, the existing value is kept, and 0 or
            // less becomes 1.
            get { GetCurrentPageNo(); return p_intCurrentPage;}
        }

        /// <summary>
        /// 是否显示记录总数
        /// </summary>
        public bool ShowRecordCount
        {
            get
            {
                return p_blShowRecordCount;
            }
            set
            {
                p_blShowRecordCount = value;
            }
        }

        /// <summary>
        /// 是否显示页面数
        /// </summary>
        public bool ShowPageSize
        {
            get
            {
                return p_blShowPageSize;
            }
            set
            {
                p_blShowPageSize = value;
            }
        }

        /// <summary>
        /// 是否显示当前页码
        /// </summary>
        public bool ShowCurrentPage
        {
            get
            {
                return p_blShowCurrentPage;
            }
            set
            {
                p_blShowCurrentPage = value;
            }
        }

        #endregion

        #region 事件

        protected virtual void OnPageChange(EventArgs e)
        {
            // The handler is looked up in the control's Events list under EventPageChanged and
            // invoked with this control as sender; with none stored, nothing happens.
            EventHandler PageChanged = (EventHandler)Events[EventPageChanged];
            if (PageChanged != null)
            {
                PageChanged(this, e);
            }
        }

        /// <summary>
        /// This key identifies the page-changed handler in Events; being static, all instances
        /// share one key.
        /// </summary>
        protected static readonly object EventPageChanged = new object();


        public void RaisePostBackEvent(string eventArgument)
        {
            // eventArgument is ignored; any postback to this control just raises OnPageChange.
            this.OnPageChange(new EventArgs());
        }

        #endregion

        #region 方法

        /// <summary>
        /// 获取当前页码
        /// </summary>
        private void GetCurrentPageNo()
        {
            // A missing page value makes ToString throw on null, and a non-numeric one makes
            // int.Parse throw. Both are caught and leave p_intCurrentPage unchanged, for example 0
            // on a first call.
            try
            {
                p_intCurrentPage = int.Parse(Request.QueryString["page"].ToString());
            }
            catch
            {
                //出错就是空的
            }
            // For example, ?page=0, ?page=-3 and a first call with no page all end as page 1.
            if (p_intCurrentPage <= 0)
                p_intCurrentPage = 1;
        }

        /// <summary>
        /// 获取当前页码
        /// </summary>
        /// <returns></returns>
        protected int getCurrentPageNo()
        {
            // This returns the field as last set, without re-reading the query string.
            return p_intCurrentPage;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The bar is rebuilt on every load, postback or not.
            Reader();
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        protected void Reader()
        {
            GetCurrentPageNo(); //获取当前页面
            //计算总页数
            if (!p_intPageSize.Equals(0))
            {
                // This is ceiling division: 45 records at 20 per page gives 2 remainder 5, so 3
                // pages, while 40 records gives exactly 2. A PageSize of 0 skips this to avoid
                // dividing by zero.
                p_intTotalPages = (p_intRecordCount % p_intPageSize == 0) ? (p_intRecordCount / p_intPageSize) : (p_intRecordCount / p_intPageSize + 1);
            }

            // With no records TotalPages is 0, so this branch sets the current page to 0 and the
            // lower clamp is not reached. The all-pages loop below then renders no links.
            if (p_intCurrentPage > p_intTotalPages)
            {
                p_intCurrentPage = p_intTotalPages;
            }
            else if (p_intCurrentPage < 1)
            {
                p_intCurrentPage = 1;
            }

            p_strCurrentURL = HttpContext.Current.Request.Url.AbsoluteUri;
            p_strCurrentPath = HttpContext.Current.Request.Url.Host;
            p_strCurrentQueryString = HttpContext.Current.Request.Url.Query;
            bool blEmpty = false;
            // Max bounds the near-start and near-end zones. With 11 displayed pages it is 4, so
            // pages 2 to 4 use the near-start layout, and with 20 total pages, pages 17 to 19 use
            // the near-end one.
            int Max = p_intDisplayedPages / 2 - 1;

            // Url.Query is empty only when the request has no query string at all; such a request
            // is drawn with the first-page layout.
            if (p_strCurrentQueryString.Length == 0)
                blEmpty = true;
           
            
            TableRow trResult = new TableRow(); //新建行
            this.Table1.Rows.Add(trResult);

            TableCell tcTemp;
            // ShowCurrentPage, ShowPageSize and ShowRecordCount each add a plain-text cell before
            // the page links when true; all three default to false.
            if (ShowCurrentPage)
            {
                tcTemp = new TableCell();
                tcTemp.Text = " &nbsp;当前在第" + CurrentPage + "页/共" + TotalPages + "页&nbsp; ";
                trResult.Cells.Add(tcTemp);
            }
            //是否显示每页数量
            if (ShowPageSize)
            {
                tcTemp = new TableCell();
                tcTemp.Text = " &nbsp;每页显示" + PageSize + "条记录&nbsp; ";
                trResult.Cells.Add(tcTemp);
            }
            //是否显示总数
            if (ShowRecordCount)
            {
                tcTemp= new TableCell();
                tcTemp.Text = " &nbsp;共" + RecordCount + "条记录&nbsp; ";
                trResult.Cells.Add(tcTemp);
            }
            // With no more pages than DisplayedPages, every page gets a link, and the current one
            // is styled now-page with no URL. For example, 3 pages while on page 2 gives links 1
            // and 3 around a plain 2.
            if (p_intTotalPages <= p_intDisplayedPages)
            {
                for (int i = 1; i <= p_intTotalPages; i++)
                {
                    tcTemp = new TableCell();
                    HyperLink hyTemp = new HyperLink();

                    hyTemp.EnableTheming = true;

                    hyTemp.Text = i.ToString();
                    if (p_intCurrentPage == i)
                    {
                        hyTemp.CssClass = "now-page";
                    }
                    else                     
                    {
                        hyTemp.NavigateUrl = getNewURL(i);
                    }

                    tcTemp.Controls.Add(hyTemp);
                    trResult.Cells.Add(tcTemp);
                }
            }
            else
            {
                // First-page layout, with 11 cells: cells 1 to 9 show pages 1 to 9, cell 10 shows
                // "..." plus the total and links to the last page, and cell 11 is the next link.
                if (blEmpty || p_intCurrentPage == 1)
                {
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        tcTemp = new TableCell();
                        HyperLink hyTemp = new HyperLink();
                        hyTemp.EnableTheming = true;
                        if (i < p_intDisplayedPages - 1)
                        {
                            hyTemp.Text = i.ToString();
                            if (i == p_intCurrentPage)
                            {
                                hyTemp.CssClass = "now-page";
                            }
                            else
                            {
                                hyTemp.NavigateUrl = getNewURL(i);
                            }
                        }
                        else if (i == p_intDisplayedPages - 1)
                        {
                            hyTemp.Text = "..." + Convert.ToString(p_intTotalPages);
                            hyTemp.NavigateUrl = getNewURL(p_intTotalPages);
                        }
                        else if (i == p_intDisplayedPages)
                        {
                            // Next always targets current + 1. Every layout that draws it runs
                            // only while the current page is below TotalPages.
                            hyTemp.Text = "下一页";
                            hyTemp.CssClass = "page-next";
                            hyTemp.NavigateUrl = getNewURL(p_intCurrentPage + 1);
                        }
                        tcTemp.Controls.Add(hyTemp);
                        trResult.Cells.Add(tcTemp);
                    }
                }
                else if (p_intCurrentPage>1 && p_intCurrentPage <= Max)
                {
                      // Near-start layout for pages 2 to Max: cell 1 is previous, cells 2 to 9
                      // show pages 1 to 8 (text i - 1), cell 10 is the last-page link and cell 11
                      // is next.
                      for (int i = 1; i <= p_intDisplayedPages; i++)
                      {
                          tcTemp = new TableCell();
                          HyperLink hyTemp = new HyperLink();
                          hyTemp.EnableTheming = true;
                          if (i == 1)
                          {
                              hyTemp.Text = "上一页";
                              hyTemp.CssClass = "page-fore";
                              // Previous targets current - 1. Page 1 is always caught by the
                              // first-page layout, so every layout drawing this link has current
                              // above 1.
                              hyTemp.NavigateUrl = getNewURL(p_intCurrentPage - 1);
                          }
                          else if (i > 1 && i < p_intDisplayedPages - 1)
                          {
                              hyTemp.Text = Convert.ToString(i - 1);
                              if (p_intCurrentPage == (i - 1))
                              {
                                  hyTemp.CssClass = "now-page";
                              }
                              else
                              {
                                  hyTemp.NavigateUrl = getNewURL(i - 1);
                              }
                          }
                          else if (i == p_intDisplayedPages - 1)
                          {
                              hyTemp.Text = "..." + Convert.ToString(p_intTotalPages);
                              hyTemp.NavigateUrl = getNewURL(p_intTotalPages);
                          }
                          else if (i == p_intDisplayedPages)
                          {
                              hyTemp.Text = "下一页";
                              hyTemp.CssClass = "page-next";
                              hyTemp.NavigateUrl = getNewURL(p_intCurrentPage + 1);
                          }
                          tcTemp.Controls.Add(hyTemp);
                          trResult.Cells.Add(tcTemp);
                      }
                }
                else if (p_intCurrentPage > Max && p_intCurrentPage <= p_intTotalPages - Max)
                {
                    // Middle layout for Max < current <= TotalPages - Max: previous, a "1..."
                    // link, a run of pages around the current one, the last-page link and next.
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        tcTemp = new TableCell();
                        HyperLink hyTemp = new HyperLink();
                        hyTemp.EnableTheming = true;
                        if (i == 1)
                        {
                            hyTemp.Text = "上一页";
                            hyTemp.CssClass = "page-fore";
                            hyTemp.NavigateUrl = getNewURL(p_intCurrentPage - 1);
                        }
                        else if (i == 2)
                        {
                            hyTemp.Text = "1...";
                            hyTemp.NavigateUrl = getNewURL(1);
                        }
                        else if (i > 2 && i < p_intDisplayedPages - 1)
                        {
                            // The run's start depends on DisplayedPages parity. With 11 (odd),
                            // half is 5 and cell i shows current - 5 + i - 1, so on page 10 cells
                            // 3 to 9 show 7 to 13. With 10 (even), cell i shows current - 5 + i,
                            // so cells 3 to 8 show 8 to 13.
                            if (p_intDisplayedPages % 2 == 0)
                            {
                                hyTemp.Text = Convert.ToString(p_intCurrentPage - ((p_intDisplayedPages - p_intDisplayedPages % 2) / 2) + i);

                                if (p_intCurrentPage == p_intCurrentPage - ((p_intDisplayedPages - p_intDisplayedPages % 2) / 2) + i)
                                {
                                    hyTemp.CssClass = "now-page";
                                }
                                else
                                {
                                    hyTemp.NavigateUrl = getNewURL(p_intCurrentPage - ((p_intDisplayedPages - p_intDisplayedPages % 2) / 2) + i);
                                }
                            }
                            else
                            {
                                hyTemp.Text = Convert.ToString(p_intCurrentPage - ((p_intDisplayedPages - p_intDisplayedPages % 2) / 2) + i - 1);

                                if (p_intCurrentPage == p_intCurrentPage - ((p_intDisplayedPages - p_intDisplayedPages % 2) / 2) + i - 1)
                                {
                                    hyTemp.CssClass = "now-page";
                                }
                                else
                                {
                                    hyTemp.NavigateUrl = getNewURL(p_intCurrentPage - ((p_intDisplayedPages - p_intDisplayedPages % 2) / 2) + i - 1);
                                }
                            }
                        }
                        else if (i == p_intDisplayedPages - 1)
                        {
                            hyTemp.Text = "..." + Convert.ToString(p_intTotalPages);
                            hyTemp.NavigateUrl = getNewURL(p_intTotalPages);
                        }
                        else if (i == p_intDisplayedPages)
                        {
                            hyTemp.Text = "下一页";
                            hyTemp.CssClass = "page-next";
                            hyTemp.NavigateUrl = getNewURL(p_intCurrentPage + 1);
                        }
                        tcTemp.Controls.Add(hyTemp);

                        trResult.Cells.Add(tcTemp);
                    }
                }
                else if (p_intCurrentPage > p_intTotalPages - Max && p_intCurrentPage < p_intTotalPages)
                {
                    // Near-end layout for TotalPages - Max < current < TotalPages: cells 3 up to
                    // DisplayedPages - 1 show TotalPages - DisplayedPages + 1 + i. With 11 cells
                    // and 20 pages, cells 3 to 10 show 13 to 20, and cell 11 is next.
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        tcTemp = new TableCell();
                        HyperLink hyTemp = new HyperLink();
                        hyTemp.EnableTheming = true;
                        if (i == 1)
                        {
                            hyTemp.Text = "上一页";
                            hyTemp.CssClass = "page-fore";
                            hyTemp.NavigateUrl = getNewURL(p_intCurrentPage - 1);
                        }
                        else if (i == 2)
                        {
                            hyTemp.Text = "1...";
                            hyTemp.NavigateUrl = getNewURL(1);
                        }
                        else if (i > 2 && i < p_intDisplayedPages)
                        {
                            hyTemp.Text = Convert.ToString(p_intTotalPages - p_intDisplayedPages + 1 + i);
                            if (p_intCurrentPage == (p_intTotalPages - p_intDisplayedPages + 1 + i))
                            {
                                hyTemp.CssClass = "now-page";
                            }
                            else
                            {
                                hyTemp.NavigateUrl = getNewURL(p_intTotalPages - p_intDisplayedPages + 1 + i);
                            }
                        }
                        else if (i == p_intDisplayedPages)
                        {
                            hyTemp.Text = "下一页";
                            hyTemp.CssClass = "page-next";
                            hyTemp.NavigateUrl = getNewURL(p_intCurrentPage + 1);
                        }
                        tcTemp.Controls.Add(hyTemp);
                        trResult.Cells.Add(tcTemp);
                    }
                }
                else if (p_intCurrentPage == p_intTotalPages)
                {
                    // Last-page layout: after previous and "1...", cells 3 to 11 show TotalPages -
                    // DisplayedPages + i, which is 12 to 20 for 20 pages with 20 marked now-page.
                    // No next link is added.
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        tcTemp = new TableCell();
                        HyperLink hyTemp = new HyperLink();
                        hyTemp.EnableTheming = true;
                        if (i == 1)
                        {
                            hyTemp.Text = "上一页";
                            hyTemp.CssClass = "page-fore";
                            hyTemp.NavigateUrl = getNewURL(p_intCurrentPage - 1);
                        }
                        else if (i == 2)
                        {
                            hyTemp.Text = "1...";
                            hyTemp.NavigateUrl = getNewURL(1);
                        }
                        else if (i > 2 && i <= p_intDisplayedPages)
                        {
                            hyTemp.Text = Convert.ToString(p_intTotalPages - p_intDisplayedPages + i);
                            if (p_intCurrentPage == (p_intTotalPages - p_intDisplayedPages + i))
                            {
                                hyTemp.CssClass = "now-page";
                            }
                            else
                            {
                                hyTemp.NavigateUrl = getNewURL(p_intTotalPages - p_intDisplayedPages + i);
                            }
                        }
                        tcTemp.Controls.Add(hyTemp);
                        trResult.Cells.Add(tcTemp);
                    }
                }                
            }
        }

        /// <summary>
        /// 获取当前网址，去除制定的查询参数
        /// </summary>
        /// <returns></returns>
        protected string getCurrentURLWithouKey()
        {
            // This is the file path plus the query without page; with no other parameters, the
            // result ends in a bare "?".
            return HttpContext.Current.Request.FilePath + GetValueQueryStringWithouKey("page");
        }



        /// <summary>
        /// 获取制定值后的URL地址
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        protected string getNewURL(int pageNumber)
        {
            // For a request with type=2&page=3, asking for page 5 gives the same path with type=2
            // and page=5 in its query.
            return HttpContext.Current.Request.FilePath + GetValueQueryString("page", pageNumber.ToString());
        }

        /// <summary>
        /// 重新载入页面
        /// </summary>
        public void Page_ReLoad()
        {
            try
            {
                // This removes the row built by the earlier Reader call. With no row, RemoveAt
                // throws and the catch ignores it, so the rebuild still runs.
                this.Table1.Rows.RemoveAt(0);
            }
            catch
            {
                //出错了就是没有记录了
            }
            Reader();
        }

        /// <summary>
        /// 向URL追加参数
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static string GetValueQueryString(string key, string value)
        {
            string url = "";
            System.Collections.Specialized.NameValueCollection nvc = HttpContext.Current.Request.QueryString;
            System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
            for (int i = 0; i < nvc.Count; i++)
            {
                // Only parameters with a non-empty value are copied, so empty ones disappear from
                // the new URL. QueryString holds decoded values, which are encoded again here.
                if (nvc.Get(i).ToString() != "")
                {
                    dic.Add(nvc.GetKey(i).ToLower(), HttpUtility.UrlEncode(nvc.Get(i)).ToUpper());
                }
            }
            // Stored keys are lower-cased, so key must be passed in lower case to replace an
            // existing entry; "page" is.
            if (dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
            dic.Add(key, HttpUtility.UrlEncode(value));
            foreach (string i in dic.Keys)
            {
                // Entries are joined with "&", with no separator before the first.
                url += (url == "" ? (i + "=" + dic[i].ToString()) : ("&" + i + "=" + dic[i].ToString()));
            }
            url = "?" + url;
            return url;
        }



        /// <summary>
        /// 获取查询字符串，去除特定的Key
        /// </summary>
        /// <param name="key">要去除的Key</param>
        /// <returns></returns>
        public static string GetValueQueryStringWithouKey(string key)
        {
            string url = "";
            System.Collections.Specialized.NameValueCollection nvc = HttpContext.Current.Request.QueryString;
            System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
            for (int i = 0; i < nvc.Count; i++)
            {
                if (nvc.Get(i).ToString() != "")
                {
                    dic.Add(nvc.GetKey(i).ToLower(), HttpUtility.UrlEncode(nvc.Get(i)).ToUpper());
                }
            }
            // Unlike GetValueQueryString, the key is only removed and not added back.
            if (dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
            foreach (string i in dic.Keys)
            {
                url += (url == "" ? (i + "=" + dic[i].ToString()) : ("&" + i + "=" + dic[i].ToString()));
            }
            // The "?" is always prefixed, so a query with nothing left yields just "?".
            url = "?" + url;
            return url;
        }

        #endregion
    }
}
