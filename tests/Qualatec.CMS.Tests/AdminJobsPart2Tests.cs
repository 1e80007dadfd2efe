/*
 * Drives the running site's admin pages over HTTP, signed in as an admin, and checks what each job
 * leaves in lists, on disk and in the database. The Data fixture finds or makes one node once per
 * class, and each test instance keeps it along with a cookie session. Every page call goes through
 * Get, Post or Upload into Send, which rebuilds each form from a fresh fetch of the page. Some
 * steps run inside the site's own code through InProgram, to seed rows or read state the pages
 * don't show. Each test removes the items, files and rows it made in a finally block or at its
 * end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Xunit;
using static Qualatec.CMS.Tests.Site;

// The site-driven test classes share one running site, its database and its settings files (saving a
// setting rewrites a file that every page reads), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Qualatec.CMS.Tests
{
    /// <summary>
    /// Admin jobs A8-A11 and A15-A18, driven through the running site (./start; CMS_SITE_URL, default
    /// http://127.0.0.1:8080) signed in with the cookie that PermissionAdminManage writes. The node
    /// "Admin Part2" of the seeded model 文章 (cms_content_article) is made once and found again by name.
    /// </summary>
    public class AdminJobsPart2Tests : IClassFixture<AdminJobsPart2Tests.Data>
    {
        /// <summary>
        /// Prefix of the model's form fields on the content pages, so the title field is posted as
        /// "cms_content_article_Title".
        /// </summary>
        const string Field = Data.Table + "_";
        readonly int node;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own cookie container
        /// from AdminSession, and Send and Status pass it on every request.
        /// </summary>
        readonly CookieContainer session = AdminSession();

        /// <summary>
        /// xUnit hands every test of the class the same Data instance, built once before the first
        /// test.
        /// </summary>
        public AdminJobsPart2Tests(Data site)
        {
            node = site.NodeId;
        }

        /// <summary>The model and node the tests write into.</summary>
        public class Data
        {
            public const string Table = "cms_content_article";
            public readonly int NodeId;

            /// <summary>
            /// Looks the node up by name first, so reruns reuse the node a previous run made
            /// instead of adding another.
            /// </summary>
            public Data()
            {
                // Assigned inside the delegate given to InProgram and copied into the readonly
                // field afterwards, because a readonly field can only be set in the constructor's
                // own body.
                int id = 0;
                InProgram(() =>
                {
                    // Single throws unless exactly one model uses this table, so a database
                    // without the seeded model fails here and not inside a test.
                    ModelInfo model = new ModelManage().GetListByCondition(0, " and TableName='" + Table + "'", "").Single();
                    NodeManage nodes = new NodeManage();
                    NodeInfo n = nodes.GetNodeListTree(0, 1, " and Name='Admin Part2'", true).FirstOrDefault();
                    if (n == null)
                    {
                        PSNManage psns = new PSNManage();
                        // With no publishing site at all, one is made pointing at BaseUrl, so the
                        // {PSN:n} and {PSN-URL:n} placeholders below have a target.
                        if (psns.GetListByCondition(0, "", "").Count == 0)
                            psns.Save(new PSNInfo { Name = "本地站点", Type = 0, Root = "/", Url = BaseUrl, Description = "", Xml = "", AddTime = DateTime.Now, TimeZoneId = 1 });
                        // Ordered by psnid, so the first site is the one with the lowest id,
                        // whether it was just made or already there.
                        int psn = psns.GetListByCondition(0, "", " psnid ").First().psnid;
                        // HtmlPSN ends in /html/part2, the folder the publishing tests read from,
                        // and HtmlNameReg names each detail page after its content id, e.g. item
                        // 57 becomes 57.html.
                        n = new NodeInfo
                        {
                            Name = "Admin Part2", ModelId = model.ModelId, NodeTypeId = 1, ContentPubTypeId = 1, IndexName = "index.html",
                            IndexTemplate = "/templates/list.html", DetailTemplate = "/templates/content.html", HtmlNameReg = "{contentid}.html",
                            HtmlPSN = "{PSN:" + psn + "}/html/part2", HtmlUrl = "{PSN-URL:" + psn + "}/html/part2",
                            SourcePSN = "{PSN:" + psn + "}/upload/part2", SourceUrl = "{PSN-URL:" + psn + "}/upload/part2", AddTime = DateTime.Now, UpdateTime = DateTime.Now
                        };
                        // The node's own Url is the HtmlUrl with its placeholder resolved, plus
                        // the index page name.
                        n.Url = new PSNManage().GetPSNURLByPSNUrl(n.HtmlUrl) + "/index.html";
                        nodes.Save(n);
                    }
                    id = n.NodeId;
                });
                NodeId = id;
            }
        }

        [Fact]
        public void A8_ContentIsSavedListedViewedEditedBinnedAndRestored()
        {
            string title = Unique("内容");
            // The save form has to show the model's title field before anything is posted, which
            // shows the node uses this model.
            Assert.Contains("name=\"" + Field + "Title\"", Get("publish/content_save.aspx?nodeid=" + node));
            int id = NewItem(title, "first body");
            try
            {
                // Row cuts out the list row that holds the item's checkbox value, so the title
                // must sit in that same row and not just anywhere on the page.
                Assert.Contains(title, Row(Get("publish/content_list.aspx?nodeid=" + node), "value=\"" + id + "\""));
                Assert.Contains("first body", Get("publish/content_view.aspx?nodeid=" + node + "&id=" + id));

                string edit = "publish/content_save.aspx?nodeid=" + node + "&id=" + id;
                // An edit posts to the same page with the id and expects the same confirmation
                // text as adding.
                Assert.Contains("发布文档添加成功", Post(edit, "btnSubmit", Field + "Title", title, Field + "Body", "second body"));
                Assert.Contains("second body", Get("publish/content_view.aspx?nodeid=" + node + "&id=" + id));

                // ajax_delete_doc answers with JSON; a result of 1 is the success the bin and list
                // checks below rely on.
                Assert.Contains("\"result\":\"1\"", Get("publish/content_saveAdvance.aspx?ac=ajax_delete_doc&id=" + id));
                Assert.Contains(title, Get("publish/recycle_bin.aspx?nodeid=" + node));
                Assert.DoesNotContain(title, Get("publish/content_list.aspx?nodeid=" + node));
                // Restoring is checked both ways: the item is back in the list and gone from the
                // bin.
                Assert.Contains("\"result\":\"1\"", Get("publish/content_saveAdvance.aspx?ac=ajax_delete_restore&id=" + id));
                Assert.Contains(title, Get("publish/content_list.aspx?nodeid=" + node));
                Assert.DoesNotContain(title, Get("publish/recycle_bin.aspx?nodeid=" + node));
            }
            finally { Destroy(id); }
        }

        [Fact]
        public void A8_TheBinsSecondPageListsTheTwentyFirstItem()
        {
            // Twenty-one items are made in order, so items[0] is the oldest.
            List<int> items = Enumerable.Range(0, 21).Select(i => NewItem(Unique("回收"), "binned")).ToList();
            try
            {
                // One request with all 21 ids joined by commas moves them all to the bin.
                Get("publish/content_saveAdvance.aspx?ac=ajax_delete_doc&id=" + string.Join(",", items));
                string bin = "publish/recycle_bin.aspx?nodeid=" + node, oldest = "value=\"" + items[0] + "\"";
                Assert.DoesNotContain(oldest, Get(bin));
                // With no button, Post sends only the pager's postback fields, just as a click on
                // the page-2 link would; the oldest item must show up there after being absent
                // from page 1.
                Assert.Contains(oldest, Post(bin, null, "__EVENTTARGET", "Page", "__EVENTARGUMENT", "2"));
            }
            finally { items.ForEach(Destroy); }
        }

        [Fact]
        public void A8_DestroyingAnotherModelsItemKeepsTheItemOfTheSameExtendId()
        {
            string title = Unique("保留"), name = Unique("Acme");
            int id = NewItem(title, "kept body");
            // What destroying a contact record (model 5) whose extension row has this item's id runs.
            InProgram(() => new ContentManage().DeleteInfoByExtendId(new ContentManage().GetInfoById(id).ExtendId, "cms_content_enterprise"));
            // Deleting the enterprise table's row for this extend id must not remove the article,
            // which shares that extend id.
            Assert.Contains(title, Get("publish/content_list.aspx?nodeid=" + node));

            // Destroyed in one call with a contact record, each item's extension row goes from its own model's table.
            Http("/enterprecord.aspx?EnterpriseName=" + name + "&LinkMan=Li&linkTel=123");
            // The contact record's id is taken from the checkbox value in the list row that holds
            // its unique enterprise name.
            string record = Regex.Match(Row(Get("publish/content_list.aspx?nodeid=37"), name), "value=\"(\\d+)\"").Groups[1].Value;
            InProgram(() =>
            {
                // One destroy call gets both ids, an article and a contact record, mixed in one
                // comma-separated list.
                new ContentManage().DestroyDeleteInfoByIds(id + "," + record);
                // The union reads both tables at once; no rows means the article and the contact
                // record are both gone.
                Assert.Empty(Qualatec.CMS.Plugin.ICommonDALAccess.GetInstance().GetDataSet("select Title from cms_content_article where Title='" + title
                    + "' union all select EnterpriseName from cms_content_enterprise where EnterpriseName='" + name + "'").Tables[0].Rows);
            });
        }

        [Fact]
        public void A9_UploadedImagesAreStoredAndResizedWhenAsked()
        {
            byte[] png = Png(48, 40);
            // A plain multipart post with no fields from the page; the picker answers with a
            // script that calls parent.returnImg with the stored path.
            string picked = Upload("publish/admin_img_picker.aspx?ac=upload&nodeid=" + node, false, "file", "a.png", png);
            string file = Regex.Match(picked, @"parent\.returnImg\('([^']+)'\)").Groups[1].Value;
            // The returned path is site-relative, so it is put after WebRoot; on failure the
            // picker's whole answer is shown.
            Assert.True(File.Exists(WebRoot + file), picked);

            // The picker of the model's image field; the picked path saved with a new item is recorded for it.
            Assert.Contains("commonInputPicker(event,'img', 'document.form1', '" + Field + "Pic')", Get("publish/content_save.aspx?nodeid=" + node));
            string saved = Post("publish/content_save.aspx?nodeid=" + node, "btnSubmit", Field + "Title", Unique("图"), Field + "Pic", file);
            // The new item's id is taken from the edit link in the save page's answer.
            string id = Regex.Match(saved, @"content_save\.aspx\?nodeid=\d+&id=(\d+)").Groups[1].Value;
            Get("publish/content_saveAdvance.aspx?ac=ajax_delete_doc&id=" + id);
            // delimg=1 asks destroy to remove the item's images too, which the next line checks on
            // disk.
            Assert.Contains("\"result\":\"1\"", Get("publish/content_saveAdvance.aspx?ac=ajax_delete_destroy&delattr=0&delimg=1&id=" + id));
            Assert.False(File.Exists(WebRoot + file));

            Get("publish/content_save.aspx?nodeid=" + node);   // the editor's upload settings go into the session
            // Asks for a 24 by 20 copy of the 48 by 40 image; the answer is a number that names
            // the upload for the thumbnail page.
            string number = Upload("publish/SwfUpload_Upload.aspx", false, "Filedata", "b.png", png, "input_width", "24", "input_height", "20");
            string thumb = Get("publish/SwfUpload_Thumbnail.aspx?id=" + number.Trim());
            // The thumbnail path carries the requested size as a suffix before the extension.
            Assert.EndsWith("_24×20.png", thumb);
            // The using block disposes the image, releasing the file so it can be deleted just
            // after.
            using (Image image = Image.FromFile(WebRoot + thumb))
                Assert.Equal(new Size(24, 20), image.Size);
            File.Delete(WebRoot + thumb);
            // The original upload has the same path without the size suffix.
            File.Delete(WebRoot + thumb.Replace("_24×20", ""));
        }

        [Fact]
        public void A10_TemplateFileIsEditedAndReadBack()
        {
            string name = Unique("part2_") + ".html";
            // A postback upload, so the page's own form fields go along with the file and the
            // upload button.
            Upload("FileSelect.aspx", true, "FileUpLoad", name, Encoding.UTF8.GetBytes("<p>old</p>"), "BtnUpload", "上传");
            // The editor shows the template inside the page, HTML-escaped.
            Assert.Contains("&lt;p&gt;old&lt;/p&gt;", Get("FileControl.aspx?file=templates/" + name));

            Assert.Contains("模板已保存", Post("FileControl.aspx?file=templates/" + name, "btnSave", "ContentValue", "<p>new {$SITE_NAME}</p>"));
            Assert.Contains("&lt;p&gt;new {$SITE_NAME}&lt;/p&gt;", Get("FileControl.aspx?file=templates/" + name));
            // On disk the saved text is exactly what was posted, unescaped, with the {$SITE_NAME}
            // tag left as is.
            Assert.Equal("<p>new {$SITE_NAME}</p>", File.ReadAllText(WebRoot + "/templates/" + name));
            // The site's settings are no template: the editor neither shows them nor saves over them.
            string settings = Get("FileControl.aspx?file=CMSConfig.config");
            Assert.Contains("文件不存在", settings);
            Assert.DoesNotContain("AdminRoot", settings);

            // The first delete names no folder; the second names DeletedFiles through hidselpath,
            // and both must report success before the file under templates is checked as gone.
            Assert.Contains("文件已删除", Post("FileSelect.aspx", null, "hideSelectName", name, "__EVENTTARGET", "btnDelFile"));
            Assert.Contains("文件已删除", Post("FileSelect.aspx", null, "hidselpath", "DeletedFiles", "hideSelectName", name, "__EVENTTARGET", "btnDelFile"));
            Assert.False(File.Exists(WebRoot + "/templates/" + name));
        }

        [Fact]
        public void A11_PublishingTheNodeWritesItsHtmlFiles()
        {
            string title = Unique("发布");
            int id = NewItem(title, "published body");
            try
            {
                string runner = Get("publish/admin_publish.aspx?ac=nodepub&nodeid=" + node);
                // The runner page lists content ids in a script string; \b keeps id 12 from
                // matching inside 123.
                Assert.Matches("contents = '[^']*\\b" + id + "\\b", runner);
                // Publishing the one item and then the node's index page, each answered with a
                // plain OK.
                Assert.Equal("OK", Get("publish/admin_publish.aspx?AjaxPostBack=1&type=content&contentids=" + id));
                Assert.Equal("OK", Get("publish/admin_publish.aspx?AjaxPostBack=1&type=node&nodeIds=" + node + "&index=1&countNum=1"));

                string folder = WebRoot + "/html/part2/";
                // The detail file is named after the content id by the node's HtmlNameReg.
                string page = File.ReadAllText(folder + id + ".html");
                Assert.Contains("published body", page);
                // Text the body doesn't hold, so the file holds the rendered page and not just the
                // body.
                Assert.Contains("Powered by", page);
                // The node's index page lists the new item's title.
                Assert.Contains(title, File.ReadAllText(folder + "index.html"));
            }
            finally { Destroy(id); }
        }

        [Fact]
        public void A11_WholeSiteRefreshWritesExtraPagesAndAMovedOrDestroyedNodeLeavesNothingStale()
        {
            NodeInfo parent = null;
            // Nodes whose child list (ArrChildId) holds the node; each condition read once, as reads are cached.
            Func<int, string, IEnumerable<int>> holding = (id, and) => new NodeManage().GetNodeListTree(0, 1, " and ArrChildId like '%," + id + ",%'" + and, true).Select(n => n.NodeId);
            InProgram(() => parent = new NodeManage().GetNodeListTree(0, 1, " and NodeId=" + node, true).Single());
            // The child publishes into a child folder under the parent's /html/part2.
            string folder = WebRoot + "/html/part2/child/", extraName = Unique("extra") + ".html";
            // A child of the part's node that starts from its settings (baseid), publishing into a folder of its own.
            string path = "node/Node_save.aspx?baseid=" + node + "&pid=" + node;
            Get("contentclick/ContentClick_list.aspx?Nodeid=" + node);   // reads the node's child list into the cache
            // The child's HtmlPSN and HtmlUrl are the parent's with /child added, so its files
            // land in the folder checked below.
            string saved = Send(path, Encoding.UTF8.GetBytes(Site.Form(Get(path), "txtName", Unique("子结点"), "txtHtmlPSN", parent.HtmlPSN + "/child",
                "txtHtmlUrl", parent.HtmlUrl + "/child", "btnSubmit", "保存")), null);
            // The new child's id is read from the publish-list link in the save page's answer.
            int child = int.Parse(Regex.Match(saved, @"admin_publish_list\.aspx\?nodeid=(\d+)").Groups[1].Value);
            // An extra page rendered with list.html into the parent's own publish folder, named by
            // the unique extraName.
            Post("node/NodeAddionalPub_save.aspx?nodeid=" + node, "btnSubmit", "txtPubName", extraName, "txtPageName", extraName, "txtTemplate", "list.html",
                "txtSelfPSN", parent.HtmlPSN, "txtSelfUrl", parent.HtmlUrl);
            // The extra page's id is the first number-only cell in its list row.
            string extra = Regex.Match(Row(Get("node/NodeAddionalPub_list.aspx?nodeid=" + node), extraName), @"<td>(\d+)</td>").Groups[1].Value;
            try
            {
                // Whole-site refresh with 额外页: the runner's extra-page job holds the top-level node's page.
                Assert.Matches("Extras=[\\d,]*\\b" + extra + "\\b", Get("publish/admin_publish.aspx?ac=allnoderefresh&refresh_extra=1"));
                // Publishing that one extra page must write it under the parent's folder.
                Assert.Equal("OK", Get("publish/admin_publish.aspx?AjaxPostBack=1&type=Extra&Extras=" + extra + "&index=1&countNum=1"));
                Assert.True(File.Exists(WebRoot + "/html/part2/" + extraName));

                // Moved to the top level, the child leaves its old parent's child list.
                InProgram(() => Assert.Contains(node, holding(child, "")));
                // newpid=0 moves the child to the top level.
                Assert.Contains("移动成功", Get("node/Node_save.aspx?nodeid=" + child + "&newpid=0"));
                // The added NodeId condition makes a query that hasn't been read before, so the
                // answer reflects the move and not the earlier cached read.
                InProgram(() => Assert.DoesNotContain(node, holding(child, " and NodeId=" + node)));

                // Three items, one a page: index.html, index_1.html and index_2.html; destroyed with its files, none stays.
                string items = string.Join(",", Enumerable.Range(0, 3).Select(i => NewItem(Unique("子"), "child body", child)));
                Assert.Equal("OK", Get("publish/admin_publish.aspx?AjaxPostBack=1&type=content&contentids=" + items));
                Assert.Equal("OK", Get("publish/admin_publish.aspx?AjaxPostBack=1&type=node&nodeIds=" + child + "&index=1&countNum=5"));
                Assert.True(File.Exists(folder + "index_2.html"));
            }
            finally
            {
                // Binning the node first and then destroying it with delfile=1, which asks for its
                // published files to go too.
                Get("node/Node_control.aspx?ac=ajax_del&id=" + child);
                Get("node/Node_control.aspx?ac=ajax_destroy&delfile=1&delattr=1&delimg=1&nodeid=" + child);
                // The extra page is deleted through its list row, and its file is removed by hand.
                ClickDelete("node/NodeAddionalPub_list.aspx?nodeid=" + node, Get("node/NodeAddionalPub_list.aspx?nodeid=" + node), extraName);
                File.Delete(WebRoot + "/html/part2/" + extraName);
            }
            // Reached only when the try block finished: no index page of the destroyed child may
            // remain in its folder.
            Assert.Empty(Directory.GetFiles(folder, "index*.html"));
        }

        [Fact]
        public void A12_WordReplacementChosenForTheNodeAppliesOnPublishing()
        {
            // The replacement is a link, so the check below finds the word turned into markup.
            string word = Unique("旧词"), link = "<a href=\"/\">" + Unique("新词") + "</a>";
            // txtNodeids as the page's node picker writes it.
            Post("Param/WordReplace_save.aspx", "btnSubmit", "txtName", word, "rbtType", "0", "txtOldValue", word, "txtNewValue", link, "txtNodeids", "|" + node + "|");
            // The body holds the unique word, which publishing should replace.
            int id = NewItem(Unique("替换"), "body " + word);
            try
            {
                Assert.Equal("OK", Get("publish/admin_publish.aspx?AjaxPostBack=1&type=content&contentids=" + id));
                // The published detail file holds the link where the body held the word.
                Assert.Contains("body " + link, File.ReadAllText(WebRoot + "/html/part2/" + id + ".html"));
            }
            finally
            {
                Destroy(id);
                // The replacement is deleted through its list row, found by its unique name.
                ClickDelete("Param/WordReplace_list.aspx", Get("Param/WordReplace_list.aspx"), word);
            }
        }

        [Fact]
        public void A15_CommentIsApproved()
        {
            // comment stays 0 until the delegate below sets it.
            int id = NewItem(Unique("评论"), "body"), comment = 0;
            try
            {
                string text = Unique("评论内容");
                InProgram(() =>
                {
                    // The comment is saved in-program, and its id is read from r after Save.
                    RecomInfo r = new RecomInfo { Name = "visitor", Detail = text };
                    new RecomManage().Save(r);
                    comment = r.RecommendId;
                    // Linking the comment to the item is what puts it on the node's comment list.
                    new RecomContentManage().Save(new RecomContentInfo { RecomId = comment, ContentId = id, UserName = "visitor", AddTime = DateTime.Now, IP = "127.0.0.1" });
                });
                Assert.Contains("Recomment_save.aspx?id=" + comment, Get("recomment/Recomment_list.aspx?nodeid=" + node));
                Assert.Contains(text, Get("recomment/Recomment_save.aspx?id=" + comment));

                // Posting the comment's save page approves it; IsAudit is then read in-program to
                // confirm.
                Assert.Contains("操作成功", Post("recomment/Recomment_save.aspx?id=" + comment, "btnSubmit"));
                bool audited = false;
                InProgram(() => audited = new RecomContentManage().GetInfoById(comment).IsAudit);
                Assert.True(audited);

                string list = Get("recomment/Recomment_list.aspx?nodeid=" + node);
                // The closing quote after the id keeps comment 12 from matching the row of comment
                // 123.
                Assert.Contains("删除成功", ClickDelete("recomment/Recomment_list.aspx?nodeid=" + node, list, "Recomment_save.aspx?id=" + comment + "\""));
            }
            finally { Destroy(id); }
        }

        [Fact]
        public void A16_AdIsSavedWithItsJsFileAndAnEmptyNameIsRefused()
        {
            string page = Unique("part2_"), name = Unique("广告");
            // An empty name must be refused with the page's prompt, and no ad saved.
            Assert.Contains("请输入广告名称", Post("advertisement/advertisement_save.aspx", "btnSubmit", "txtName", "", "txtDetail", "<b>ad</b>", "txtPageName", page));
            // [$AdvertisementSkip] is a placeholder in the ad's markup; after Up it becomes the
            // adclick link checked below.
            Assert.Contains("操作成功", Post("advertisement/advertisement_save.aspx", "btnSubmit", "txtName", name, "txtDetail", "<a href=\"[$AdvertisementSkip]\">ad part2</a>", "txtPageName", page, "rbtShowModel", "0"));

            string js = WebRoot + "/ads/" + page + ".js";
            // The ad's markup is written inside a script string, so its closing tag is escaped as
            // <\/a>.
            Assert.Contains("ad part2<\\/a>", File.ReadAllText(js));
            string list = Get("advertisement/advertisement_list.aspx");
            string id = Regex.Match(Row(list, name), @"advertisement_save\.aspx\?id=(\d+)").Groups[1].Value;
            // The list row shows the js path HTML-encoded, so it is decoded before the check.
            Assert.Contains("/ads/" + page + ".js", WebUtility.HtmlDecode(Row(list, name)));

            // Del removes the js file and Up writes it again, now with the click link and an
            // escaped quote after the id.
            Assert.Equal("OK", Get("advertisement/advertisement_update.aspx?AjaxPostBack=1&type=Del&ids=" + id));
            Assert.False(File.Exists(js));
            Assert.Equal("OK", Get("advertisement/advertisement_update.aspx?AjaxPostBack=1&type=Up&ids=" + id));
            Assert.Contains("adclick.aspx?id=" + id + "\\\"", File.ReadAllText(js));

            // The ad is taken down again before its row is deleted.
            Get("advertisement/advertisement_update.aspx?AjaxPostBack=1&type=Del&ids=" + id);
            // The list fetched before the Del and Up calls is reused to find the delete link.
            Assert.Contains("删除成功", ClickDelete("advertisement/advertisement_list.aspx", list, name));
            Assert.DoesNotContain(name, Get("advertisement/advertisement_list.aspx"));
        }

        [Fact]
        public void A17_ClicksOfTheNodesContentAreCounted()
        {
            string title = Unique("点击");
            int id = NewItem(title, "body");
            try
            {
                // infoclick lies outside the admin folder, hence the leading ../; two visits must
                // count as 2.
                Get("../infoclick.aspx?id=" + id);
                Get("../infoclick.aspx?id=" + id);
                string row = Row(Get("contentclick/ContentClick_list.aspx?Nodeid=" + node), title);
                Assert.Contains("<td>2</td>", row);
            }
            finally { Destroy(id); }
        }

        [Fact]
        public void A18_ErrorLogListsAnErrorTheSiteRaised()
        {
            // A plan date that can't be read makes the site answer 500; Status returns the code
            // instead of throwing the way Send does.
            Assert.Equal(500, Status("publish/content_saveAdvance.aspx?ac=ajax_plan_doc&id=1&plandate=" + Unique("nodate")));
            string list = Get("syserrorlog.aspx");
            // Finds a delid checkbox whose own row, cut off at the first </tr>, names
            // content_saveAdvance.AjaxMethod, and takes the first such row in the list.
            Match newest = Regex.Match(list, "name=\"delid\" value=\"(\\d+)\"(?:(?!</tr>).)*content_saveAdvance\\.AjaxMethod", RegexOptions.Singleline);
            Assert.True(newest.Success, "the error is not listed");

            // Posts the error page back with that row's delid checked and its delete button.
            Assert.Contains("信息删除成功", Post("syserrorlog.aspx", "btSubmit", "delid", newest.Groups[1].Value));
            Assert.DoesNotContain("value=\"" + newest.Groups[1].Value + "\"", Get("syserrorlog.aspx"));
        }

        /// <summary>Saves a content item into the node through content_save and returns its id.</summary>
        int NewItem(string title, string body, int into = 0)
        {
            // into 0 means the class's node; the title is also sent as txtName.
            string saved = Post("publish/content_save.aspx?nodeid=" + (into > 0 ? into : node), "btnSubmit", Field + "Title", title, Field + "Body", body, "txtName", title);
            Assert.Contains("发布文档添加成功", saved);
            // The id comes from the edit link in the save page's answer.
            return int.Parse(Regex.Match(saved, @"content_save\.aspx\?nodeid=\d+&id=(\d+)").Groups[1].Value);
        }

        /// <summary>Moves the item to the recycle bin and destroys it.</summary>
        void Destroy(int id)
        {
            // Binned first and then destroyed with its attachments and images, the same order the
            // A8 and A9 tests use.
            Get("publish/content_saveAdvance.aspx?ac=ajax_delete_doc&id=" + id);
            Assert.Contains("\"result\":\"1\"", Get("publish/content_saveAdvance.aspx?ac=ajax_delete_destroy&delattr=1&delimg=1&id=" + id));
        }

        static byte[] Png(int width, int height)
        {
            using (Bitmap b = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                // The Graphics is disposed before the bitmap is saved, leaving one solid-colour
                // image of the given size.
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.SteelBlue);
                b.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>Clicks the delete LinkButton of the list row that holds the text.</summary>
        string ClickDelete(string path, string list, string text)
        {
            // Posts the list page back with its own fields and __EVENTTARGET set to the delete
            // link of the row that holds the text.
            return Send(path, Encoding.UTF8.GetBytes(Encode(Fields(list, "__EVENTTARGET", DeleteTarget(list, text)))), null);
        }

        /// <summary>
        /// A GET, since Send gets no body.
        /// </summary>
        string Get(string path) { return Send(path, null, null); }

        /// <summary>Fetches the page and posts it back with its hidden fields, the button and the given fields.</summary>
        string Post(string path, string button, params string[] fields)
        {
            // The button's name goes with a placeholder value, as a browser sends the submit
            // button it clicked.
            var all = new List<string>(fields);
            if (button != null) all.AddRange(new[] { button, "x" });
            // Each Post fetches the page first, so hidden postback fields come from the current
            // page.
            return Send(path, Encoding.UTF8.GetBytes(Encode(Fields(Get(path), all.ToArray()))), null);
        }

        /// <summary>Posts a multipart form with one file (a postback of the page, or a plain form).</summary>
        string Upload(string path, bool postBack, string field, string fileName, byte[] data, params string[] fields)
        {
            // A fresh GUID in its 32-hex-digit form serves as the boundary.
            string boundary = Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            // With postBack false an empty page is parsed, so only the given fields are sent.
            foreach (var f in Fields(postBack ? Get(path) : "", fields))
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            // The file part says image/png for .png names and text/html for any other.
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + fileName + "\"\r\nContent-Type: "
                + (fileName.EndsWith(".png") ? "image/png" : "text/html") + "\r\n\r\n");
            body.Write(data, 0, data.Length);
            // The closing boundary ends the body after the file's bytes.
            write("\r\n--" + boundary + "--\r\n");
            return Send(path, body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        /// <summary>
        /// Same request as Send, but only the status is returned, and error codes don't throw.
        /// </summary>
        int Status(string path) { return Http("/admin/" + path, null, null, session).Status; }

        string Send(string path, byte[] body, string contentType)
        {
            Reply reply = Http("/admin/" + path, body, contentType, session);
            // The site's error page says what failed: keep its message in the test's.
            if (reply.Status >= 400)
                throw new WebException(path + ": " + Regex.Match(reply.Body, "<h2[^>]*>(.*?)</h2>", RegexOptions.Singleline).Groups[1].Value.Trim());
            return reply.Body;
        }
    }
}
