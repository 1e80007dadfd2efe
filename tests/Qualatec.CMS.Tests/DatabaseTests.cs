// Jobs of the program on the SQL Server stand-in (PostgreSQL, started by stubs/SqlServerStandIn/pg-start),
// reached through the Enterprise Library stand-in's PostgreSQL route with the site's DB.config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Qualatec.Base;
using Qualatec.CMS.Business;
using Qualatec.CMS.Model;
using Qualatec.CMS.UserManage;
using Xunit;

namespace Qualatec.CMS.Tests
{
    /// <summary>
    /// Every test here reaches the database through the program's Business classes. The first three
    /// create their own rows, keyed by a random value, and remove them again; the last signs in the
    /// admin user the database was seeded with.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Saves a new node type and checks that Save reported OK and wrote a positive generated id
        /// back into the same info object, which later calls rely on.
        /// </summary>
        private static NodeTypeInfo NewNodeType(string name, string keyWord)
        {
            var info = new NodeTypeInfo { Name = name, KeyWord = keyWord };
            Assert.Equal(EnumSubmitResult.OK, new NodeTypeManage().Save(info));
            Assert.True(info.NodeTypeId > 0);
            return info;
        }

        [Fact]
        public void NodeTypeIsSavedReadListedAndDeleted()
        {
            var manage = new NodeTypeManage();
            // "db" plus eight hex digits of a fresh Guid, so the listing below can match only the
            // row this run saves.
            string keyWord = "db" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NodeTypeInfo info = NewNodeType("栏目类型", keyWord);

            // Saving an info whose NodeTypeId is already set updates that row rather than adding
            // one; reading it back by id proves the new name was stored.
            info.Name = "Renamed";
            Assert.Equal(EnumSubmitResult.OK, manage.Save(info));
            Assert.Equal("Renamed", manage.GetInfoById(info.NodeTypeId).Name);

            // The text comparison ignores case, as SQL Server's default collation does.
            List<NodeTypeInfo> listed = manage.GetListByCondition(1, " and [KeyWord]='" + keyWord.ToUpperInvariant() + "'", "");
            // Assert.Single shows that exactly one row matched, even though the condition spelled
            // the keyword in upper case.
            Assert.Equal(info.NodeTypeId, Assert.Single(listed).NodeTypeId);

            manage.DeleteInfoById(info.NodeTypeId);
            // Once the row is deleted, GetInfoById gives null rather than throwing.
            Assert.Null(manage.GetInfoById(info.NodeTypeId));
        }

        [Fact]
        public void PagerProcedureGivesOnePageAndTheCount()
        {
            var manage = new NodeTypeManage();
            string keyWord = "pg" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var saved = new List<int>();
            // Three node types share one keyword, so the pager's condition matches exactly these
            // three.
            for (int i = 0; i < 3; i++)
                saved.Add(NewNodeType("page" + i, keyWord).NodeTypeId);
            try
            {
                int recordCount;
                // With NodeTypeId descending and two rows to a page, page 1 holds the third and
                // second saved rows, and page 2 only the first, as the assertions below expect.
                List<NodeTypeInfo> page = manage.GetListByPager(2, 2, " and KeyWord='" + keyWord + "'", " NodeTypeId desc", out recordCount);

                // recordCount counts every matching row, not only those on the returned page.
                Assert.Equal(3, recordCount);
                Assert.Equal(saved[0], Assert.Single(page).NodeTypeId);
            }
            finally
            {
                // In finally, so the three rows are removed by their comma-joined ids even when an
                // assertion fails.
                manage.DeleteInfoByIds(string.Join(",", saved));
            }
        }

        [Fact]
        public void DeletingTheAttachmentsOfAnItemKeepsTheRowOfItsImage()
        {
            // An item's uploaded image (1) and attachment (2), recorded as content_save records them; the files are not on disk.
            int content = int.MaxValue - new Random().Next(1000000);
            var files = new ContentUpFileManage();
            // Runs inside a context whose paths map into web/, since deleting an item's uploads
            // works with file paths as well as rows.
            Site.InProgram(() =>
            {
                files.Save(new ContentUpFileInfo { ContentId = content, AttributeID = 1, FileRoot = "/upload/none.png", AddTime = DateTime.Now });
                files.Save(new ContentUpFileInfo { ContentId = content, AttributeID = 2, FileRoot = "/upload/none.txt", AddTime = DateTime.Now });
                // With these flags, the call removes the attachment's row (AttributeID 2) but
                // leaves the image's (1), as the assertion checks.
                files.DeleteInfoByContentId(content.ToString(), true, false);
                List<ContentUpFileInfo> left = files.GetListByCondition(0, " and ContentId=" + content, "");
                // The int overload then clears the rows left for the item. It runs before the
                // assertion, so a failing check leaves nothing behind.
                files.DeleteInfoByContentId(content);
                Assert.Equal(1, Assert.Single(left).AttributeID);
            });
        }

        [Fact]
        public void SeededAdminSignsInAndTheSessionHoldsHim()
        {
            // The settings paths are fixed on first use; with a request they would go through Server.MapPath.
            Assert.NotEmpty(Qualatec.CMS.Config.DBConfig.CMSConnection + Qualatec.CMS.Config.CMSConfig.prefixDB);
            // Gives the application the virtual root "/", as a hosted site would have, for the
            // context built by hand below.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // The response writes into a StringWriter, and an in-process session is attached,
            // because signing in stores the user in the session and writes a cookie.
            var context = new HttpContext(new HttpRequest("", "http://localhost/admin/login.aspx", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // The program's code reads HttpContext.Current. It is cleared in finally, so later
            // tests do not see this request.
            HttpContext.Current = context;
            try
            {
                var permission = new PermissionAdminManage();
                // A wrong password is refused and leaves nobody signed in.
                Assert.False(permission.AdminLogin("admin", "wrong"));
                Assert.False(permission.CheckLogin());

                Assert.True(permission.AdminLogin("admin", "admin123"));
                Assert.True(permission.CheckLogin());
                // After a successful sign-in, the session holds the admin's user info, and the
                // SiteCMS cookie has been added to the response.
                Assert.Equal("admin", ((AdminUserInfo)permission.getUserBaseInfo()).LogName);
                Assert.NotNull(context.Response.Cookies["SiteCMS"]);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
