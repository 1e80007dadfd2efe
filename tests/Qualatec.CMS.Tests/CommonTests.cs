// Qualatec.CMS.Common's file helpers (FileUtil) that the licence check, publishing and the admin file pages rest on,
// and the template engine (Qualatec.CMS.Template) through its entry point TemplateAccess.PageAccess.
using System;
using System.Data;
using System.IO;
using Qualatec.CMS.Common;
using Qualatec.CMS.Plugin;
using Qualatec.CMS.Template;
using Xunit;

namespace Qualatec.CMS.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ReadFileOfAnAbsentFileIsEmpty()
        {
            string path = Path.Combine(Path.GetTempPath(), "cms_absent_" + Guid.NewGuid().ToString("N"));
            Assert.Equal("", FileUtil.ReadFile(path));
        }

        [Fact]
        public void CheckPathAndCreateMakesTheFolderOnlyWhenAsked()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cms_dir_" + Guid.NewGuid().ToString("N"), "sub");
            try
            {
                Assert.False(FileUtil.CheckPathAndCreate(dir, false));
                Assert.False(Directory.Exists(dir));
                Assert.True(FileUtil.CheckPathAndCreate(dir, true));
                Assert.True(Directory.Exists(dir));
                Assert.True(FileUtil.CheckPathAndCreate(dir, false));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(dir), true);
            }
        }

        [Fact]
        public void TemplateEngineFillsVariableLoopAndIf()
        {
            // Outside a request the engine reads the site's settings from the test's own folder
            // (the project copies them there); the node's row is put in the cache where the
            // template DAL keeps it, so no database is asked.
            DataTable node = new DataTable();
            node.Columns.Add("NodeID", typeof(int));
            node.Columns.Add("NodeName");
            node.Rows.Add(901, "News");
            ICacheAccess.GetInstance().Save("Template_NodeInfo_ID_901", node.Rows[0], 300);

            PageInfo info = new PageInfo();
            info.TemplateTypeOut = EnumList.TemplateType.gePage;
            info.TemplateFileName = "/templates/test.html";
            info.NodeIdOut = 901;
            info.TemplateVars.Add("title", "News");
            info.TemplateVars.Add("count", "2");
            DataTable items = new DataTable();
            items.Columns.Add("name");
            items.Rows.Add("a");
            items.Rows.Add("b");
            info.dbHashtable.Add("items", items);

            object html = new TemplateAccess().PageAccess(
                "<h1>[$title]</h1><loop name=\"items\" var=\"row\">[$row.name];</loop><if test=\"$count > 1\">many<else>one</if>", info);

            Assert.Equal("<h1>News</h1>a;b;many", html);

            // A negated variable no longer recurses without end (like every operand it is read as
            // a number, so false here); && binds before ||; a Var tag ends at its own '>', so the
            // markup after it on the line stays.
            info.TemplateVars.Add("flag", "false");
            html = new TemplateAccess().PageAccess(
                "<if test=\"!$flag\">on<else>off</if><if test=\"$count > 5 && $count > 6 || $count > 1\">or</if><Var name=\"v\" value=\"x\"/><b>[$v]</b>", info);
            Assert.Equal("offor<b>x</b>", html);
        }

        [Fact]
        public void LongArticleIsCutIntoPagesOfThePageSize()
        {
            // 1000 characters at 100 a page: ten pages, none of them much longer than the size.
            var pages = CutHtml.GetPageContent(new string('a', 1000), 100, false);
            Assert.Equal(10, pages.Count);
            Assert.All(pages.ToArray(), page => Assert.InRange(((string)page).Length, 1, 120));
        }
    }
}
