// 005's file helpers (FileUtil) that the licence check, publishing and the admin file pages rest on,
// and the template engine of 014 through its entry point TemplateAccess.PageAccess.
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
        }
    }
}
