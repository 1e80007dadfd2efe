/*
 * Renders CMS node index pages, node extra pages, content detail pages, recommendation, search and
 * prompt pages through one template engine path. PublishHtml takes comma-separated id strings and
 * page ranges, looks up the records and loops over PublishAccess calls that each render one page.
 * Each PublishAccess method fills a PageInfo with node, page and template data, fills its
 * TemplateVars, reads the template text through ReadFileByCache and renders it with
 * GetObjFromTemplateEngine. Most paths then apply the node's word replacements. The Pub methods
 * write the result through PubBase.PubPages, while the Get methods return it to the caller;
 * PubOneContentPage also saves the item's publish status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;

using Qualatec.Base.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Common;
using Qualatec.CMS.Config;
using Qualatec.CMS.Model;
using Qualatec.CMS.Business;

namespace Qualatec.CMS.Publish
{
    #region  外部发布操作入口

    /// <summary>
    /// 发布html页面
    /// </summary>
    public class PublishHtml
    {
        /// <summary>
        /// 发布指定节点首页
        /// </summary>
        /// <param name="strNodeId">节点Id</param>
        /// <param name="intIndex"></param>
        /// <param name="intCountNum"></param>
        /// <returns></returns>
        public static bool PubNode(string strNodeId, int intIndex, int intCountNum)
        {
            // blnResult starts false, so an empty range (intCountNum of 0 or less) renders nothing
            // and returns false.
            bool blnResult = false;
            // An id that does not parse becomes 0 before the lookup; a null node ends the call
            // with false before any page is tried.
            NodeInfo oInfo = new NodeManage().GetInfoById(TypeHelper.ParseInt(strNodeId, 0));
            if (oInfo == null)
                return false;

            // Publishing stops at the first page that fails. The result is true if at least one
            // page was written.
            for (int el = intIndex; el < intIndex + intCountNum; el++)
            {
                // Each page index is rendered in turn: for intIndex 2 and intCountNum 3 the loop
                // tries pages 2, 3 and 4, and a false from page 3 leaves page 4 untried.
                if (PublishAccess.PubOneNodeIndexPage(oInfo, el) == false)
                {
                    break;
                }
                else
                {
                    blnResult = true;
                }
            }
            return blnResult;
        }

        /// <summary>
        /// 发布一个节点的额外生成文件个数
        /// </summary>
        /// <param name="strNodeIds">额外生成Id,多个用 ',' 分割</param>
        /// <param name="intIndex"></param>
        /// <param name="intCountNum"></param>
        /// <returns></returns>
        public static bool PubExtra(string strNodeIds, int intIndex, int intCountNum)
        {
            // One manager instance is reused for every id in the list, while a new NodeManage is
            // created for each id.
            NodeAddionalPubManage oExtraBLL = new NodeAddionalPubManage();
            NodeAddionalPubInfo oExtra = null;
            NodeInfo oInfo = null;
            // blnResult is shared across all ids, so a success on any page of any extra record
            // makes the whole call return true.
            bool blnResult = false;
            // Ids that do not parse become 0, and any id with no record or no node is skipped.
            foreach (string strNodeId in strNodeIds.Split(','))
            {
                oExtra = oExtraBLL.GetInfoById(TypeHelper.ParseInt(strNodeId, 0));
                if (oExtra == null)
                    continue;

                // The extra record's NodeId picks the node whose id, parent and replacement list
                // are used when the extra page is rendered.
                oInfo = new NodeManage().GetInfoById(oExtra.NodeId);
                if (oInfo == null)
                    continue;

                // Publishes intCountNum pages starting at intIndex, stopping at the first failure.
                for (int el = intIndex; el < intIndex + intCountNum; el++)
                {
                    // A failure breaks only the current record's page loop; the next id in the
                    // list is still processed with the same page range.
                    if (PublishAccess.PubOneNodeExtraPage(oInfo, el, oExtra) == false)
                    {
                        break;
                    }
                    else
                    {
                        blnResult = true;
                    }
                }
                oInfo = null;
                oExtra = null;
            }

            // Each id runs the same intIndex to intIndex + intCountNum range, so three ids with
            // intCountNum 2 try up to six pages.
            return blnResult;
        }

        /// <summary>
        /// 发布指定ID列表的内容
        /// </summary>
        /// <param name="strContentids">内容Id,多个用 ',' 分割</param>
        /// <returns></returns>
        public static bool PubContent(string strContentids)
        {
            // Split(',') keeps empty entries, so "3,,5" yields "3", "" and "5"; the empty entry
            // parses to 0 and PubOneContentPage returns at once for it. strContentids itself must
            // not be null.
            foreach (string strContentId in strContentids.Split(','))
            {
                // The return value is always true, whatever each content item's outcome.
                PublishAccess.PubOneContentPage(TypeHelper.ParseInt(strContentId, 0));
            }
            return true;
        }

    }

    #endregion

    #region  发布核心操作

    /// <summary>
    /// 发布对外接口操作
    /// </summary>
    public class PublishAccess
    {
        #region  发布模型操作
        /// <summary>
        /// 向模板引擎初始化替换变量
        /// </summary>
        /// <param name="oDictionary"></param>
        public static void InitTemplateEngeen(Dictionary<string, string> oDictionary, int ContentIdOut)
        {
            // Dictionary.Add throws on a duplicate key, so this must run once on a fresh
            // TemplateVars.
            oDictionary.Add("InfoClickSubmit", SYSConfig.InfoClickSubmit.ToLower());
            // The plugin helper is disposed when the block ends, after it has added its variables;
            // it receives the content id as a string, which for list, search and prompt pages is
            // the default ContentIdOut.
            using (PluginAssistForTemplate aa = new PluginAssistForTemplate())
            {
                aa.InitTemplateEngeen(oDictionary, ContentIdOut.ToString());
            }
        }
        #endregion

        /// <summary>
        /// A single cache handle is shared by every publish call in the process.
        /// </summary>
        public static ICache mICache = Plugin.ICacheAccess.GetInstance();

        /// <summary>
        /// Renders one content item to static files and marks it published. Missing data makes it
        /// return quietly, but a main field without its flag throws.
        /// </summary>
        public static void PubOneContentPage(int intContentid)
        {
            // Ids of 0 or below, including entries that failed to parse, return before any lookup
            // or status change.
            if (intContentid <= 0)
                return;

            // This manager loads the item, builds its URL, resolves its file path and, on the link
            // path, saves the status; the final save below uses a new ContentManage.
            ContentManage oManage = new ContentManage();

            //获得一条内容信息
            ContentInfo oContentInfo = oManage.GetInfoById(intContentid);
            if (oContentInfo == null)
                return;

            //获得内容对应的节点信息
            NodeInfo oNodeInfo = new NodeManage().GetInfoById(oContentInfo.NodeId);
            //获取当前内容数据
            DataTable oTable = ITemplateAccess.GetIDalInstance().GetContent(oContentInfo.ContentId.ToString(), false, true, "") as DataTable;
            // The item's data table is fetched by content id; an empty table or a missing node
            // stops publishing and leaves PubStatus untouched.
            if (oTable == null || oTable.Rows.Count <= 0 || oNodeInfo == null)
                return;

            // The main field is found by the item's node, and its FieldName is later handed to the
            // engine as ContentTableIndexFiledOut.
            ModelFieldInfo oMainFieldInfo = new Business.ModelFieldManage().GetTableMainFieldByNodeId(oContentInfo.NodeId);

            if (oMainFieldInfo == null)
                return;

            if (TypeHelper.IsEmpty(oMainFieldInfo.IsMainField))
            {
                throw new Exception("没有设定主内容字段，发布信息时出错");
            }

            //#run: 处理内容网址
            oManage.CreateURL(oNodeInfo, oContentInfo);

            //此节点为外链节点，则返回
            if (oNodeInfo.ContentPubTypeId == 3)
                return;

            Match oMatch;
            string strRootName, strFileName, strExtName;
            Match oTemplateMatch;
            string strPageRoot, strTemplate;

            //外部网址 OR 链接
            if (TypeHelper.IsEmpty(oContentInfo.ExtraUrl) == false || TypeHelper.IsEmpty(oContentInfo.Url) || oNodeInfo.ContentPubTypeId != 1 || oContentInfo.Type == 2 || oContentInfo.Type == 3)
            {
                // Items with an external URL, an empty Url, a node whose ContentPubTypeId is not
                // 1, or a Type of 2 or 3 are only marked published; no template is rendered and no
                // file is written for them.
                oContentInfo.PubStatus = 1;
                oManage.Save(oContentInfo);  /*修改底层数据的发布状态*/
                return;
            }

            //处理静态发布
            oMatch = CommonRegex.MatchPubFile(oManage.GetContentInfoPSNPath(oContentInfo));
            // No file is written if the path does not split into root, file name and extension.
            if (oMatch.Success == false)
                return;

            //"/folder/filename.ext"
            strRootName = oMatch.Groups["root"].Value;
            // The three groups of the matched file path name the output: they are passed unchanged
            // to PubBase.PubPages together with page number 1.
            strFileName = oMatch.Groups["filename"].Value;
            strExtName = oMatch.Groups["extname"].Value;

            // oTemplateMatch stays null only on the branch that returns, so the Success check
            // below always sees an assigned match.
            strPageRoot = "";
            oTemplateMatch = null;

            // 判断内容模板是否为空
            // 如果为空则使用栏目中的默认内容模板
            // 否则使用内容所对应的模板
            if (TypeHelper.IsEmpty(oContentInfo.Template) && TypeHelper.IsEmpty(oNodeInfo.DetailTemplate) == false)
            {
                // The node's detail template applies only when the item has no template of its
                // own; an item template wins whenever it is set, whatever the node holds.
                oTemplateMatch = CommonRegex.MatchPubFile(oNodeInfo.DetailTemplate);
                strTemplate = oNodeInfo.DetailTemplate;
            }
            else if (TypeHelper.IsEmpty(oContentInfo.Template) == false)
            {
                oTemplateMatch = CommonRegex.MatchPubFile(oContentInfo.Template);
                strTemplate = oContentInfo.Template;
            }
            else
            {
                return;  //两个模板都为空的情况，不发布
            }

            // A template path that MatchPubFile rejects ends publishing here, before rendering and
            // before the status is saved.
            if (oTemplateMatch.Success == false)
                return;

            // The template's own folder becomes CurrentFolderOut, which is separate from the
            // output folder strRootName used when writing.
            strPageRoot = oTemplateMatch.Groups["root"].ToString();

            PageInfo oPageInfo = new PageInfo();
            oPageInfo.ContentIdOut = oContentInfo.ContentId;
            // Page length comes from site configuration, while the paging style comes from the
            // node's Pager value.
            oPageInfo.ContentPageLengthOut = SYSConfig.ContentPageLength;
            oPageInfo.ContentPagingTypeOut = oNodeInfo.Pager;
            oPageInfo.ContentTableOut = oTable;
            oPageInfo.ContentTableIndexFiledOut = oMainFieldInfo.FieldName;
            oPageInfo.CurrentFolderOut = strPageRoot;
            oPageInfo.NodeIdOut = oContentInfo.NodeId;
            oPageInfo.PageExtNameOut = strExtName;
            // The page name is the URL without its extension, so "/news/a.htm" becomes "/news/a".
            // The URL must contain a dot.
            oPageInfo.PageNameOut = oContentInfo.Url.Trim().Remove(oContentInfo.Url.Trim().LastIndexOf("."));
            oPageInfo.ParentNodeIdOut = oNodeInfo.ParentId;
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PageDetail_3;
            oPageInfo.TemplateFileName = strTemplate;
            // TemplateVars must be filled before rendering; InitTemplateEngeen adds
            // InfoClickSubmit and then the plugin's variables for this content id.
            InitTemplateEngeen(oPageInfo.TemplateVars, oPageInfo.ContentIdOut);

            // The template text comes from the cache keyed by the template path, so every item
            // sharing a template reuses one read.
            Object oHtmlTemplate = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);  //采用cms2.0的模板引擎进行解析

            // On output, the node's replacement words are applied through ref and the result is
            // then written as page 1 of the item.
            if (oHtmlTemplate != null)
            {
                PubBase.WordReplaceForPub(ref oHtmlTemplate, PubBase.GetReplaceList(oNodeInfo));
                PubBase.PubPages(oHtmlTemplate, strRootName, strFileName, strExtName, 1);
            }
            // The item is marked published whether or not the engine returned output.
            oContentInfo.PubStatus = 1;
            new ContentManage().Save(oContentInfo);  /*修改底层数据的发布状态*/
        }

        /// <summary>
        /// 发布一个节点首页页面
        /// </summary>
        /// <param name="oNodeInfo">节点实体</param>
        /// <param name="intPageIndex">发布的第几页</param>
        /// <returns></returns>
        public static bool PubOneNodeIndexPage(NodeInfo oNodeInfo, int intPageIndex)
        {
            // Only static nodes (type 1) qualify. The check for type 3 is covered by the check for
            // type 1.
            if (oNodeInfo.ContentPubTypeId == 3 || TypeHelper.IsEmpty(oNodeInfo.IndexName) || TypeHelper.IsEmpty(oNodeInfo.IndexTemplate) || oNodeInfo.ContentPubTypeId != 1)
            {
                return false;
            }

            // The manager is needed only to resolve the node's index output folder.
            NodeManage oNodeMag = new NodeManage();

            //处理文件目录
            string strHtmlRoot = oNodeMag.GetIndexPSNPath(oNodeInfo).Trim();
            // The output folder is given a trailing slash, so "/news" becomes "/news/" before
            // PubPages uses it with the page name.
            if (strHtmlRoot.Trim().EndsWith("/") == false)
            {
                strHtmlRoot = strHtmlRoot.Trim() + "/";
            }

            //处理文件名\后缀
            string strPageExtensionName = oNodeInfo.IndexName.Substring(oNodeInfo.IndexName.LastIndexOf("."));
            // IndexName is split at its last dot: "index.html" gives the extension ".html" with
            // its dot and the name "index". IndexName must contain a dot, since LastIndexOf would
            // return -1 and Substring would throw.
            string strPageName = oNodeInfo.IndexName.Substring(0, oNodeInfo.IndexName.LastIndexOf("."));

            string strPageRoot = string.Empty;
            string strTemplate = string.Empty;

            // Only the template's folder is taken from the match; the template path itself is read
            // and cached as given.
            Match oTemplateMatch = CommonRegex.MatchPubFile(oNodeInfo.IndexTemplate);
            if (oTemplateMatch.Success == false)
                return false;

            strPageRoot = oTemplateMatch.Groups["root"].ToString();
            strTemplate = oNodeInfo.IndexTemplate;

            PageInfo each = new PageInfo();
            each.CurrentFolderOut = strPageRoot;
            each.NodeIdOut = oNodeInfo.NodeId;
            each.PageExtNameOut = strPageExtensionName;
            // The node's Url must contain a dot, because everything from its last dot on is
            // removed to form PageNameOut, so "/news/index.html" becomes "/news/index".
            each.PageNameOut = oNodeInfo.Url.Trim().Remove(oNodeInfo.Url.Trim().LastIndexOf("."));
            each.ParentNodeIdOut = oNodeInfo.ParentId;
            each.TemplateTypeOut = Plugin.EnumList.TemplateType.PageAutoList_5;
            // ListPagePubIndex picks which list page this call renders, while the page count and
            // the page naming pattern come from SYSConfig.
            each.ListPagePubIndex = intPageIndex;
            each.ListPagePubCountOut = SYSConfig.listPageCount;
            each.listPageRegName = SYSConfig.listAutoPage;
            each.TemplateFileName = strTemplate;
            // ContentIdOut is left at its default, because list pages belong to no single item.
            InitTemplateEngeen(each.TemplateVars, each.ContentIdOut);
            Object arrTemplate = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), each);

            ///处理发布
            if (arrTemplate != null)
            {
                PubBase.WordReplaceForPub(ref arrTemplate, PubBase.GetReplaceList(oNodeInfo));
                // Each call writes only page intPageIndex into strHtmlRoot under the name taken
                // from IndexName, which is how PubNode's loop yields one file per index.
                PubBase.PubPages(arrTemplate, strHtmlRoot, strPageName, each.PageExtNameOut, intPageIndex);
            }
            // A null render returns false, and that false is what ends PubNode's page loop.
            return arrTemplate != null;
        }

        /// <summary>
        /// 发布一个节点额外生成页面数量的页面
        /// </summary>
        /// <param name="oNodeInfo">被操作的节点</param>
        /// <param name="intPageIndex">发布的页面的索引</param>
        /// <param name="oExtra"> 额外生成管理参数</param>
        /// <returns></returns>
        public static bool PubOneNodeExtraPage(NodeInfo oNodeInfo, int intPageIndex, NodeAddionalPubInfo oExtra)
        {
            // The dot checks guard the later Remove and Substring calls, which would throw on a
            // name with no dot.
            if (oNodeInfo.ContentPubTypeId == 3 || TypeHelper.IsEmpty(oExtra.PageName) || TypeHelper.IsEmpty(oExtra.Template) || !oExtra.PageName.Contains(".") || !oExtra.Url.Contains("."))
            {
                return false;
            }

            // The manager resolves the extra record's own output folder, which can differ from the
            // node's index folder.
            NodeAddionalPubManage oExtraMag = new NodeAddionalPubManage();

            //#mark: 处理文件名，文件后缀名
            string strHtmlRoot = oExtraMag.GetPubInfoPSNPath(oExtra).Trim();
            if (!strHtmlRoot.EndsWith("/"))
                strHtmlRoot += "/";

            // The name is trimmed before splitting: " list.htm " gives intIndex 4, the name "list"
            // and the extension ".htm".
            int intIndex = oExtra.PageName.Trim().LastIndexOf(".");
            string strPageName = oExtra.PageName.Trim().Remove(intIndex);
            string strPageExtensionName = oExtra.PageName.Trim().Substring(intIndex);

            // As with index pages, only the template's folder comes from the match and the
            // template path is read as given.
            Match oMatch = CommonRegex.MatchPubFile(oExtra.Template);
            if (oMatch.Success == false)
                return false;

            string strPageRoot = oMatch.Groups["root"].ToString();
            string strTemplate = oExtra.Template;

            PageInfo oPageInfo = new PageInfo();
            oPageInfo.CurrentFolderOut = strPageRoot;
            oPageInfo.NodeIdOut = oNodeInfo.NodeId;
            oPageInfo.PageExtNameOut = strPageExtensionName;
            // Url is trimmed and cut at its last dot for PageNameOut; the guard above ensures a
            // dot is present, and trimming does not remove one.
            oPageInfo.PageNameOut = oExtra.Url.Trim().Remove(oExtra.Url.Trim().LastIndexOf("."));
            oPageInfo.ParentNodeIdOut = oNodeInfo.ParentId;
            // Extra pages use the same list template type as node index pages, but take their
            // template and names from the extra record.
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PageAutoList_5;
            oPageInfo.ListPagePubIndex = intPageIndex;
            // Extra pages render one list page per call.
            oPageInfo.ListPagePubCountOut = 1;
            oPageInfo.TemplateFileName = strTemplate;
            InitTemplateEngeen(oPageInfo.TemplateVars, oPageInfo.ContentIdOut);
            Object oHtmlTemplate = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);

            /////处理发布
            if (oHtmlTemplate != null)
            {
                PubBase.WordReplaceForPub(ref oHtmlTemplate, PubBase.GetReplaceList(oNodeInfo));
                // The file is written under the extra record's folder with the name from its
                // PageName and intPageIndex as the page number.
                PubBase.PubPages(oHtmlTemplate, strHtmlRoot, strPageName, oPageInfo.PageExtNameOut, intPageIndex);
            }
            // A null render returns false, which stops PubExtra's loop for this record only.
            return (oHtmlTemplate != null);
        }

        /// <summary>
        /// 获得一个节点首页页面
        /// </summary>
        /// <param name="oNodeInfo"></param>
        /// <param name="intPageIndex"></param>
        /// <returns></returns>
        public static Object GetOneNodeIndexPage(NodeInfo oNodeInfo, int intPageIndex)
        {
            // Unlike PubOneNodeIndexPage, any publish type other than 3 is accepted here, and a
            // dot in IndexName is required instead of type 1.
            if (oNodeInfo.ContentPubTypeId == 3 || TypeHelper.IsEmpty(oNodeInfo.IndexName) || TypeHelper.IsEmpty(oNodeInfo.IndexTemplate) || oNodeInfo.IndexName.Contains(".") == false)
            {
                return null;
            }

            // The PSN manager resolves the node's folder and its relative URL from the node's
            // HtmlPSN and HtmlUrl.
            PSNManage oPSNManage = new PSNManage();

            //处理文件目录
            string strHtmlRoot = oPSNManage.GetPSNPathByPSN(oNodeInfo.HtmlPSN);
            if (strHtmlRoot.EndsWith("/") == false)
            {
                strHtmlRoot = "/";   //直接跟节点目录
            }

            //处理文件名\后缀
            int intIndex = oNodeInfo.IndexName.LastIndexOf(".");
            // IndexName "index.html" yields the extension ".html" and the name "index"; the guard
            // above ensures the dot exists.
            string strPageExtensionName = oNodeInfo.IndexName.Substring(intIndex);
            string strPageName = oNodeInfo.IndexName.Substring(0, intIndex);

            //处理相对路径
            string strRelativePath = oPSNManage.GetPSNURLByPSNUrl(oNodeInfo.HtmlUrl);
            // The relative URL gets a trailing slash so that PageNameOut joins cleanly: "/news"
            // plus "index" gives "/news/index" rather than "/newsindex".
            if (strRelativePath.EndsWith("/") == false)
            {
                strRelativePath += "/";
            }

            // A template path that does not parse returns null before any rendering.
            Match oMatch = CommonRegex.MatchPubFile(oNodeInfo.IndexTemplate);
            if (oMatch.Success == false)
                return null;

            string strPageRoot = oMatch.Groups["root"].ToString();
            string strTemplate = oNodeInfo.IndexTemplate;

            PageInfo oPageInfo = new PageInfo();
            oPageInfo.CurrentFolderOut = strPageRoot;
            oPageInfo.NodeIdOut = oNodeInfo.NodeId;
            oPageInfo.PageExtNameOut = strPageExtensionName;
            oPageInfo.PageNameOut = strRelativePath + strPageName;
            oPageInfo.ParentNodeIdOut = oNodeInfo.ParentId;
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PageAutoList_5;
            oPageInfo.ListPagePubIndex = intPageIndex;
            // One list page is rendered per call, at the index the caller passes.
            oPageInfo.ListPagePubCountOut = 1;
            oPageInfo.listPageRegName = SYSConfig.listAutoPage;
            oPageInfo.TemplateFileName = strTemplate;
            InitTemplateEngeen(oPageInfo.TemplateVars, oPageInfo.ContentIdOut);
            // Returns the rendered page without writing it. The caller decides what to do with it.
            Object arrTemplate = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);

            // The rendered object is passed by ref, so the replacement step can substitute a new
            // value, and that value is what is returned.
            PubBase.WordReplaceForPub(ref arrTemplate, PubBase.GetReplaceList(oNodeInfo));
            ///处理发布
            return arrTemplate;
        }

        /// <summary>
        /// 获得某一条推荐的静态页面内容
        /// </summary>
        /// <param name="oContentInfo"></param>
        /// <param name="intPageIndex"></param>
        /// <returns></returns>
        public static Object GetOneContentRecPage(ContentInfo oContentInfo, int intPageIndex)
        {
            NodeInfo oNodeInfo;
            // The node lookup is made inside the condition, so a null item and an unknown node
            // both return null.
            if (oContentInfo == null || (oNodeInfo = new Business.NodeManage().GetInfoById(oContentInfo.NodeId)) == null)
                return null;

            // The recommendation template is looked up by the item's NodeId, not by its ContentId.
            RecomTemplateInfo oRecTemplateInfo = new Business.RecomTemplateManage().GetInfoById(oContentInfo.NodeId);

            // The node's index name and index template must be set even though the recommendation
            // template is what gets rendered.
            if (oNodeInfo.ContentPubTypeId == 3 || oRecTemplateInfo == null || (TypeHelper.IsEmpty(oRecTemplateInfo.TemplateRoot)) || TypeHelper.IsEmpty(oNodeInfo.IndexName) || TypeHelper.IsEmpty(oNodeInfo.IndexTemplate))
            {
                return null;
            }

            string strPageRoot = string.Empty;
            string strTemplate = oRecTemplateInfo.TemplateRoot;

            //处理相对路径 和 绝对路径
            Match oMatch = CommonRegex.MatchPubFile(oRecTemplateInfo.TemplateRoot);
            if (oMatch.Success == false)
                return null;

            // The recommendation template's folder becomes CurrentFolderOut, and the template path
            // itself is what is read.
            strPageRoot = oMatch.Groups["root"].ToString();

            PageInfo oPageInfo = new PageInfo();
            oPageInfo.CurrentFolderOut = strPageRoot;
            oPageInfo.NodeIdOut = oNodeInfo.NodeId;
            oPageInfo.ParentNodeIdOut = oNodeInfo.ParentId;
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PageRecomment_2;
            oPageInfo.ListPagePubIndex = intPageIndex;
            oPageInfo.ListPagePubCountOut = 1;
            // Page naming for recommendation lists comes from SYSConfig.RecommentListUrl rather
            // than the list setting used by node pages.
            oPageInfo.listPageRegName = SYSConfig.RecommentListUrl;

            //内容表
            DataTable oRecommentTable = ITemplateAccess.GetIDalInstance().GetContent(oContentInfo.ContentId.ToString(), false, true, "") as DataTable;

            // The content table is attached without a main field name or page length, unlike the
            // detail page paths.
            oPageInfo.ContentIdOut = oContentInfo.ContentId;
            oPageInfo.ContentPagingTypeOut = oNodeInfo.Pager;
            oPageInfo.ContentTableOut = oRecommentTable;
            oPageInfo.TemplateFileName = strTemplate;
            InitTemplateEngeen(oPageInfo.TemplateVars, oPageInfo.ContentIdOut);
            // The engine renders the recommendation template with this item's data and the
            // requested page index.
            Object arrTemplate = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);

            // Node replacements run first, then the site-wide recommendation replacement.
            PubBase.WordReplaceForPub(ref arrTemplate, PubBase.GetReplaceList(oNodeInfo));
            ///#special: 注意推荐模块的文字替换功能
            if (SYSConfig.RecommentEnableTextReplace)
            {
                // Every word in the comma-separated list is replaced by the single configured
                // text.
                PubBase.WordReplaceForPub(ref arrTemplate, SYSConfig.RecommentTextReplace, SYSConfig.RecommentTextReplaceList.Split(','));
            }
            ///处理发布
            return arrTemplate;
        }

        /// <summary>
        /// 获得指定内容编码页面进行处理用于输出
        ///1. 调用三个生成模块生成一个节点的页面,这个过程中模板引擎本身也是一个节点的组件
        ///2. 模板引擎生成的节点页面被抽取到此处,进行替换操作,此处替换页面全局的替换操作 and 个别页面的替换操作
        ///annotation: change [1]   ---  "发布HTML""分页表(内容分页表中)"--由生成的内容页面调用
        /// </summary>
        /// <param name="intContentid">当前需要生成内容页面的编码</param>
        public static Object GetOneContentPage(int intContentid)
        {
            // When the input is missing, the result is a plain object rather than null, so the
            // caller gets a non-null value.
            Object arrInfo = new Object();
            if (intContentid <= 0)
                return arrInfo;

            // The ContentInfo and NodeInfo created here are replaced by the lookups below before
            // they are read.
            ContentManage oContentMag = new ContentManage();
            ContentInfo oContentInfo = new ContentInfo();
            NodeInfo oNodeInfo = new NodeInfo();
            int intContentPageLength = SYSConfig.ContentPageLength;

            //获得一条内容信息
            oContentInfo = oContentMag.GetInfoById(intContentid);
            if (oContentInfo == null)
                return arrInfo;

            ///#mark: 进行引擎层面的处理的准备工作
            //获得内容对应的表数据
            DataTable oTable = ITemplateAccess.GetIDalInstance().GetContent(oContentInfo.ContentId.ToString(), false, true, "") as DataTable;

            // Unlike PubOneContentPage, a main field without its flag does not throw here; only a
            // missing field ends the call.
            ModelFieldInfo oMainFieldInfo = new Business.ModelFieldManage().GetTableMainFieldByNodeId(oContentInfo.NodeId);
            if (oMainFieldInfo == null)
                return arrInfo;

            //获得内容对应的节点信息
            oNodeInfo = new Business.NodeManage().GetInfoById(oContentInfo.NodeId);
            // A missing node also returns the plain object, before the URL is built.
            if (oNodeInfo == null)
                return arrInfo;

            //#run: 处理内容网址
            oContentMag.CreateURL(oNodeInfo, oContentInfo);

            //#mark: 处理静态发布
            string strUrl = string.Empty;
            // When Url matches MatchHttpUrl, its url group becomes the page-name prefix and its
            // root group is parsed as the file path; otherwise the node's ContentPortalURL is the
            // prefix and the whole Url is parsed.
            Match oUrlMatch = CommonRegex.MatchHttpUrl(oContentInfo.Url);
            if (oUrlMatch.Success == true)
                strUrl = oUrlMatch.Groups["url"].Value;
            else
                strUrl = oNodeInfo.ContentPortalURL;

            Match oMatch = CommonRegex.MatchPubFile(oUrlMatch.Success ? oUrlMatch.Groups["root"].Value : oContentInfo.Url);
            // A path that does not parse returns the boxed value false, except for dynamic nodes
            // (type 2), which go on with empty root, file name and extension because a failed
            // match yields empty group values.
            if (oMatch.Success == false && oNodeInfo.ContentPubTypeId != 2)
                return false;
            //"/folder/filename.ext"
            string strRootName = oMatch.Groups["root"].Value;
            string strFileName = oMatch.Groups["filename"].Value;
            string strExtName = oMatch.Groups["extname"].Value;

            // strPageRoot and strTemplate start empty and are set from whichever template is
            // chosen below.
            string strPageRoot = "", strTemplate = "";
            Match oTemplateMatch = null;

            // 如果内容模板是空的,则优选使用栏目中默认使用的模板
            if (TypeHelper.IsEmpty(oContentInfo.Template))
            {
                // With neither an item template nor a node detail template, the result is null.
                if (TypeHelper.IsEmpty(oNodeInfo.DetailTemplate))
                    return null;

                oTemplateMatch = CommonRegex.MatchPubFile(oNodeInfo.DetailTemplate);
                strTemplate = oNodeInfo.DetailTemplate;
            }
            else
            {
                // The item's own template is used whenever it is set, whatever the node holds.
                oTemplateMatch = CommonRegex.MatchPubFile(oContentInfo.Template);
                strTemplate = oContentInfo.Template;
            }

            // A template path that does not parse returns the boxed value false.
            if (oTemplateMatch.Success == false)
                return false;

            // The template's folder, not the output folder, is what CurrentFolderOut receives.
            strPageRoot = oTemplateMatch.Groups["root"].ToString();

            #region #__INFO： 模板的处理   --  与节点页面的处理是一致的


            PageInfo oPageInfo = new PageInfo();
            oPageInfo.ContentIdOut = oContentInfo.ContentId;
            oPageInfo.ContentPageLengthOut = intContentPageLength;
            oPageInfo.ContentPagingTypeOut = oNodeInfo.Pager;
            oPageInfo.ContentTableOut = oTable;
            oPageInfo.ContentTableIndexFiledOut = oMainFieldInfo.FieldName;
            oPageInfo.CurrentFolderOut = strPageRoot;
            oPageInfo.NodeIdOut = oContentInfo.NodeId;
            oPageInfo.PageExtNameOut = strExtName;
            // PageNameOut joins prefix, root and file name: a prefix P, root "/news/" and name "a"
            // give P + "/news/a".
            oPageInfo.PageNameOut = strUrl + strRootName + strFileName;
            oPageInfo.ParentNodeIdOut = oNodeInfo.ParentId;
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PageDetail_3;
            oPageInfo.TemplateFileName = strTemplate;

            ///处理动态访问      
            if (oNodeInfo.ContentPubTypeId == 2)
            {
                // Dynamic nodes replace that name with the node's portal URL and set the paging
                // type to "dynamicaccess", overriding the Pager value set above.
                oPageInfo.PageNameOut = oNodeInfo.ContentPortalURL;
                oPageInfo.ContentPagingTypeOut = "dynamicaccess";
            }

            // Template variables are added for this content id before the engine runs.
            InitTemplateEngeen(oPageInfo.TemplateVars, oPageInfo.ContentIdOut);
            arrInfo = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);
            #endregion
            ////处理文字替换
            PubBase.WordReplaceForPub(ref arrInfo, PubBase.GetReplaceList(oNodeInfo));
            // The returned object has had the node's replacement words applied.
            return arrInfo;
        }

        /// <summary>
        /// 搜索页面发布
        /// </summary>
        /// <param name="strKeys">搜索关键字</param>
        /// <param name="intPageIndex">页面编码</param>
        public static Object GetPageSearch(NodeInfo oNodeInfo, string strKeys, int intPageIndex)
        {
            #region  页面类型3.7.3 for search

            //搜索模型的模板配置以系统配置为准
            Match oMatch = CommonRegex.MatchPubFile(SYSConfig.PageSearchTemplate);
            // The template comes from site configuration, so one template serves every node;
            // oNodeInfo must not be null, as its ids and replacement list are read.
            if (oMatch.Success == false)
                return null;

            string strPageRoot = oMatch.Groups["root"].ToString();
            string strTemplate = SYSConfig.PageSearchTemplate;

            PageInfo oPageInfo = new PageInfo();
            oPageInfo.CurrentFolderOut = strPageRoot;
            oPageInfo.NodeIdOut = oNodeInfo.NodeId;
            oPageInfo.ParentNodeIdOut = oNodeInfo.ParentId;
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PageSearch_4;
            oPageInfo.ListPagePubIndex = intPageIndex;
            oPageInfo.ListPagePubCountOut = 1;
            oPageInfo.listPageRegName = SYSConfig.PageSearchURL;
            // The search keys reach the engine through SearchPageKeys, together with the page
            // index used for paging.
            oPageInfo.SearchPageKeys = strKeys;
            oPageInfo.TemplateFileName = strTemplate;
            InitTemplateEngeen(oPageInfo.TemplateVars, oPageInfo.ContentIdOut);
            Object arrTemplate = GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);
            // The node's replacement words are applied to the search output before it is returned.
            PubBase.WordReplaceForPub(ref arrTemplate, PubBase.GetReplaceList(oNodeInfo));
            ///处理发布
            return arrTemplate;
            #endregion
        }

        /// <summary>
        /// 提示页面发布
        /// </summary>
        /// <param name="strPrompt"></param>
        /// <returns></returns>
        public static Object GetPagePrompt(string strPrompt)
        {
            #region  页面类型 for prompt

            //提示页面的模板配置以系统配置为准
            Match oMatch = CommonRegex.MatchPubFile(SYSConfig.PagePromotTemplate);
            // A prompt template path that does not parse returns null.
            if (oMatch.Success == false)
                return null;

            string strPageRoot = oMatch.Groups["root"].ToString();
            string strTemplate = SYSConfig.PagePromotTemplate;

            PageInfo oPageInfo = new PageInfo();
            oPageInfo.CurrentFolderOut = strPageRoot;
            // No node, content or page index is set, so the page depends only on the template and
            // errorInfo.
            oPageInfo.TemplateTypeOut = Plugin.EnumList.TemplateType.PagePrompt_5;
            oPageInfo.TemplateFileName = strTemplate;
            // Prompt pages get only the error text: no template engine setup and no word
            // replacement.
            oPageInfo.TemplateVars.Add("errorInfo", strPrompt);
            // The engine output is returned directly.
            return GetObjFromTemplateEngine(ReadFileByCache(strTemplate), oPageInfo);
            #endregion
        }

        /// <summary>
        /// 读取文件
        /// #special: 本地缓存的静态方法使用
        /// </summary>
        /// <param name="strTemplate"></param>
        /// <returns></returns>
        public static string ReadFileByCache(string strTemplate)
        {
            // Templates are cached per path for 300 cache time units, so an edited template file
            // may not show until its entry expires.
            return CacheHelper.GetByICache<string>(string.Format("Template_OutReadFile_{0}", strTemplate), 300.0, Plugin.ICacheAccess.GetInstance(), () =>
            {
                // The path is mapped to the server's physical path before reading.
                return FileUtil.ReadFile(Util.GetMapPath(strTemplate));
            });
        }

        /// <summary>
        /// 外部统一调用页面模板引擎入口
        /// </summary>
        /// <param name="strHTMLTemplate">页面生成的内容</param>
        /// <param name="oPageInfo">封装数据的对象</param>
        /// <returns>返回生成的内容</returns>
        public static Object GetObjFromTemplateEngine(string strHTMLTemplate, PageInfo oPageInfo)
        {
            DateTime t1 = DateTime.Now;

            // A new TemplateAccess instance is made for each render; PageAccess gets the template
            // text and the filled PageInfo, and its result is returned as is, so a null result is
            // what the Pub methods treat as a failed page.
            Qualatec.CMS.Template.TemplateAccess oAccess = new Qualatec.CMS.Template.TemplateAccess();

            //准备引擎需要的数据
            Object arrResult = oAccess.PageAccess(strHTMLTemplate, oPageInfo);
            DateTime t2 = DateTime.Now;
            TimeSpan tSpan = t2.Subtract(t1);

            return arrResult;
        }

    }

    #endregion  
}
