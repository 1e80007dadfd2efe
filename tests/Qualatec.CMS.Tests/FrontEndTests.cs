// Front-end jobs F1-F13 (Qualatec.CMS.Web.ExtraBus) and static publishing (A11), asked of the running site (./start; base URL
// from CMS_SITE_URL, default http://127.0.0.1:8080). SiteData enters, once, what an editor enters in the
// admin: a publishing point, a static node of the seeded model 文章 with its templates, two items, two extra pages and an ad,
// through the program's Business classes; then the admin's publish runner (taskexec) publishes them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Xunit;
using static Qualatec.CMS.Tests.Site;

namespace Qualatec.CMS.Tests
{
    /// <summary>
    /// Asks the running site over HTTP. SiteData is built once for the class and shared by every
    /// test. Data stays in the database between runs, so counters are compared with the value read
    /// just before, not with fixed numbers.
    /// </summary>
    public class FrontEndTests : IClassFixture<FrontEndTests.SiteData>
    {
        readonly SiteData site;

        public FrontEndTests(SiteData site) { this.site = site; }

        [Fact]
        public void ContentPageShowsTheItem()
        {
            // The content page for the first item, page 1 of its text.
            Reply r = Http("/content.aspx?id=" + site.First + "&page=1");

            Assert.Contains("<h1>" + SiteData.FirstTitle + "</h1>", r.Body);
            Assert.Contains(SiteData.FirstBody, r.Body);
            // The content page embeds the item's click-counter script.
            Assert.Contains("/infoclick.aspx?id=" + site.First, r.Body);
            AssertPoweredBy(r.Body);
        }

        [Fact]
        public void NodeListPagesOneItemPerPage()
        {
            // The node holds the two items, and its list template shows one a page, so a third
            // page lies past the end.
            Reply page1 = Http("/list.aspx?nodeid=" + site.NodeId + "&page=1");
            Reply page2 = Http("/list.aspx?nodeid=" + site.NodeId + "&page=2");
            Reply page3 = Http("/list.aspx?nodeid=" + site.NodeId + "&page=3");

            // Page 1 shows the second item and links to page 2, which holds the first.
            Assert.Contains(SiteData.SecondTitle, page1.Body);
            Assert.DoesNotContain(SiteData.FirstTitle, page1.Body);
            Assert.Contains("/list.aspx?nodeid=" + site.NodeId + "&page=2", page1.Body);
            Assert.Contains(SiteData.FirstTitle, page2.Body);
            AssertPoweredBy(page2.Body);
            // A page past the last is not rendered; the site redirects to the prompt page.
            Assert.StartsWith("/prompt.aspx", page3.Location);
        }

        [Fact]
        public void SearchFindsTheItemWithTheWordAndNothingElse()
        {
            // "Apples" occurs only in the first item, and "Cherries" in neither, so one search
            // hits and the other finds nothing.
            Reply hit = Http("/search.aspx?nodeid=" + site.NodeId + "&keyword=Apples");
            Reply miss = Http("/search.aspx?nodeid=" + site.NodeId + "&keyword=Cherries");

            // The search page prints the number of results found; the miss still renders the page,
            // with a count of 0.
            Assert.Contains("找到 1 条", hit.Body);
            Assert.Contains(SiteData.FirstTitle, hit.Body);
            Assert.DoesNotContain(SiteData.SecondTitle, hit.Body);
            Assert.Contains("找到 0 条", miss.Body);
            AssertPoweredBy(miss.Body);
        }

        [Fact]
        public void PromptShowsTheMessageAndBadAddressesLeadToIt()
        {
            // The message is escaped so the Chinese text survives the query string; the prompt
            // page echoes it in its p.prompt element.
            Reply prompt = Http("/prompt.aspx?errorInfo=" + Uri.EscapeDataString("没有这一页"));
            // Id 0 matches no item, so the content page redirects to the prompt page with an
            // errorInfo message.
            Reply noContent = Http("/content.aspx?id=0");

            Assert.Contains("<p class=\"prompt\">没有这一页</p>", prompt.Body);
            AssertPoweredBy(prompt.Body);
            Assert.StartsWith("/prompt.aspx?errorInfo=", noContent.Location);
        }

        [Fact]
        public void CommentTemplateIsSetOnTheNodeAndAnApprovedCommentIsListed()
        {
            // A unique text, so this run's comment can be found by its Detail and is not confused
            // with comments from earlier runs.
            string detail = "comment " + Guid.NewGuid().ToString("N");
            // Read first, because comments from earlier runs stay in the database.
            int before = Count(Http("/reccount.aspx?id=" + site.First).Body);
            // The node's comment template (reclist.aspx) is chosen on its form: the folder by the picker, the file typed.
            string form = Http("/admin/node/Node_save.aspx?nodeid=" + site.NodeId, null, AdminSession()).Body;
            // Checks that the node form offers the comment-template field before posting it back.
            Assert.Contains("name=\"Recomment\"", form);
            // Site.Form posts every field as a browser would, overriding the folder chosen with
            // the picker and the typed file name, and adding the submit button so the page's save
            // handler runs.
            Http("/admin/node/Node_save.aspx?nodeid=" + site.NodeId, Site.Form(form, "RecommentRoot", "/templates/", "Recomment", "rec.html", "btnSubmit", "保存"), AdminSession());

            // The captcha's code stays in the visitor's session: the browser holds no cookie with it, and a wrong code is refused.
            CookieContainer browser = new CookieContainer();
            // The image request uses the browser's container, so the session cookie it receives
            // ties the code to this visitor.
            Reply image = Http("/reccheckcode.aspx", null, browser);
            Assert.StartsWith("image/", image.ContentType);
            Assert.Null(browser.GetCookies(new Uri(BaseUrl))["RecommentCookie"]);
            // "x" cannot be the code drawn on the image, so the post is refused with the
            // wrong-code message.
            Assert.Contains("验证码不正确", Http("/recsubmit.aspx", Form(detail, "x"), browser).Body);

            // The code is read from the image by the visitor alone; the comment is saved as recsubmit saves it then.
            site.Comment(detail);
            string listUrl = "/reclist.aspx?indexid=" + site.First + "&page=1";
            // The counter already includes the new comment, although it is not approved yet.
            Assert.Equal(before + 1, Count(Http("/reccount.aspx?id=" + site.First).Body));
            // Before approval, the comment does not appear in the list page.
            Assert.DoesNotContain(detail, Http(listUrl).Body);

            site.Approve(detail);
            Reply list = Http(listUrl);
            // Once approved, the list shows the comment as name, colon, text.
            Assert.Contains("tester: " + detail, list.Body);
            AssertPoweredBy(list.Body);
        }

        [Fact]
        public void AdScriptWritesTheAdAndItsClickIsLoggedBeforeTheRedirect()
        {
            // Read first, since the ad's click log keeps rows from earlier runs.
            int hits = site.AdHits();

            Reply script = Http("/adcontent.aspx?id=" + site.AdId);
            Reply click = Http("/adclick.aspx?id=" + site.AdId);

            Assert.StartsWith("document.write(", script.Body);
            // Inside the script the click address appears with "\/", the escaped slash of a
            // JavaScript string.
            Assert.Contains("\\/adclick.aspx?id=" + site.AdId, script.Body);
            // The Location header, decoded by Http, equals the Redirect saved on the ad.
            Assert.Equal(SiteData.AdTarget, click.Location);
            // One new log row proves the click was recorded before the redirect was answered.
            Assert.Equal(hits + 1, site.AdHits());
        }

        [Fact]
        public void ClickCounterCountsEachCall()
        {
            // Each call returns the new total, so two calls in a row differ by one.
            int first = Count(Http("/infoclick.aspx?id=" + site.Second).Body);
            int second = Count(Http("/infoclick.aspx?id=" + site.Second).Body);
            string hidden = Http("/infoclick.aspx?id=" + site.Second + "&show=false").Body;

            Assert.Equal(first + 1, second);
            // With show=false, the script still answers but writes an empty string.
            Assert.Equal("document.writeln(\"\");", hidden);
        }

        [Fact]
        public void JsonpFeedListsThePublishedItemsOfTheNode()
        {
            // Entries are numbered from 1 in ContentId order, so the first item, saved earlier,
            // comes before the second.
            string body = Http("/GetBaseInfoJSON.ashx?jsoncallback=cb&nodeid=" + site.NodeId + "&columns=ContentId,Name&orderby=ContentId&topnum=5").Body;
            // %3D is "=", so the where clause is ContentId=0, which matches nothing and gives the
            // error object.
            string none = Http("/GetBaseInfoJSON.ashx?jsoncallback=cb&nodeid=" + site.NodeId + "&columns=ContentId&where=ContentId%3D0").Body;

            // Column names come back as the request spells them, as SQL Server gives them.
            Assert.StartsWith("cb({\"InfoList\":{\"1\":{\"ContentId\":\"" + site.First + "\",\"Name\":\"" + SiteData.FirstTitle + "\"},\"2\":{\"ContentId\":\"" + site.Second + "\"", body);
            Assert.Equal("cb({\"Status\":\"error\",\"ErrorInfo\":\"没有数据\"})", none);
        }

        [Fact]
        public void VersionQueryAnswersAsJsonp()
        {
            // The callback name wraps the version text; the trailing space is part of the expected
            // reply.
            Assert.Equal("v1({\"VersionLevel\":\"ExampleCMS V1.1 Released \"})", Http("/GetVersion.ashx?jsoncallback=v1").Body);
        }

        [Fact]
        public void ContactFormSavesACompleteRecordIntoNodeThirtySeven()
        {
            // The form saves into the seeded model 5 and node 37, ids fixed in the code.
            string name = "Acme" + Guid.NewGuid().ToString("N"), list = "/admin/publish/content_list.aspx?nodeid=37";
            // Without LinkMan the record is refused with an empty reply. The "X" suffix lets the
            // list check below prove that nothing was saved.
            Assert.Equal("", Http("/enterprecord.aspx?EnterpriseName=" + name + "X&linkTel=123").Body);
            Assert.Equal("OK", Http("/enterprecord.aspx?EnterpriseName=" + name + "&LinkMan=Li&linkTel=123").Body);

            // The admin list of node 37 shows the saved records.
            string records = Http(list, null, AdminSession()).Body;
            Assert.DoesNotContain(name + "X", records);
            // Row picks the table row holding the unique name, and the first numeric value
            // attribute in it is taken as the record's id.
            string id = Regex.Match(Row(records, name), "value=\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("<td>Li</td>", Row(records, name));
            // Removal takes two admin actions; only the reply of the second, ajax_delete_destroy,
            // is checked for result 1.
            Http("/admin/publish/content_saveAdvance.aspx?ac=ajax_delete_doc&id=" + id, null, AdminSession());
            Assert.Contains("\"result\":\"1\"", Http("/admin/publish/content_saveAdvance.aspx?ac=ajax_delete_destroy&id=" + id, null, AdminSession()).Body);
        }

        [Fact]
        public void ManageSendsVisitorsToTheAdmin()
        {
            Assert.Equal("/admin/Default.aspx", Http("/manage.aspx").Location);
        }

        [Fact]
        public void InstallCheckAnswersTheTestCallAndChecksFolders()
        {
            Assert.Equal("OK", Http("/install.aspx?test=1").Body);
            // Without test=1, the install page checks each folder and reports App_Data as
            // writable.
            Assert.Contains("/App_Data : 可写", Http("/install.aspx").Body);
        }

        [Fact]
        public void NodeResaveWritesTheNodeNameOrError()
        {
            // For a known node the reply is just its name; node 0 gives "error".
            Assert.Equal(SiteData.NodeName, Http("/set.aspx?type=nodeset&nodeid=" + site.NodeId).Body);
            Assert.Equal("error", Http("/set.aspx?type=nodeset&nodeid=0").Body);
        }

        [Fact]
        public void PublishingWritesTheNodeAndContentPages()
        {
            // index_1.html is the node's second list page. Deleting these pages and the site index
            // means the assertions pass only if Publish writes them again.
            string[] files = { "index.html", "index_1.html", site.First + ".html", site.Second + ".html" };
            foreach (string f in files) File.Delete(Path.Combine(site.NodeFolder, f));
            File.Delete(Path.Combine(WebRoot, "index.html"));

            site.Publish();

            Reply home = Http("/index.html");
            Assert.Contains(SiteData.FirstTitle, home.Body);
            Assert.Contains(SiteData.SecondTitle, home.Body);
            AssertPoweredBy(home.Body);

            // The node's index.html is list page 1 with the second item, and index_1.html holds
            // the first.
            Reply index = Http(site.NodePath + "index.html");
            Assert.Contains(SiteData.SecondTitle, index.Body);
            Assert.Contains(SiteData.FirstTitle, Http(site.NodePath + "index_1.html").Body);
            Reply page = Http(site.NodePath + site.First + ".html");
            Assert.Contains(SiteData.FirstBody, page.Body);
            AssertPoweredBy(page.Body);
            // All four pages must exist on disk under the node's folder in web/.
            Assert.True(files.All(f => File.Exists(Path.Combine(site.NodeFolder, f))));
        }

        [Fact]
        public void CountListByNodeKeywordAndFuzzySearchTagsShowTheNodesItems()
        {
            // A template the test writes, published as an extra page of the node.
            string template = Path.Combine(WebRoot, "templates", "tags.html");
            // Three cms tags each fill a variable named by return: a count over the node, a list
            // found by the node's keyword, and a search of Title for "Apples". The loops print
            // each item's name with a marker.
            File.WriteAllText(template, "<cms action=\"count\" return=\"n\" function=\"count(*)\" nodeid=\"" + site.NodeId + "\" />count:[$n];\n"
                + "<cms action=\"list\" return=\"bykey\" nodeguid=\"" + SiteData.NodeKeyWord + "\" num=\"10\" /><loop name=\"bykey\" var=\"item\">key:[$item.Name];</loop>\n"
                + "<cms action=\"search\" return=\"found\" nodeid=\"" + site.NodeId + "\" field=\"Title\" keywords=\"Apples\" separator=\",\" num=\"10\" />"
                + "<loop name=\"found\" var=\"item\">found:[$item.Name];</loop>");
            try
            {
                // Publishes only the tags page, an extra page of the node that is written at the
                // site root.
                Assert.Contains("\"result\":1", Http("/admin/publish/taskexec.aspx?ac=Extra&Extras=" + site.TagsPage + "&index=1&countNum=1").Body);
                string page = Http("/tags.html").Body;

                // Counts 2 because the node holds just the two items this fixture enters.
                Assert.Contains("count:2;", page);
                Assert.Contains("key:" + SiteData.FirstTitle + ";", page);
                Assert.Contains("key:" + SiteData.SecondTitle + ";", page);
                Assert.Contains("found:" + SiteData.FirstTitle + ";", page);
                Assert.DoesNotContain("found:" + SiteData.SecondTitle, page);
            }
            finally
            {
                // In finally, so neither the written template nor its published page outlives the
                // test. The page's record stays and is found again by name on the next run.
                File.Delete(template);
                File.Delete(Path.Combine(WebRoot, "tags.html"));
            }
        }

        static void AssertPoweredBy(string html)
        {
            // Every front-end page must carry the footer: "Powered by", then the version text,
            // then </body>, in that order with anything between.
            Assert.Matches(new Regex("Powered by[\\s\\S]*ExampleCMS V1.1 Released[\\s\\S]*</body>"), html);
        }

        static int Count(string script)
        {
            // The whole body must be exactly document.writeln("N");. Any other reply leaves the
            // group empty, and int.Parse throws, failing the test.
            return int.Parse(Regex.Match(script, "^document\\.writeln\\(\"(\\d+)\"\\);$").Groups[1].Value);
        }

        string Form(string detail, string code)
        {
            // The comment post recsubmit receives: the first item, the name "tester", the escaped
            // text and the typed code.
            return "indexid=" + site.First + "&recName=tester&recDetail=" + Uri.EscapeDataString(detail) + "&recvalidCode=" + code;
        }

        /// <summary>
        /// The entered data. Found again by name on later runs, so a run adds no second node or ad.
        /// </summary>
        public class SiteData
        {
            public const string NodeName = "FrontEnd News", NodeKeyWord = "frontendnews", ModelTable = "cms_content_article", AdName = "FrontEnd Ad";
            public const string FirstTitle = "Apples ripen early", FirstBody = "The orchard picked its first apples today.";
            public const string SecondTitle = "Bananas arrive late", SecondBody = "The banana ship is a week behind.";
            public const string AdTarget = "http://127.0.0.1:8080/prompt.aspx?errorInfo=ad";
            /// <summary>
            /// Set once in the constructor; the ids are those of the rows found or saved there.
            /// </summary>
            public readonly int NodeId, First, Second, AdId, SiteIndex, TagsPage;
            public readonly string NodePath, NodeFolder;

            public SiteData()
            {
                // Locals, because readonly fields cannot be assigned inside the lambda passed to
                // InProgram.
                NodeInfo node = null;
                int first = 0, second = 0, ad = 0, index = 0, tags = 0;
                InProgram(() =>
                {
                    // Order matters: the node needs the publishing point and model ids, and the
                    // items and extra pages need the node.
                    int psn = Psn();
                    int model = Model();
                    node = Node(psn, model);
                    first = Item(node, FirstTitle, FirstBody);
                    second = Item(node, SecondTitle, SecondBody);
                    ad = Ad();
                    index = Extra(node, psn, "index.html");
                    tags = Extra(node, psn, "tags.html");
                });
                NodeId = node.NodeId;
                First = first;
                Second = second;
                AdId = ad;
                SiteIndex = index;
                TagsPage = tags;
                // The path of the node's URL without "index.html". For a publishing point at the
                // site root, the URL ending "/html/news/index.html" gives "/html/news/".
                NodePath = new Uri(node.Url).AbsolutePath.Replace("index.html", "");
                // Plain concatenation, so the leading slash of NodePath joins it to web/.
                NodeFolder = WebRoot + NodePath;
                // Published once here, so every test finds the pages on disk and on the site.
                Publish();
            }

            /// <summary>Publishes both items, the node's list pages and the site index (an extra page of the node)
            /// through the admin's publish runner.</summary>
            public void Publish()
            {
                // Each runner call must reply result 1: first both items by their comma-joined
                // ids, then the node's list pages, then the site index.
                Assert.Contains("\"result\":1", Http("/admin/publish/taskexec.aspx?ac=content&contentid=" + First + "," + Second).Body);
                Assert.Contains("\"result\":1", Http("/admin/publish/taskexec.aspx?ac=node&nodeid=" + NodeId + "&index=1&countNum=5").Body);
                Assert.Contains("\"result\":1", Http("/admin/publish/taskexec.aspx?ac=Extra&Extras=" + SiteIndex + "&index=1&countNum=1").Body);
            }

            /// <summary>A visitor's comment on the first item, not yet approved, saved as Page_Load_RecommentSubmit saves it.</summary>
            public void Comment(string detail)
            {
                InProgram(() =>
                {
                    // Save fills RecommendId on the comment, which the link row to the first item
                    // then uses.
                    RecomInfo comment = new RecomInfo { Name = "tester", Detail = detail };
                    new RecomManage().Save(comment);
                    // IsAudit is not set, so the comment stays unapproved until Approve.
                    new RecomContentManage().Save(new RecomContentInfo { AddTime = DateTime.Now, ContentId = First, IP = "127.0.0.1", IsAnonymity = true,
                        RecomId = comment.RecommendId, UserName = comment.Name });
                });
            }

            public void Approve(string detail)
            {
                InProgram(() =>
                {
                    // Single holds because the detail text is unique to one test run.
                    RecomInfo comment = new RecomManage().GetListByCondition(0, " and Detail='" + detail + "'", "").Single();
                    RecomContentManage manage = new RecomContentManage();
                    // The link row is read by the comment's id, then marked audited and saved
                    // back.
                    RecomContentInfo link = manage.GetInfoById(comment.RecommendId);
                    link.IsAudit = true;
                    manage.Save(link);
                });
            }

            public int AdHits()
            {
                int hits = 0;
                // The hit count is the number of log rows for this ad; the lambda writes the
                // captured local.
                InProgram(() => hits = new AdvshitManage().GetListByCondition(0, " and AdID=" + AdId, "").Count);
                return hits;
            }

            static int Psn()
            {
                PSNManage manage = new PSNManage();
                // The publishing point with the lowest psnid is reused if one exists.
                PSNInfo psn = manage.GetListByCondition(0, "", " psnid ").FirstOrDefault();
                if (psn != null) return psn.psnid;
                // Otherwise a point at the site root and BaseUrl is saved, then read back to learn
                // its generated id.
                manage.Save(new PSNInfo { Name = "本地站点", Type = 0, Root = "/", Url = BaseUrl, Description = "", Xml = "", AddTime = DateTime.Now, TimeZoneId = 1 });
                return manage.GetListByCondition(0, "", " psnid ").First().psnid;
            }

            static int Model()
            {
                // Single throws unless exactly one model uses the article table.
                return new ModelManage().GetListByCondition(0, " and TableName='" + ModelTable + "'", "").Single().ModelId;
            }

            static NodeInfo Node(int psn, int model)
            {
                NodeManage manage = new NodeManage();
                // Found by name, so later runs reuse the node saved by the first.
                NodeInfo node = manage.GetNodeListTree(0, 1, " and Name='" + NodeName + "'", true).FirstOrDefault();
                if (node == null)
                {
                    // The {PSN:n} and {PSN-URL:n} tokens name the publishing point. Pages go under
                    // /html/news, and each item's file is named by its id.
                    node = new NodeInfo
                    {
                        Name = NodeName, KeyWord = NodeKeyWord, ModelId = model, NodeTypeId = 1, ContentPubTypeId = 1, ContentWorkFlowId = 0,
                        IndexName = "index.html", IndexTemplate = "/templates/list.html", DetailTemplate = "/templates/content.html",
                        HtmlPSN = "{PSN:" + psn + "}/html/news", HtmlUrl = "{PSN-URL:" + psn + "}/html/news", HtmlNameReg = "{contentid}.html",
                        SourcePSN = "{PSN:" + psn + "}/upload", SourceUrl = "{PSN-URL:" + psn + "}/upload",
                        IndexPortalURL = Qualatec.CMS.Config.SYSConfig.listAutoPage, ContentPortalURL = Qualatec.CMS.Config.SYSConfig.ContentAutoPage,
                        AddTime = DateTime.Now, UpdateTime = DateTime.Now
                    };
                    // The node's URL is worked out from the point's URL before saving, since
                    // NodePath is read from it.
                    node.Url = new PSNManage().GetPSNURLByPSNUrl(node.HtmlUrl) + "/" + node.IndexName;
                    manage.Save(node);
                }
                return node;
            }

            static int Item(NodeInfo node, string title, string body)
            {
                ContentManage manage = new ContentManage();
                // An item with this title in the node is reused.
                ContentInfo item = manage.GetListByCondition(0, " and NodeId=" + node.NodeId + " and Name='" + title + "'", "").FirstOrDefault();
                if (item != null) return item.ContentId;
                // The fields are cloned, so the values set below go on copies, not on the objects
                // ModelFieldManage returned.
                List<ModelFieldInfoWithTableName> fields = new ModelFieldManage().GetWithTableNameListByModelId(node.ModelId)
                    .Select(f => (ModelFieldInfoWithTableName)f.Clone()).ToList();
                // The title and body reach SaveNewDoc as the DefaultValue of the model's fields;
                // Single throws if the model lacks either field.
                fields.Single(f => f.FieldName == "Title").DefaultValue = title;
                fields.Single(f => f.FieldName == "Body").DefaultValue = body;
                item = new ContentInfo { Name = title, NodeId = node.NodeId, ExtendTableName = ModelTable, Type = 1, AddTime = DateTime.Now, UpdateTime = DateTime.Now, PubTime = DateTime.Now };
                manage.SaveNewDoc(item, fields);
                // Called after SaveNewDoc, since the item's file name is built from its ContentId.
                manage.CreateURL(node, item);
                return item.ContentId;
            }

            /// <summary>An extra page of the node (index.html: the site index), published at the site root.</summary>
            static int Extra(NodeInfo node, int psn, string name)
            {
                NodeAddionalPubManage manage = new NodeAddionalPubManage();
                // An extra page is found again by the node and its page name.
                NodeAddionalPubInfo page = manage.GetListByCondition(0, " and NodeId=" + node.NodeId + " and PageName='" + name + "'", "").FirstOrDefault();
                if (page != null) return page.NodeAddionalPubId;
                page = new NodeAddionalPubInfo
                {
                    NodeId = node.NodeId, PubName = name, Template = "/templates/" + name, PageName = name,
                    SelfPSN = "{PSN:" + psn + "}", SelfPSNURL = "{PSN-URL:" + psn + "}", AddTime = DateTime.Now, UpdateTime = DateTime.Now
                };
                // The URL is the point's URL plus the page name, so the page sits at the site
                // root.
                page.Url = new PSNManage().GetPSNURLByPSNUrl(page.SelfPSNURL) + "/" + page.PageName;
                manage.Save(page);
                return page.NodeAddionalPubId;
            }

            static int Ad()
            {
                AdvscontentManage manage = new AdvscontentManage();
                // The ad is found again by its name.
                AdvscontentInfo ad = manage.GetListByCondition(0, " and Name='" + AdName + "'", "").FirstOrDefault();
                if (ad != null) return ad.AdID;
                // [$AdvertisementSkip] in Detial is where the script puts the click address.
                // MaturityTime lies ten years ahead, so the ad stays valid.
                ad = new AdvscontentInfo
                {
                    Name = AdName, ShowModel = 1, IsValid = true, AddTime = DateTime.Now, UpdateTime = DateTime.Now, MaturityTime = DateTime.Now.AddYears(10),
                    Detial = "<a href=\"[$AdvertisementSkip]\">Fresh fruit</a>", PageName = "frontend_ad", Redirect = AdTarget
                };
                manage.Save(ad);
                return ad.AdID;
            }
        }
    }
}
