/*
 * Text box that gives trimmed and quote-doubled views of its text. At render time it adds default
 * focus and blur styling, and it sets a pixel width chosen from ControlValueType. The value type
 * defaults to String and only affects rendering; nothing here checks the entered text against it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Qualatec.Base.Control
{
    /// <summary>
    /// 文字方塊控制項
    /// </summary>
    public class TextBox : System.Web.UI.WebControls.TextBox
    {
        /// <summary>
        /// Defaults to String, so a box whose type and width are never set renders 346 pixels wide.
        /// </summary>
        private EnumValueType m_enmValueType = EnumValueType.String;

        /// <summary>
        /// 文字方塊值的資料型態
        /// </summary>
        public EnumValueType ControlValueType
        {
            get { return m_enmValueType; }
            set { m_enmValueType = value; }
        }

        public TextBox()
        {
        }

        /// <summary>
        /// 文字去空格
        /// </summary>
        public string TextTrim
        {
            get { return this.Text.Trim(); }
        }

        /// <summary>
        /// 作為Server.Execute用,需將字串的單引號轉兩個單引號
        /// </summary>
        public string TextFilterSQL
        {
            get
            {
                // Trims first, then turns each single quote into two: " O'Neil " yields "O''Neil".
                return this.TextTrim.Replace("'", "''");
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {

            // The default class and handlers are added only when CssClass is empty; setting any
            // CssClass also drops the focus and blur class swap.
            if (this.CssClass == "")
            {
                this.Attributes.Add("class", "txtBlur");
                this.Attributes.Add("onfocus", "this.className=\"control_focus\"");
                this.Attributes.Add("onblur", "this.className=\"control_blur\"");
            }
            // A zero width means none was set, so an explicit width is kept. Int with no width
            // renders at 40 pixels; types with no case here (None, DateTime, Time) stay unsized.
            if (this.Width.Value == 0)
            {
                switch (m_enmValueType)
                {
                    case EnumValueType.Date:
                        this.Width = 63;
                        break;
                    case EnumValueType.String:
                        this.Width = 346;
                        break;
                    case EnumValueType.Decimal:
                        this.Width = 50;
                        break;
                    case EnumValueType.Int:
                        this.Width = 40;
                        break;
                    case EnumValueType.Search:
                        this.Width = 100;
                        break;
                    case EnumValueType.PostalCode:
                        this.Width = 45;
                        break;
                    case EnumValueType.Tel:
                        this.Width = 80;
                        break;
                }
            }
            base.Render(writer);
        }
    }
}
