using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    /// <summary>
    /// Declared value type of a text box; TextBox uses it to choose a default width.
    /// </summary>
    public enum EnumValueType
    {
        None, //無法判斷型態
        String, //文字
        Int,    //整數
        Decimal,//小數
        DateTime,  //日期
        Date,  //日期
        Time, //時間
        Search,
        Tel,
        PostalCode
    }

    
}
