// Admin jobs A2-A7 and A12-A14, driven through the running site (./start; base URL from CMS_SITE_URL,
// default http://127.0.0.1:8080) as an admin would: pages are fetched and their forms posted back.
// The admin is signed in by the SiteCMS cookie that PermissionAdminManage writes (seeded admin, id 1).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Qualatec.CMS.Tests.Site;

namespace Qualatec.CMS.Tests
{
    // The node lists, extra pages and model list need a node and a model: those of part 2.
    public class AdminJobsPart1Tests : IClassFixture<AdminJobsPart2Tests.Data>
    {
        [Fact]
        public void A2_ShellMenusAndTreesAreServed()
        {
            // Each check fetches one shell page and looks for one fragment of the menu, tree or
            // context-menu markup it should carry, so a page that errors or renders empty fails
            // here.
            Assert.Contains("LeftTree.aspx?menu=plugin_recomment", Get("Admin_Index.aspx"));
            Assert.Contains("href=\"Param/admin_setting.aspx?cid=1\"", Get("GetFileTree.aspx?name=system"));
            Assert.Contains("postname=\"node_list\"", Get("GetFileTree.aspx?name=node"));
            Assert.Contains("node/Node_save.aspx?pid={nodeid}", Get("GetContextMenu.aspx?name=node"));
            Assert.Contains("new WebFXTree(", Get("LeftTree.aspx?menu=tree_panel&view=site"));
            Assert.Contains("<option value=", Get("Admin_Main.aspx"));
        }

        [Fact]
        public void A3_NodeIsSavedEditedRecycledRestoredAndDestroyed()
        {
            string name = Unique("结点");
            // Publish type 2 (LocalDynamicPage in EnumContentPubType) is posted without a resource
            // publish point or URL, and the page must refuse it with that message before the full
            // save below.
            Assert.Contains("请设置资源发布点和资源发布URL", Post("node/Node_save.aspx", "btnSubmit", "txtName", name, "rbtnContentPubTypeId", "2"));
            string saved = Post("node/Node_save.aspx", "btnSubmit", "txtName", name, "rbtnContentPubTypeId", "2", "txtSourcePSN", "/upload", "txtSourceUrl", "/upload");
            // The new node's id is read from the publish-list link on the success page; without
            // that link the id comes out empty and the edit and delete steps below fail.
            string id = Regex.Match(saved, @"admin_publish_list\.aspx\?nodeid=(\d+)").Groups[1].Value;
            Assert.Contains("操作成功", saved);
            Assert.Contains(name, Get("LeftTree.aspx?xml=site_xml&nodeid=0"));

            // Posting with nodeid set edits the node instead of adding one, so the tree must show
            // the renamed node.
            Post("node/Node_save.aspx?nodeid=" + id, "btnSubmit", "txtName", name + "改");
            Assert.Contains(name + "改", Get("LeftTree.aspx?xml=site_xml&nodeid=0"));

            // Node_control answers in JSON with "result":"1" on success. Deleting moves the node
            // into the recycle-bin tree, and restoring with nodeid=0 makes it show again in the
            // nodeid=0 site tree.
            Assert.Contains("\"result\":\"1\"", Get("node/Node_control.aspx?ac=ajax_del&id=" + id));
            Assert.Contains(name + "改", Get("LeftTree.aspx?xml=site_recycle_bin_xml"));
            Assert.Contains("\"result\":\"1\"", Get("node/Node_control.aspx?ac=ajax_restore&nodeid=0&restorenodeid=" + id));
            Assert.Contains(name + "改", Get("LeftTree.aspx?xml=site_xml&nodeid=0"));

            // The node is put back in the recycle bin before it is destroyed. The last check joins
            // both trees, so it fails if the name lingers in either.
            Get("node/Node_control.aspx?ac=ajax_del&id=" + id);
            Assert.Contains("\"result\":\"1\"", Get("node/Node_control.aspx?ac=ajax_destroy&nodeid=" + id));
            Assert.DoesNotContain(name, Get("LeftTree.aspx?xml=site_recycle_bin_xml") + Get("LeftTree.aspx?xml=site_xml&nodeid=0"));
        }

        [Fact]
        public void A4_NodeExtraPageAndCategoryAreSavedAndDeleted()
        {
            // The first node id in Admin_Main's option list is used; every page below is asked for
            // that node.
            string node = Regex.Match(Get("Admin_Main.aspx"), "<option value=\"(\\d+)\"").Groups[1].Value;
            string pub = Unique("附加页"), sort = Unique("分类");

            // An empty publish name must be refused.
            Assert.Contains("发布名不能为空", Post("node/NodeAddionalPub_save.aspx?nodeid=" + node, "btnSubmit", "txtPubName", ""));
            Post("node/NodeAddionalPub_save.aspx?nodeid=" + node, "btnSubmit", "txtPubName", pub, "txtTemplate", "list.html");
            string list = Get("node/NodeAddionalPub_list.aspx?nodeid=" + node);
            // The list row shows the template file under /templates/.
            Assert.Contains("/templates/list.html", Row(list, pub));
            Assert.Contains("删除成功", Delete("node/NodeAddionalPub_list.aspx?nodeid=" + node, list, pub));

            Post("node/NodeContentSort_list.aspx?nid=" + node, "btnSubmit", "txtName", sort, "txtKeyWord", "k");
            list = Get("node/NodeContentSort_list.aspx?nid=" + node);
            // The category id is the first all-digit cell of its row, and the save page is then
            // asked for that id.
            string id = Regex.Match(Row(list, sort), @"<td>(\d+)</td>").Groups[1].Value;
            Post("node/NodeContentSort_save.aspx?id=" + id, "btnSubmit", "txtName", sort + "改");
            list = Get("node/NodeContentSort_list.aspx?nid=" + node);
            // The row is deleted under its new name. The last check uses the old name, which is a
            // prefix of the new one, so it also fails if the renamed row is still listed.
            Assert.Contains("删除成功", Delete("node/NodeContentSort_list.aspx?nid=" + node, list, sort + "改"));
            Assert.DoesNotContain(sort, Get("node/NodeContentSort_list.aspx?nid=" + node));
        }

        [Fact]
        public void A5_NodeTypeIsAddedEditedAndDeleted()
        {
            string name = Unique("类型");
            // An empty name must be refused before anything is added.
            Assert.Contains("不能为空", Post("node/NodeType_list.aspx", "btnSubmit", "txtName", ""));
            string list = Post("node/NodeType_list.aspx", "btnSubmit", "txtName", name, "txtKeyWord", "k");
            string id = Regex.Match(Row(list, name), @"<td>(\d+)</td>").Groups[1].Value;

            // The save page answers with a parent.reset() call. The list must then show the new
            // keywords k2 in the renamed row.
            Assert.Contains("parent.reset()", Post("node/NodeType_save.aspx?id=" + id, "btnSubmit", "txtName", name + "改", "txtKeyWords", "k2"));
            list = Get("node/NodeType_list.aspx");
            Assert.Contains("<td>k2</td>", Row(list, name + "改"));
            Delete("node/NodeType_list.aspx", list, name + "改");
            Assert.DoesNotContain(name, Get("node/NodeType_list.aspx"));
            // The other three node lists are only checked to render their name column header.
            foreach (string page in new[] { "NodeGroup_list", "ContentPubType_list", "ContentWorkFlow_list" })
                Assert.Contains("<th>名称</th>", Get("node/" + page + ".aspx"));
        }

        [Fact]
        public void A6_ModelsAreListedAndTheTrialRefusesModelChanges()
        {
            string list = Get("model/Model_list.aspx");
            // Any model id from the list's edit links will do; the test fails if the list offers
            // none.
            string id = Regex.Match(list, @"Model_save\.aspx\?id=(\d+)").Groups[1].Value;
            Assert.NotEqual("", id);

            // Adding, editing and editing fields of a model must all answer with the same refusal
            // text.
            Assert.Contains("当前版本没有此功能", Post("model/Model_list.aspx", "btnSubmit", "txtName", Unique("模型")));
            Assert.Contains("当前版本没有此功能", Get("model/Model_save.aspx?id=" + id));
            Assert.Contains("当前版本没有此功能", Get("model/Model_field.aspx?cid=" + id));
        }

        [Fact]
        public void A7_FormInputTypeIsAddedEditedAndDeleted()
        {
            string name = Unique("录入");
            // A name without a form item must be refused.
            Assert.Contains("不能为空", Post("model/FormInputType_list.aspx", "btnSubmit", "txtName", name, "txtFormItem", ""));
            string list = Post("model/FormInputType_list.aspx", "btnSubmit", "txtName", name, "txtFormItem", "text");
            string id = Regex.Match(Row(list, name), @"<td>(\d+)</td>").Groups[1].Value;

            // Only the form item is posted, so the row is still found under the old name and must
            // show textarea.
            Post("model/FormInputType_save.aspx?id=" + id, "btnSubmit", "txtFormItem", "textarea");
            list = Get("model/FormInputType_list.aspx");
            Assert.Contains("<td>textarea</td>", Row(list, name));
            Delete("model/FormInputType_list.aspx", list, name);
            Assert.DoesNotContain(name, Get("model/FormInputType_list.aspx"));
            Assert.Contains("ddlFormInputValueType", Get("model/FormInputValueType_list.aspx"));
        }

        [Fact]
        public void A7_ValueMovedDownComesAfterTheNextOne()
        {
            string type = Unique("可选值");
            // A new value type is saved with step 1, and its id (cid) is read from the dropdown
            // option whose text begins with the type's name.
            Post("model/FormInputValueType_save.aspx", "btnSubmit", "txtName", type, "txtKeyWord", type, "txtStep", "1");
            string cid = Regex.Match(Get("model/FormInputValueType_list.aspx"), "<option value=\"(\\d+)\">" + type).Groups[1].Value;
            // Two values are added at top level (pid=0) in this order: first, then second.
            foreach (string name in new[] { "first", "second" })
                Post("model/FormInputValue_save.aspx?cid=" + cid + "&pid=0", "btnSubmit", "txtName", name);
            string first = Regex.Match(Row(Get("model/FormInputValueType_list.aspx?cid=" + cid), "first"), @"<td>(\d+)</td>").Groups[1].Value;

            // Posting the down button with first's id in lbfiled moves it one place down, so
            // second must now come before it in the list.
            Post("model/FormInputValue_save_sort.aspx?id=" + first, "btndown", "lbfiled", first);
            string list = Get("model/FormInputValueType_list.aspx?cid=" + cid);
            Assert.True(list.IndexOf("<td>second</td>") < list.IndexOf("<td>first</td>"), "the value moved down stays first");
        }

        [Fact]
        public void A12_SettingIsSavedIntoItsConfigFileAndReadBack()
        {
            using (new ConfigRestore("BaseParam.config"))
            {
                // A setting without a key must be refused.
                Assert.Contains("不能为空", Post("Param/Param_save.aspx?cid=1", "btnSubmit", "txtVarName", "x", "txtVarKey", ""));
                // The title length is saved as 61, read back from the rendered input, then set
                // back to 60 inside the same block.
                Post("Param/admin_setting.aspx?cid=1", "btnSubmit", "list_titlelength_VarValue", "61");
                Assert.Matches("name=\"list_titlelength_VarValue\"[^>]*value=\"61\"", Get("Param/admin_setting.aspx?cid=1"));
                Post("Param/admin_setting.aspx?cid=1", "btnSubmit", "list_titlelength_VarValue", "60");
            }
            string zone = Unique("时区");
            // The zone value 9.5 must come back written as 9.5 in its row.
            Post("Param/TimeZone_save.aspx", "btnSubmit", "txtName", zone, "txtValue", "9.5");
            string list = Get("Param/TimeZone_list.aspx");
            Assert.Contains("<td>9.5</td>", Row(list, zone));
            Delete("Param/TimeZone_list.aspx", list, zone);
            Assert.DoesNotContain(zone, Get("Param/TimeZone_list.aspx"));
        }

        [Fact]
        public void A13_AdminUserIsAddedGivenRightsAndDeleted()
        {
            // The login is "u" plus the first 8 hex digits of a new GUID, so each run adds a
            // different user.
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // An empty display name must be refused.
            Assert.Contains("不能为空", Post("user/UserBase_save.aspx", "btnSubmit", "txtLogName", login, "txtName", ""));
            Post("user/UserBase_save.aspx", "btnSubmit", "txtLogName", login, "txtName", "编辑", "txtPWD1", "pw", "txtPWD2", "pw");
            string list = Get("user/UserBase_list.aspx");
            string id = Regex.Match(Row(list, login), @"<td>(\d+)</td>").Groups[1].Value;

            string rights = Get("user/UserBasePermission_save.aspx?id=" + id);
            // box finds a rights checkbox by its label text and yields its field name
            // (chkSysManageList$N) and its value. The post then ticks just the Edit and
            // Param_Manage_View boxes and gives all nodes.
            Func<string, Match> box = label => Regex.Match(rights, "name=\"(chkSysManageList\\$\\d+)\" value=\"(\\d+)\" /><label[^>]*>" + label + "<");
            Post("user/UserBasePermission_save.aspx?id=" + id, "btnSubmit", box("Edit").Groups[1].Value, box("Edit").Groups[2].Value,
                box("Param_Manage_View").Groups[1].Value, box("Param_Manage_View").Groups[2].Value, "txtNodeids", "all");
            // At least one rights box must come back ticked.
            Assert.Contains("checked=\"checked\"", Get("user/UserBasePermission_save.aspx?id=" + id));

            // The user has just these rights: the publish types, which their list page adds and deletes,
            // ask for their own right, and the settings' view right deletes none; the admin's delete link does.
            CookieContainer user = AdminSession(id, "pw"), admin = AdminSession();
            // Without the publish types' own right, the user is turned away from their list page.
            Assert.Contains("您没有权限进入该页面", Ok("/admin/node/ContentPubType_list.aspx", null, user).Body);
            using (new ConfigRestore("TemplateVars.config"))
            {
                string key = "K" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Post("Param/Param_save.aspx?cid=2", "btnSubmit", "txtVarName", key, "txtVarKey", key, "txtVarValue", "v");
                // delete returns the del link for this key as the given session sees it on
                // Param_manage, prefixed with /admin/Param/.
                Func<CookieContainer, string> delete = who => "/admin/Param/" + Regex.Match(Ok("/admin/Param/Param_manage.aspx?cid=2", null, who).Body,
                    "Param_manage\\.aspx\\?cid=2&VarKey=" + key + "[^\"]*action=del[^\"]*").Value;
                // The view right alone must not delete: the key is still listed afterwards, and
                // the admin's own link then deletes it.
                Assert.Contains("您没有权限进入该页面", Ok(delete(user), null, user).Body);
                Assert.Contains(key, Get("Param/Param_manage.aspx?cid=2"));
                Assert.Contains("操作成功", Ok(delete(admin), null, admin).Body);
                Assert.DoesNotContain(key, Get("Param/Param_manage.aspx?cid=2"));
            }

            // The user list fetched before the rights were set still holds this user's row and its
            // delete target.
            Assert.Contains("操作成功", Delete("user/UserBase_list.aspx", list, login));
            Assert.DoesNotContain(login, Get("user/UserBase_list.aspx"));
        }

        [Fact]
        public void A14_PluginIsAddedAndRenamedInPluginConfig()
        {
            using (new ConfigRestore("Plugin.config"))
            {
                // A Vote plugin is added, and the Recomment plugin must still be listed next to
                // it.
                Post("plugin/Plugin_save.aspx", "btnSubmit", "txtPluginKey", "Vote", "txtPluginName", "投票");
                Assert.Contains("<td>投票</td>", Get("plugin/Plugin_list.aspx"));
                Assert.Contains("<td>Recomment</td>", Get("plugin/Plugin_list.aspx"));
                // An empty plugin name must be refused.
                Assert.Contains("不能为空", Post("plugin/Plugin_save.aspx?PluginKey=Recomment", "btnSubmit", "txtPluginName", ""));
                Post("plugin/Plugin_save.aspx?PluginKey=Recomment", "btnSubmit", "txtPluginName", "评论X");
                Assert.Contains("<td>评论X</td>", Get("plugin/Plugin_list.aspx"));
                // The plugin data request returns JSON in which "1" maps to the plugin's current
                // name.
                Assert.Contains("\"1\":\"评论X\"", Get("plugin/Plugin.aspx?ac=ajax_get_plugindata&key=Recomment"));
                // The Recomment plugin's name is set back to 评论管理 before the block ends.
                Post("plugin/Plugin_save.aspx?PluginKey=Recomment", "btnSubmit", "txtPluginName", "评论管理");
            }
        }

        /// <summary>Clicks the row's delete LinkButton (a __doPostBack of rptList$ctlNN$lbtnDelete).</summary>
        static string Delete(string path, string listHtml, string text)
        {
            // The list page's HTML is posted back with __EVENTTARGET set to the row's delete
            // target, as a click on that row's delete link would post it.
            return Send(path, Form(listHtml, "__EVENTTARGET", DeleteTarget(listHtml, text)));
        }

        static string Get(string path) { return Send(path, null); }

        /// <summary>Fetches the page and posts its form back with the named button and the given fields.</summary>
        static string Post(string path, string button, params string[] fields)
        {
            // The fields are name/value pairs, and the button's name is added with the value "x"
            // so the page sees that button as pressed. For example, Post(p, "btnSubmit",
            // "txtName", "a") sends txtName=a and btnSubmit=x.
            string[] all = new string[fields.Length + 2];
            fields.CopyTo(all, 0);
            all[fields.Length] = button;
            all[fields.Length + 1] = "x";
            // The page is fetched first, so the posted form is built from the page's current form.
            return Send(path, Form(Get(path), all));
        }

        /// <summary>A page under /admin/, asked as the signed-in admin (no session kept between requests).</summary>
        static string Send(string path, string body) { return Ok("/admin/" + path, body, AdminSession()).Body; }
    }
}
