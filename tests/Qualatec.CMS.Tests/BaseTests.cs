// The Qualatec.Base library of 001: the DAL's model loader and the Qualatec.Base.Common rules
// that many callers rest on.
using System;
using System.Data;
using System.IO;
using System.Web;
using Qualatec.Base;
using Qualatec.Base.Common;
using Qualatec.CMS.Model;
using Xunit;

namespace Qualatec.CMS.Tests
{
    public class BaseTests
    {
        /// <summary>
        /// Column names differ in case from the properties and one column matches none, so the test
        /// shows that names match without regard to case and that extra columns are skipped.
        /// </summary>
        [Fact]
        public void LoadInfoDataFillsMarkedPropertiesFromReader()
        {
            DataTable table = new DataTable();
            table.Columns.Add("NODETYPEID", typeof(string));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("KeyWord", typeof(string));
            table.Columns.Add("Unrelated", typeof(int));
            table.Rows.Add("7", DBNull.Value, "news", 1);

            // Name is set beforehand so the DBNull in the name column can be seen to leave it
            // untouched.
            NodeTypeInfo info = new NodeTypeInfo { Name = "kept" };
            using (IDataReader reader = table.CreateDataReader())
            {
                // The reader must sit on a row before LoadInfoData reads it.
                Assert.True(reader.Read());
                ModelHelper.LoadInfoData(info, reader);
            }

            Assert.Equal(7, info.NodeTypeId);     // "7" converted to int, column name case ignored
            Assert.Equal("kept", info.Name);      // DBNull leaves the property alone
            Assert.Equal("news", info.KeyWord);
        }

        [Fact]
        public void ParseIntAndRequestIntFallBackOnBadInput()
        {
            Assert.Equal(12, TypeHelper.ParseInt(" 12 "));
            // Trailing letters make the whole parse fail, so the default is returned, which is 0
            // when none is given.
            Assert.Equal(0, TypeHelper.ParseInt("12abc"));
            Assert.Equal(0, TypeHelper.ParseInt(null));
            Assert.Equal(-1, TypeHelper.ParseInt("", -1));

            // RequestHelper reads the query string of HttpContext.Current, so a request with
            // id=abc and page=7 is installed here.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/list.aspx", "id=abc&page=7"), new HttpResponse(new StringWriter()));
            try
            {
                Assert.Equal(0, RequestHelper.RequestInt("id"));
                Assert.Equal(100, RequestHelper.RequestInt("id", 100));
                Assert.Equal(7, RequestHelper.RequestInt("page"));
            }
            finally
            {
                // Cleared so later tests do not see this request.
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void SqlAndHtmlCleaning()
        {
            // Each single quote is doubled, so the quoted text cannot close the SQL string
            // literal.
            Assert.Equal("O''Brien'' or ''1''=''1", Utils.ChkSQL("O'Brien' or '1'='1"));
            Assert.Equal("Hi there", Utils.RemoveHtml("<p class=\"a\">Hi <b>there</b></p>"));
            // Only the final character is dropped, and an empty string comes back empty rather
            // than throwing.
            Assert.Equal("1,2", StringHelper.ClearLastChar("1,2,"));
            Assert.Equal("", StringHelper.ClearLastChar(""));
        }

        [Fact]
        public void CutStringWithByteCountsCjkAsTwo()
        {
            // Each CJK character counts as two and each ASCII letter as one, so the cut falls at
            // 2+2+1 = 5.
            Assert.Equal("中文a", StringHelper.CutStringWithByte("中文abc", 5));
            // Adding 文 would reach 4, over the limit of 3, so the text stops after 中 and the
            // suffix is appended.
            Assert.Equal("中...", StringHelper.CutStringWithByte("中文abc", 3, "..."));
            // The whole string is exactly 7 wide, so nothing is cut and no suffix is added.
            Assert.Equal("中文abc", StringHelper.CutStringWithByte("中文abc", 7, "..."));
        }

        /// <summary>
        /// The digest is compared as lowercase hex.
        /// </summary>
        [Fact]
        public void MD5NormalIsTheLowercaseHexDigest()
        {
            // Stored LogPWD values are this form (the stand-in database seeds them with md5()).
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", MD5.MD5Normal("123456"));
        }
    }
}
