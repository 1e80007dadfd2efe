/*
 * Stores and removes records of files attached to content, keeping the files on disk in step with
 * the rows. Every data call goes through one DAL object made in the constructor. Deletes first
 * read the matching rows to learn each FileRoot, delete those files with FileUtil, and then delete
 * the rows. The SaveEditorUpLoadFile overloads read a '|'-separated list of uploaded paths from
 * the web session under a given key, save one record per file that still exists, and then clear
 * that session entry. ID lists that arrive as strings are checked with IsIdList before they are
 * put into a query.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Qualatec.Base;
using Qualatec.CMS.Model;
using Qualatec.CMS.Common;
using Qualatec.CMS.DALFactory;

namespace Qualatec.CMS.Business
{
    /// <summary>
    /// 管理内容相关联文件 完成对数据库的添加、编辑、删除操作
    /// </summary>
    public class ContentUpFileManage
    {
        /// <summary>
        /// Data access object used by every method; it is assigned only in the constructor, so each
        /// instance keeps the DAL the factory returned when it was built.
        /// </summary>
        private IContentUpFileDAL Idal;
        public ContentUpFileManage()
        {
            Idal = DataAccess.CreateContentUpFileDAL();
        }
        /// <summary>
        /// 保存数据库
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public EnumSubmitResult Save(ContentUpFileInfo info) {
            // Only writes the row; the SaveEditorUpLoadFile overloads fill FileSize, FileRoot,
            // AttributeID and Category before calling this.
            return this.Idal.Save(info);
        }
        /// <summary>
        /// 根据ID获取实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ContentUpFileInfo GetInfoById(int id) {
            return this.Idal.GetInfoById(id);
        }
        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoById(int id) {
            // The row is read first because its FileRoot is needed to find the file on disk, and
            // that path can no longer be read once the row is deleted.
            ContentUpFileInfo model = this.GetInfoById(id);
            // When no row has this id, no file is touched, but the DAL delete below still runs.
            if (model != null) {
                FileUtil.DeleteFile(model.FileRoot, false, "");
            }
            // The single id goes through the same list-based DAL delete as DeleteInfoByIds, as a
            // one-item list such as "15".
            return this.Idal.DeleteInfoByIds(id.ToString());
        }
        /// <summary>
        /// 根据IDs删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public EnumSubmitResult DeleteInfoByIds(string ids) {
            // Null, empty or malformed lists return False without reaching the DAL; this overload
            // deletes only rows and leaves any files on disk.
            if (!IsIdList(ids)) {
                return EnumSubmitResult.False;
            }
            return this.Idal.DeleteInfoByIds(ids);
        }
        /// <summary>
        /// 根据条件获取列表
        /// </summary>
        /// <param name="topn"></param>
        /// <param name="condition"></param>
        /// <param name="orderby"></param>
        /// <returns></returns>
        public List<ContentUpFileInfo> GetListByCondition(int topn, string condition, string orderby) {
            return this.Idal.GetListByCondition(topn, condition, orderby);
        }
        /// <summary>
        /// 根据条件获取分页
        /// </summary>
        /// <param name="pageNumber">当前页</param>
        /// <param name="pageSize">每页显示的记录</param>
        /// <param name="condition">条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="recordCount">总记录数(out)</param>
        /// <returns>LIST</returns>
        public List<ContentUpFileInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount) {
            // The page of rows and recordCount are both set by the DAL and passed back unchanged.
            return this.Idal.GetListByPager(pageNumber, pageSize, condition, orderby, out recordCount);
        }
        /// <summary>
        /// 根据路径查找实体
        /// </summary>
        /// <param name="FileRoot"></param>
        /// <returns></returns>
        public ContentUpFileInfo GetInfoByFileRoot(string FileRoot)
        {
            // Looks a record up by its stored path, in the same form the save methods write into
            // FileRoot, such as /upload/a.jpg.
            return this.Idal.GetInfoByFileRoot(FileRoot);
        }
        /// <summary>
        /// 根据内容ID删除附件
        /// </summary>
        /// <param name="ContentId"></param>
        public EnumSubmitResult DeleteInfoByContentId(int ContentId) {
            EnumSubmitResult trueInt = EnumSubmitResult.False;
            string strCondition = "";
            string strOrder = "";
            // For ContentId 7 this gives " AND ContentId=7"; the int parameter needs no further
            // check before it is put into the text.
            strCondition = " AND ContentId=" + ContentId;
            strOrder = " ContentUpFileId DESC";
            // A topn of 0 is passed with the condition fragment; the files are listed before the
            // rows are deleted, because their paths cannot be read afterwards.
            List<ContentUpFileInfo> list = this.GetListByCondition(0, strCondition, strOrder);
            foreach (ContentUpFileInfo info in list) {
                FileUtil.DeleteFile(info.FileRoot, false, "");
            }
            // After every listed file is gone, the rows are removed by content id in one DAL call,
            // and the method returns only this call's result.
            trueInt = this.Idal.DeleteInfoByContentIds(ContentId.ToString());
            return trueInt;
        }
        /// <summary>
        /// 根据内容ID删除附件
        /// </summary>
        /// <param name="ContentIds"></param>
        public EnumSubmitResult DeleteInfoByContentId(string ContentIds) {
            EnumSubmitResult trueInt = EnumSubmitResult.False;
            // The string is checked before it is placed inside the IN clause; an invalid list
            // returns False and deletes neither files nor rows.
            if (!IsIdList(ContentIds)) {
                return trueInt;
            }
            string strCondition = "";
            string strOrder = "";
            // For "4, 9" this gives " AND ContentId in(4, 9)".
            strCondition = " AND ContentId in(" + ContentIds+")";
            strOrder = " ContentUpFileId DESC";
            List<ContentUpFileInfo> list = this.GetListByCondition(0, strCondition, strOrder);
            foreach (ContentUpFileInfo info in list) {
                FileUtil.DeleteFile(info.FileRoot, false, "");
            }
            trueInt = this.Idal.DeleteInfoByContentIds(ContentIds);
            return trueInt;
        }
        /// <summary>
        /// 根据内容ID删除附件
        /// </summary>
        /// <param name="ContentIds"></param>
        public EnumSubmitResult DeleteInfoByContentId(string ContentIds,bool delAttr, bool delImg)
        {
            EnumSubmitResult trueInt = EnumSubmitResult.False;
            if (!IsIdList(ContentIds))
            {
                return trueInt;
            }
            string strCondition = "";
            string strOrder = "";
            strCondition = " AND ContentId in(" + ContentIds + ")";
            strOrder = " ContentUpFileId DESC";
            List<ContentUpFileInfo> list = this.GetListByCondition(0, strCondition, strOrder);
            foreach (ContentUpFileInfo info in list)
            {
                // Rows are removed one at a time here, not by content id; with both flags false,
                // or with no row of a chosen kind, nothing is deleted and False is returned.
                if (delAttr) {
                    // AttributeID 2 is the value the first two SaveEditorUpLoadFile overloads give
                    // to files whose extension is not in the image type list.
                    if (info.AttributeID == 2)
                    {
                        FileUtil.DeleteFile(info.FileRoot, false, "");
                        // Only the row of the file deleted goes, so rows of the other kind stay
                        // with their files; the result of the last matching file is what gets
                        // returned.
                        trueInt = this.Idal.DeleteInfoByIds(info.ContentUpFileId.ToString());
                    }
                }
                if (delImg) {
                    // AttributeID 1 is the value the first two SaveEditorUpLoadFile overloads give
                    // to extensions found in Config.SYSConfig.UpImageType, so delImg selects those
                    // rows.
                    if (info.AttributeID == 1)
                    {
                        FileUtil.DeleteFile(info.FileRoot, false, "");
                        trueInt = this.Idal.DeleteInfoByIds(info.ContentUpFileId.ToString());
                    }
                }
            }
            return trueInt;
        }
        /// <summary>
        /// 检查是否为用‘,’号连接的一组数字ID
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static bool IsIdList(string ids)
        {
            // Accepts digits separated by commas, with optional spaces around each part: "3, 7,12"
            // passes, while "3,,7", "3," and "a1" fail. A null or empty string fails before the
            // regex runs.
            return !string.IsNullOrEmpty(ids) && System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\s*\d+(\s*,\s*\d+)*\s*$");
        }
        /// <summary>
        /// 根据栏目ID删除附件
        /// </summary>
        /// <param name="NodeId"></param>
        public EnumSubmitResult DeleteInfoByNodeId(int NodeId)
        {
            string strCondition = "";
            string strOrder = "";
            // NodeId is an int, so it needs no list check before going into the condition.
            strCondition = " AND NodeId =" + NodeId;
            strOrder = " ContentUpFileId DESC";
            List<ContentUpFileInfo> list = this.GetListByCondition(0, strCondition, strOrder);
            foreach (ContentUpFileInfo info in list)
            {
                FileUtil.DeleteFile(info.FileRoot, false, "");
            }
            // Files for the node are deleted first, then all of its rows in one DAL call.
            return this.Idal.DeleteInfoByNodeId(NodeId);
        }
        /// <summary>
        /// 根据栏目ID删除附件
        /// </summary>
        /// <param name="NodeId"></param>
        public EnumSubmitResult DeleteInfoByNodeId(int NodeId,bool delAttr, bool delImg)
        {
            string strCondition = "";
            string strOrder = "";
            strCondition = " AND NodeId =" + NodeId;
            strOrder = " ContentUpFileId DESC";
            List<ContentUpFileInfo> list = this.GetListByCondition(0, strCondition, strOrder);
            foreach (ContentUpFileInfo info in list)
            {
                // Only files of the chosen kinds are deleted from disk; rows of every kind are
                // still passed to the node delete below.
                if (delAttr) {
                    if (info.AttributeID == 2)
                    {
                        FileUtil.DeleteFile(info.FileRoot, false, "");
                    }
                }
                if (delImg) {
                    if (info.AttributeID == 1)
                    {
                        FileUtil.DeleteFile(info.FileRoot, false, "");
                    }
                }
            }
            // The rows for the whole node are removed by the same DAL call as the overload without
            // flags, whatever the flags were.
            return this.Idal.DeleteInfoByNodeId(NodeId);
        }
        /// <summary>
        /// 保存编辑器文件
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="intContentId"></param>
        /// <param name="AdminId"></param>
        public void SaveEditorUpLoadFile(string strKey, int intNodeId, int intContentId, int AdminId) {
            string strResult = "";
            // Physical path of the site root; it is later cut from each absolute path to form the
            // stored web path.
            string strRootPath = Config.Util.GetMapPath("/");
            // Nothing happens when the key is empty or has no session value. The method reads
            // HttpContext.Current, so it can only run inside a request that has session state.
            if (strKey != "") {
                if ((System.Web.HttpContext.Current.Session[strKey] != null))
                {
                    strResult = System.Web.HttpContext.Current.Session[strKey].ToString();
                    if (strResult != "")
                    {
                        // Each entry is expected to be the full physical path of one uploaded
                        // file.
                        string[] StrArray = strResult.Split('|');
                        for (int i = 0; i < StrArray.Length; i++)
                        {
                            ContentUpFileInfo item = new ContentUpFileInfo();
                            string filePath = StrArray[i];
                            // Entries whose file no longer exists are skipped without writing a
                            // record.
                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.FileInfo fileinfo = new System.IO.FileInfo(filePath);
                                // Size is kept in whole kilobytes rounded down: 1500 bytes gives
                                // 1, and any file under 1024 bytes gives 0.
                                item.FileSize = fileinfo.Length / 1024;
                                string fileRoot = "";
                                fileRoot = filePath.Replace(strRootPath, "");
                                fileRoot = fileRoot.Replace("\\","/");
                                item.FileRoot ="/"+fileRoot;
                                string ext = "";                               
                                // With no dot, or only a dot at position 0, ext stays empty;
                                // otherwise the text after the last dot is taken in lower case, so
                                // a.JPG gives jpg.
                                if (fileRoot.IndexOf(".") > 0)
                                {
                                    ext = fileRoot.Substring(fileRoot.LastIndexOf(".") + 1).ToLower(); ;
                                }
                                // The extension decides the kind. A match in the configured image
                                // types gives 1 and anything else gives 2; these are the values
                                // the flag-based delete overloads test.
                                if (Config.SYSConfig.UpImageType.IndexOf(ext) >= 0)
                                {
                                    item.AttributeID = 1;
                                }
                                else
                                {
                                    item.AttributeID = 2;
                                }
                                item.ContentId = intContentId;
                                item.NodeID = intNodeId;
                                // The lower-case extension is stored as Category, so the same kind
                                // of file always gets the same Category text.
                                item.Category = ext;
                                item.AddTime = DateTime.Now;
                                item.AddUserId = AdminId;
                                this.Save(item);
                            }
                        }
                    }
                    // The entry is cleared even when it held an empty string, so a second call
                    // with the same key saves nothing again.
                    System.Web.HttpContext.Current.Session[strKey] = null;
                }
            }
        }

        /// <summary>
        /// 保存编辑器文件
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="intContentId"></param>
        /// <param name="AdminId"></param>
        public void SaveEditorUpLoadFile(string strKey,NodeInfo node, int intContentId, int AdminId)
        {
            string strResult = "";
            // node is read at once, so it must not be null.
            int intNodeId = node.NodeId;
            string strRootPath = Config.Util.GetMapPath("/");
            if (strKey != "")
            {
                if ((System.Web.HttpContext.Current.Session[strKey] != null))
                {
                    strResult = System.Web.HttpContext.Current.Session[strKey].ToString();
                    if (strResult != "")
                    {
                        string[] StrArray = strResult.Split('|');
                        for (int i = 0; i < StrArray.Length; i++)
                        {
                            ContentUpFileInfo item = new ContentUpFileInfo();
                            // Here each entry is a virtual path; it is mapped to disk only to
                            // check that the file exists and to read its size.
                            string filePath = Config.Util.GetMapPath(StrArray[i]);
                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.FileInfo fileinfo = new System.IO.FileInfo(filePath);
                                item.FileSize = fileinfo.Length / 1024;
                                string fileRoot = StrArray[i];
                                // The entry is stored as given, without the root cutting and slash
                                // changes of the overload that takes an int node id.
                                item.FileRoot = fileRoot;
                                string ext = "";
                                if (fileRoot.IndexOf(".") > 0)
                                {
                                    ext = fileRoot.Substring(fileRoot.LastIndexOf(".") + 1).ToLower(); ;
                                }
                                if (Config.SYSConfig.UpImageType.IndexOf(ext) >= 0)
                                {
                                    item.AttributeID = 1;
                                }
                                else
                                {
                                    item.AttributeID = 2;
                                }
                                item.ContentId = intContentId;
                                item.NodeID = intNodeId;
                                item.Category = ext;
                                item.AddTime = DateTime.Now;
                                item.AddUserId = AdminId;
                                this.Save(item);
                            }
                        }
                    }
                    // Cleared the same way as in the other overloads once the list has been read.
                    System.Web.HttpContext.Current.Session[strKey] = null;
                }
            }
        }

        /// <summary>
        /// 保存编辑器文件
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="intContentId"></param>
        /// <param name="AdminId"></param>
        public void SaveEditorUpLoadFile(string strKey, int intNodeId, int intContentId, int AdminId, AttributeType.EnumElement Type)
        {
            string strResult = "";
            string strRootPath = Config.Util.GetMapPath("/");
            if (strKey != "")
            {
                if ((System.Web.HttpContext.Current.Session[strKey] != null))
                {
                    strResult = System.Web.HttpContext.Current.Session[strKey].ToString();
                    if (strResult != "")
                    {
                        string[] StrArray = strResult.Split('|');
                        for (int i = 0; i < StrArray.Length; i++)
                        {
                            ContentUpFileInfo item = new ContentUpFileInfo();
                            // Entries are physical paths, handled as in the first overload.
                            string filePath = StrArray[i];
                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.FileInfo fileinfo = new System.IO.FileInfo(filePath);
                                item.FileSize = fileinfo.Length / 1024;
                                string fileRoot = "";
                                fileRoot = filePath.Replace(strRootPath, "");
                                fileRoot = fileRoot.Replace("\\", "/");
                                item.FileRoot = "/" + fileRoot;
                                string ext = ""; ;
                                if (fileRoot.IndexOf(".") > 0)
                                {
                                    ext = fileRoot.Substring(fileRoot.LastIndexOf(".") + 1).ToLower(); ;
                                }
                                // The kind comes from the caller's Type instead of the extension,
                                // so here the extension only fills Category.
                                item.AttributeID = (int)Type;
                                item.ContentId = intContentId;
                                item.NodeID = intNodeId;
                                item.Category = ext;
                                item.AddTime = DateTime.Now;
                                item.AddUserId = AdminId;
                                this.Save(item);
                            }
                        }
                    }
                    System.Web.HttpContext.Current.Session[strKey] = null;
                }
            }
        }
        /// <summary>
        /// 保存编辑器文件
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="AdminId"></param>
        public void SaveEditorUpLoadFile(string strKey,int AdminId, AttributeType.EnumElement Type)
        {
            string strResult = "";
            string strRootPath = Config.Util.GetMapPath("/");
            if (strKey != "")
            {
                if ((System.Web.HttpContext.Current.Session[strKey] != null))
                {
                    strResult = System.Web.HttpContext.Current.Session[strKey].ToString();
                    if (strResult != "")
                    {
                        string[] StrArray = strResult.Split('|');
                        for (int i = 0; i < StrArray.Length; i++)
                        {
                            ContentUpFileInfo item = new ContentUpFileInfo();
                            // Entries are physical paths, turned into web paths in the same way as
                            // the first overload.
                            string filePath = StrArray[i];
                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.FileInfo fileinfo = new System.IO.FileInfo(filePath);
                                item.FileSize = fileinfo.Length / 1024;
                                string fileRoot = "";
                                fileRoot = filePath.Replace(strRootPath, "");
                                fileRoot = fileRoot.Replace("\\", "/");
                                item.FileRoot = "/" + fileRoot;
                                string ext = ""; ;
                                if (fileRoot.IndexOf(".") > 0)
                                {
                                    ext = fileRoot.Substring(fileRoot.LastIndexOf(".") + 1).ToLower(); ;
                                }
                                // Only kind, category, time and user are set; ContentId and NodeID
                                // are not assigned here, so they keep whatever values a new
                                // ContentUpFileInfo starts with.
                                item.AttributeID = (int)Type;                                
                                item.Category = ext;                                
                                item.AddTime = DateTime.Now;
                                item.AddUserId = AdminId;
                                this.Save(item);
                            }
                        }
                    }
                    // Cleared after the loop, so each list of uploads is recorded at most once.
                    System.Web.HttpContext.Current.Session[strKey] = null;
                }
            }
        }
}
}
