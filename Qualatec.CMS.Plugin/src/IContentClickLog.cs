using System.Data;
namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// Records content views and lists the recorded clicks.
    /// </summary>
    public interface IContentClickLog
    {
        /// <summary>
        /// Save(int) 和 Save(int,bool) 区别是当指定为false的时候,将会跳过cookies的验证过程
        /// </summary>
        /// <param name="intID">内容ID</param>
        /// <returns></returns>
        bool Save(int intID);
        /// <summary>
        /// Save(int) 和 Save(int,bool) 区别是当指定为false的时候,将会跳过cookies的验证过程
        /// </summary>
        /// <param name="intID">内容ID</param>
        /// <param name="blnIsCheckValidity">指定为false的时候 有效期为1秒钟,此时起到一个浏览计数器的功能,否则走cookies验证功能</param>
        /// <returns></returns>
        bool Save(int intID, bool blnIsCheckValidity);

        /// <summary>
        /// 根据条件获得数据列表(支持分页)
        /// </summary>
        /// <param name="pageNumber">当前页码</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="condition">指定条件</param>
        /// <param name="orderby">指定排序</param>
        /// <param name="recordCount">总记录数，一般给分页使用,有分页的时候才返回正确的数值,无分页使用GetList或GetListByCondition即可</param>
        /// <returns></returns>
        DataSet GetListByPager(int pageNumber, int pageSize, string condition, string orderby, out int recordCount);
    }
}
