using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    /// <summary>
    /// Validation categories; the numeric values are explicit, so keep them when adding members.
    /// </summary>
    public enum enmFormControlValidationType
    {
        /// <summary>
        /// 不指定型態,任意文字
        /// </summary>
        Any = 0,
        /// <summary>
        /// 數字
        /// </summary>
        N = 1,
        /// <summary>
        /// 中文
        /// </summary>
        CN = 2,
        /// <summary>
        /// Email
        /// </summary>
        Email = 3,
        /// <summary>
        /// 密碼（不接受中文）
        /// </summary>
        EnKong = 4,
        /// <summary>
        /// 文數字（無符號）
        /// </summary>
        Valid = 5,
        /// <summary>
        /// 檢查超連結
        /// </summary>
        Http = 6
    }

    
}
