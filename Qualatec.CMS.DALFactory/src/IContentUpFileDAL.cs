/*
 * Contract that DataAccess.CreateContentUpFileDAL casts to. Beyond the shared record operations,
 * it looks a record up by its FileRoot string and deletes records in bulk, either by a string of
 * content ids or by a node id.
 */
using System.Collections.Generic;
using Qualatec.Base;
using Qualatec.CMS.Model;

namespace Qualatec.CMS.DALFactory
{
    public interface IContentUpFileDAL
    {
        #region 用户基本操作
        EnumSubmitResult Save(ContentUpFileInfo info);
        ContentUpFileInfo GetInfoById(int id);
        EnumSubmitResult DeleteInfoById(int id);
        EnumSubmitResult DeleteInfoByIds(string ids);
        List<ContentUpFileInfo> GetListByCondition(int topn, string condition, string orderby);
        List<ContentUpFileInfo> GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
        #endregion

        #region 自定义方法
        ContentUpFileInfo GetInfoByFileRoot(string FileRoot);
        EnumSubmitResult DeleteInfoByContentIds(string ContentIds);
        EnumSubmitResult DeleteInfoByNodeId(int NodeId);
        #endregion
    }
}
