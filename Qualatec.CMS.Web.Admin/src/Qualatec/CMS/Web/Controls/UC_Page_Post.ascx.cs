/*
 * User control that renders a pager as a single table row: a summary cell, a strip of page links,
 * and a jump box when there is more than one page. Each link posts back with event target "Page"
 * and the page number as the argument. The CurrentPage getter copies that posted argument into
 * ViewState and clamps it to the valid range. On such a postback OnPreRender raises PageChanged so
 * the host can rebind with the new page. Render then drops the previous row and rebuilds it
 * through Reader, which recomputes TotalPages from RecordCount and PageSize. The host therefore
 * has to set RecordCount, and may set PageSize, before render.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Qualatec.Base.Common;

namespace Qualatec.CMS.Web.Controls
{
    public class UC_Page_Post : System.Web.UI.UserControl
    {
        /// <summary>
        /// Holds one row that Reader rebuilds on every render.
        /// </summary>
        protected Table Table1;
        /// <summary>
        /// 显示页数（默认为11）
        /// </summary>
        private int p_intDisplayedPages = 11;
        /// <summary>
        /// 返回页面数
        /// </summary>
        public int TotalPages
        {
            get
            {
                object oTp = ViewState["TotalPages"];
                // ViewState stores the value as an object, so it is read back through its string
                // form; 0 when it has never been set.
                return null == oTp ? 0 : TypeHelper.ParseInt(oTp.ToString());
            }
            set
            {
                ViewState["TotalPages"] = value;
            }
        }
        /// <summary>
        /// 获取或设置记录总数
        /// </summary>
        public int RecordCount
        {
            get
            {
                object oTp = ViewState["RecordCount"];
                // Same read-back as TotalPages, so an unset count reads as 0 and Reader leaves
                // TotalPages untouched.
                return null == oTp ? 0 : TypeHelper.ParseInt(oTp.ToString());
            }
            set
            {
                ViewState["RecordCount"] = value;
            }
        }
        /// <summary>
        /// 每页的记录数（默认为20）
        /// </summary>
        private int p_intPageSize = 20;
        /// <summary>
        /// 每页的记录数
        /// </summary>
        public int PageSize
        {
            get
            {
                return (p_intPageSize);
            }
            set
            {
                p_intPageSize = value;
            }
        }
        /// <summary>
        /// 显示页数
        /// </summary>
        public int DisplayedPages
        {
            get
            {
                return (p_intDisplayedPages);
            }
            set
            {
                p_intDisplayedPages = value;
            }
        }
        /// <summary>
        /// 获取或设置当前页数
        /// </summary>
        public int CurrentPage
        {
            get
            {
                //以下四行代码，为已设置了EnableViewState="false"属性，而页面仍然出现保留页面状态的情况而准备的变通办法
                //2006-05-25添加
                if (Request.Form["__EVENTTARGET"] == "Page")
                {//只有当分页按钮引发提交事件时，获取传过来的页数值并保存到隐傤变量中
                    // The posted argument is stored as a string and parsed below, so every read
                    // during a pager postback sees the requested page.
                    this.ViewState["CurrentPage"] = Request.Form["__EVENTARGUMENT"];
                }
                //2006-05-25添加结束
                object oCp = this.ViewState["CurrentPage"];
                // With nothing stored yet the control acts as if it is on page 1.
                if (null == oCp)
                {//当回访值为空时（第一次初始化时），则将页数赋为1
                    return (1);
                }
                else
                {
                    // Example: stored 7 with TotalPages 5 returns 5, and stored 0 returns 1. When
                    // TotalPages is 0 there is no upper clamp, so 7 would be returned as is.
                    if (TypeHelper.ParseInt(oCp.ToString()) > TotalPages && TotalPages != 0) return TotalPages;//在删完记录时，如果当前页数大于总页数时，则赋为总页数
                    {
                        if (TypeHelper.ParseInt(oCp.ToString()) < 1) return 1;//如果当前页码小于1时，则赋为1
                        return TypeHelper.ParseInt(oCp.ToString());
                    }
                }
            }
            set
            {
                ViewState["CurrentPage"] = value;
            }
        }

       #region 创建翻页按钮事件
        /// <summary>
        /// 页数改变后触发事件
        /// </summary>
        public event EventHandler PageChanged
        {
            add
            {
                // Handlers live in the control's Events list under the shared EventPageChanged key
                // rather than in a delegate field.
                Events.AddHandler(EventPageChanged, value);
            }
            remove
            {
                Events.RemoveHandler(EventPageChanged, value);
            }
        }
        /// <summary>
        /// 分页属性改变时的事件，在派生类中可调用此事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected virtual void OnPageChange(EventArgs e)
        {
            // A null lookup means no page subscribed, in which case nothing is raised.
            EventHandler eh = (EventHandler)Events[EventPageChanged];
            if (eh != null)
            {
                //触发PageChanged事件
                eh(this, e);
            }
        }
        /// <summary>
        /// EventPageChanged常量用来快速查找 PageChanged事件处理程序
        /// </summary>
        protected static readonly object EventPageChanged = new object();

        /// <summary>
        /// 当页数被改变时调用此函数
        /// </summary>
        /// <param name="eventArgument">引发PostBack事件的参数信息</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            //分页事件的触发
            OnPageChange(new EventArgs());
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
         

        }
        /// <summary>
        /// Runs after OnPreRender, so by now the host has already rebound for the new page and set
        /// RecordCount.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            try
            {
                // Drops the row left by an earlier render; on a first render there is none, and
                // the empty catch swallows the failed removal.
                Table1.Rows.RemoveAt(0);
            }
            catch
            {
            }
            Reader();
            base.Render(writer);
        }
        protected override void OnPreRender(EventArgs e)
        {
            //以下四行代码，为已设置了EnableViewState="false"属性，而页面仍然出现保留页面状态的情况而准备的变通办法
            //2006-05-25添加
            if (Request.Form["__EVENTTARGET"] == "Page")
            {//当分页按钮引发提交事件时，调用此函数，设置当前页数
                this.RaisePostBackEvent("RaisePostBackEvent");
            }
            else
            {
                // Not a pager postback, so the current value is written back, with 1 when nothing
                // was stored.
                this.CurrentPage = this.ViewState["CurrentPage"] == null ? 1 : TypeHelper.ParseInt(this.ViewState["CurrentPage"].ToString());
            }
            ////2006-05-25添加结束
            base.OnPreRender(e);
        }

        protected void Reader()
        {
            // A page size of 0 skips the division, leaving TotalPages at its stored value.
            if (!p_intPageSize.Equals(0))
            {
                if (RecordCount > 0)
                {
                    // Ceiling division: 45 records at 20 per page gives 2 remainder 5, so 3 pages;
                    // exactly 40 gives 2.
                    TotalPages = RecordCount % p_intPageSize == 0 ? RecordCount / p_intPageSize : RecordCount / p_intPageSize + 1;
                }
            }
            int p = this.TotalPages;//总页数
            int c = this.CurrentPage;//当前页数

            // With 0 pages c ends up 0, so the summary reads 0/0 and no page links are made.
            if (c > p){ c = p;}//当删掉当前页的记录最终这一页变为空时，则将CurrentPage的值赋为TotalPages
            else{if (c < 1){c = 1;}}//如果当前页少于1时，则将CurrentPage的值赋为1

            // With the default 11 this is 4, which bounds the near-start, middle and near-end
            // cases below.
            int pcentre = this.p_intDisplayedPages / 2 - 1;//此处-1是因在末尾有一个文本编辑按钮:IntegrateWeb.UC.PageNavigation
            TableRow row = new TableRow();
            Table1.Rows.Add(row);

            TableCell cell = new TableCell();
            // Example: "共45条记录，2/3页" for 45 records on page 2 of 3.
            cell.Text = ("共" + this.RecordCount + "条记录，" + c + "/" + p + "页");
            cell.CssClass = "this-page";
            row.Cells.Add(cell);
            // Every page fits, so there is one cell per page; the current page gets now-page and
            // no link.
            if (p <= p_intDisplayedPages)//总页数小于等于要显示的页数
            {
                for (int i = 1; i <= p; i++)
                {
                    cell = new TableCell();

                    HyperLink hyp3 = new HyperLink();
                    hyp3.EnableTheming = true;
                    hyp3.Text = i.ToString();
                    if (c == i){hyp3.CssClass = "now-page";}
                    else{hyp3.NavigateUrl = "javascript:__doPostBack('Page','" + i + "')";}
                    cell.Controls.Add(hyp3);
                    row.Cells.Add(cell);
                }
            }
            else//总页数大于要显示的页数
            {
                // With 11 cells and 30 pages: pages 1 to 9, then "...30", then next page.
                if (c == 1)//当前页数为第一页
                {
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        cell = new TableCell();

                        HyperLink hyp1 = new HyperLink();
                        hyp1.EnableTheming = true;

                        if (i < p_intDisplayedPages - 1)
                        {
                            hyp1.Text = i.ToString();
                            if (i == c){hyp1.CssClass = "now-page";}
                            else{hyp1.NavigateUrl = "javascript:__doPostBack('Page','" + i + "')";}
                           
                        }else if (i == p_intDisplayedPages - 1)
                        {
                            hyp1.Text = "..." + Convert.ToString(p);
                            hyp1.NavigateUrl = "javascript:__doPostBack('Page','" + p + "')";
                        }
                        else if (i == p_intDisplayedPages)
                        {
                            hyp1.Text = "下一页";
                            hyp1.CssClass = "page-next";
                            hyp1.NavigateUrl = "javascript:__doPostBack('Page','" + (c + 1) + "')";
                        }
                        cell.Controls.Add(hyp1);
                        row.Cells.Add(cell);
                    }
                }
                else if (c > 1 && c <= pcentre)//当前页数介于第一页与中叶之间
                {
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        cell = new TableCell();
                        HyperLink hyp2 = new HyperLink();
                        hyp2.EnableTheming = true;
                        if (i==1)
                        {
                            hyp2.Text = "上一页";
                            hyp2.CssClass = "page-fore";
                            hyp2.NavigateUrl = "javascript:__doPostBack('Page','" + (c - 1) + "')";
                        }else if (i > 1 && i < p_intDisplayedPages-1)
                        {
                            hyp2.Text = Convert.ToString(i-1);
                            if (c == i - 1) { hyp2.CssClass = "now-page"; }
                            else { hyp2.NavigateUrl = "javascript:__doPostBack('Page','" + (i-1) + "')"; }                                
                        }
                        else if (i == p_intDisplayedPages - 1)
                        {
                            hyp2.Text = "..." + Convert.ToString(p);
                            hyp2.NavigateUrl = "javascript:__doPostBack('Page','" + p + "')";
                        }else if (i == p_intDisplayedPages)
                        {
                            hyp2.Text = "下一页";
                            hyp2.CssClass = "page-next";
                            hyp2.NavigateUrl = "javascript:__doPostBack('Page','" + (c + 1) + "')";
                        }
                        cell.Controls.Add(hyp2);
                        row.Cells.Add(cell);
                    }
                }
                else if (c > pcentre && c <= p - pcentre)//当前页数介于中叶与倒数第三页之间
                {
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        cell = new TableCell();
                        HyperLink hl = new HyperLink();
                        hl.EnableTheming = true;
                        if (i == 1)
                        {
                            hl.Text = "上一页";
                            hl.CssClass = "page-fore";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c - 1) + "')";
                        }else if (i == 2)
                        {
                            hl.Text = "1...";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','"+ 1 +"')";
                        }
                        else if (i > 2 && i < p_intDisplayedPages - 1)
                        {
                            // Odd count 11: text is c - 5 + (i - 1), so cells 3 to 9 show c - 3 to
                            // c + 3 with c in cell 6. Even count 10: text is c - 5 + i, so cells 3
                            // to 8 show c - 2 to c + 3.
                            if (p_intDisplayedPages % 2 == 0)//被显示的页数为双数时
                            {
                                hl.Text = Convert.ToString(c - (p_intDisplayedPages - p_intDisplayedPages % 2) / 2 + i);
                                if (c == c - (p_intDisplayedPages - p_intDisplayedPages % 2) / 2 + i) { hl.CssClass = "now-page"; }
                                else { hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c - (p_intDisplayedPages - p_intDisplayedPages % 2) / 2 + i) + "')"; }
                            }
                            else//被显示的页数为单数时
                            {
                                hl.Text = Convert.ToString(c - (p_intDisplayedPages - p_intDisplayedPages % 2) / 2 + (i - 1));
                                if (c == c - (p_intDisplayedPages - p_intDisplayedPages % 2) / 2 + (i - 1)) { hl.CssClass = "now-page"; }
                                else { hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c - (p_intDisplayedPages - p_intDisplayedPages % 2) / 2 + (i - 1)) + "')"; }
                            }
                        }
                        else if (i == p_intDisplayedPages - 1)
                        {
                            hl.Text = "..." + Convert.ToString(p);
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + p + "')";
                        }
                        else if (i == p_intDisplayedPages)
                        {
                            hl.Text = "下一页";
                            hl.CssClass = "page-next";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c + 1) + "')";
                        }
                        cell.Controls.Add(hl);
                        row.Cells.Add(cell);
                    }
                }
                else if (c > p - pcentre && c < p)//当前页数介于倒数第三页与最后一页之间
                {
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        cell = new TableCell();
                        HyperLink hl = new HyperLink();
                        hl.EnableTheming = true;

                        if (i == 1)
                        {
                            hl.Text = "上一页";
                            hl.CssClass = "page-fore";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c - 1) + "')";
                        }else if (i == 2)
                        {
                            hl.Text = "1...";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + 1 + "')";
                        }
                        else if (i > 2 && i < p_intDisplayedPages)
                        {
                            hl.Text = Convert.ToString(p - p_intDisplayedPages + 1 + i);
                            if (c == p - p_intDisplayedPages + 1 + i){ hl.CssClass = "now-page"; }
                            else{hl.NavigateUrl = "javascript:__doPostBack('Page','" + (p - p_intDisplayedPages + 1 + i) + "')";}
                        }
                        else if (i == p_intDisplayedPages)
                        {
                            hl.Text = "下一页";
                            hl.CssClass = "page-next";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c + 1) + "')";
                        }
                        cell.Controls.Add(hl);
                        row.Cells.Add(cell);
                    }
                }
                else if (c == p)//当前页数为最后一页
                {
                    for (int i = 1; i <= p_intDisplayedPages; i++)
                    {
                        cell = new TableCell();
                        HyperLink hl = new HyperLink();
                        hl.EnableTheming = true;
                        if (i == 1)
                        {
                            hl.Text = "上一页";
                            hl.CssClass = "page-fore";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + (c - 1) + "')";
                        }else if (i == 2)
                        {
                            hl.Text = "1...";
                            hl.NavigateUrl = "javascript:__doPostBack('Page','" + 1 + "')";
                        }
                        else if (i > 2 && i <= p_intDisplayedPages)
                        {
                            hl.Text = Convert.ToString(p - p_intDisplayedPages + i);
                            if (c == p - p_intDisplayedPages + i){hl.CssClass = "now-page";}
                            else{hl.NavigateUrl = "javascript:__doPostBack('Page','" + (p - p_intDisplayedPages + i) + "')";}
                        }
                        cell.Controls.Add(hl);
                        row.Cells.Add(cell);
                    }
                }
            }

            // The jump box and button only appear when there is more than one page.
            if (p > 1)
            {
                TableCell cell1 = new TableCell();
                cell1.Text = "跳转";
                cell1.CssClass = "jump-page";
                row.Cells.Add(cell1);

                TableCell cell2 = new TableCell();
                // Raw HTML rather than a server control; the id reuses this control's ClientID. On
                // Enter it posts the typed number, or 1 when parseInt gives 0, a negative number
                // or NaN. Numbers above TotalPages are later clamped by the CurrentPage getter.
                cell2.Text="<input type=\"text\" id=\""+this.ClientID+"\" class=\"page-text\" style=\"width:30px\" maxlength=\"4\" value="+c.ToString()+" onKeyDown=\"if(event.keyCode==13){__doPostBack('Page',parseInt(this.value) > 0 ? parseInt(this.value) : 1);  return false;}\">";
                row.Cells.Add(cell2);

                TableCell cell3 = new TableCell();
          
                System.Web.UI.HtmlControls.HtmlInputSubmit hyput = new HtmlInputSubmit();
                hyput.Attributes.Add("Value", "");
                hyput.Attributes.Add("class", "page-find");
                // Posts whatever is in the box without the positive check; values below 1 are
                // clamped to 1 by the CurrentPage getter. Returning false stops the normal form
                // submit.
                hyput.Attributes.Add("onClick", "pagenumber = document.getElementById('"+this.ClientID+"').value;__doPostBack('Page',pagenumber);  return false;");
                cell3.Controls.Add(hyput);

                System.Web.UI.HtmlControls.HtmlInputImage Image1=new HtmlInputImage();
                Image1.Attributes.Add("style", "display:none");
                cell3.Controls.Add(Image1);

                row.Cells.Add(cell3);
            }
        }

        #region 页面重读
        public void Page_ReLoad()
        {

        }
        #endregion
    }
}
