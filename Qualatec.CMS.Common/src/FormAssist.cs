/*
 * Builds HTML markup strings for form fields: text boxes, hidden fields, textareas, radio groups,
 * selects, a CKEditor rich editor and an ordered link list. Field settings arrive as Newtonsoft
 * JavaScriptObject dictionaries. AddFormElement branches on their "type" entry and copies most
 * other entries straight into attributes. Addtext and Addtextarea read only the HtmlAttributeKey
 * entries they know. The two class strings give every box the same styling and the same focus and
 * blur class switching. The ckeditor branch calls GetAdvanceControlForEditor so that its toolbar
 * is written just before the editor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Qualatec.Base.Common;
using System.Text;

namespace Qualatec.CMS.Common
{
    public class FormAssist
    {
        /// <summary>
        /// form 成员的控件样式
        /// </summary>
        private static string m_txtClassStr = " class=\"txtBlur TextBoxWidth\"   onfocus=\" this.className=&quot;control_focus TextBoxWidth&quot; \"  onblur=\"  this.className=&quot;control_blur TextBoxWidth&quot;  \" ";
        /// <summary>
        /// This variant is used only by the textarea branch of AddFormElement. In both strings the
        /// inner quotes are written as &amp;quot;, so the double-quoted onfocus and onblur
        /// attributes are not cut short; the browser turns them back into quotes for the script.
        /// </summary>
        private static string m_txtClassStr1 = " class=\"control_blur1 TextBoxWidth\"   onfocus=\" this.className=&quot;control_focus1 TextBoxWidth&quot; \"  onblur=\"  this.className=&quot;control_blur1 TextBoxWidth&quot;  \" ";
        /// <summary>
        /// 文本框
        /// </summary>
        public static string Addtext(string name,string id, string value, JavaScriptObject objTemp = null)
        {
            // The result is always one self-closed input tag. Extra attributes are added only when
            // objTemp has entries, so a null or empty objTemp gives a plain styled text box.
            StringBuilder stb = new StringBuilder();
            stb.Append(string.Format("<input ")); ;
            // The value is HTML-encoded and then double quotes are replaced with &quot;, so a
            // quote in the value cannot end the value attribute early.
            stb.Append(string.Format("   type=\"text\"  id=\"{0}\"  name=\"{1}\"  {2}  value=\"{3}\"  ", id, name, m_txtClassStr, Qualatec.Base.Common.Utils.HtmlEncode(value).Replace("\"", "&quot;")));
            if (objTemp != null && objTemp.Count > 0)
            {
                // Flags are compared as lower-cased strings, so "True", "true" and a boolean true
                // all count.
                if (objTemp.ContainsKey(HtmlAttributeKey.TextReadOnly) && objTemp[HtmlAttributeKey.TextReadOnly].ToString().ToLower() == "true")
                {
                    stb.Append("   readonly=\"readonly\" ");
                }
                if (objTemp.ContainsKey(HtmlAttributeKey.TextRequired) && objTemp[HtmlAttributeKey.TextRequired].ToString().ToLower() == "true")
                {
                    // The prompt, valuelength and valuetype entries are written only inside this
                    // required branch. Setting them without a required flag of true has no effect.
                    stb.Append(string.Format("   required=\"1\"   "));
                    if (objTemp.ContainsKey(HtmlAttributeKey.TextPrompt))
                    {
                        stb.Append(string.Format("   prompt=\"{0}\" ", objTemp[HtmlAttributeKey.TextPrompt]));
                    }
                    if (objTemp.ContainsKey(HtmlAttributeKey.TextValuelength))
                    {
                        stb.Append(string.Format("   valuelength=\"{0}\" ", objTemp[HtmlAttributeKey.TextValuelength]));
                    }
                    if (objTemp.ContainsKey(HtmlAttributeKey.TextValuetype))
                    {
                        stb.Append(string.Format("   valuetype=\"{0}\" ", objTemp[HtmlAttributeKey.TextValuetype]));
                    }
                }
            }
            stb.Append(string.Format("/>    "));
            return stb.ToString();
        }

        public static string AddFormElement(string name, string id, string value, JavaScriptObject objTemp)
        {
            // objTemp must be non-null and hold a "type" entry, because it is read at once with no
            // check. A type that is not listed below returns an empty string.
            StringBuilder stb = new StringBuilder();

            string keyName;
            JavaScriptObject objTemp1;

            switch (objTemp["type"].ToString())
            {
                case "text":
                    // No type attribute is written here. It comes from the key loop below, which
                    // copies every entry, "type" included, into the tag.
                    stb.Append(string.Format("<input ")); ;
                    stb.Append(string.Format("   id=\"{0}\"  name=\"{1}\"  {2}  value=\"{3}\"  ", id, name, m_txtClassStr, Qualatec.Base.Common.Utils.HtmlEncode(value).Replace("\"", "&quot;")));
                    foreach (string key in objTemp.Keys)
                    {
                        keyName = key;
                        // "inputpicker" is left out of the attributes because it instead selects
                        // the picker button added after the input.
                        if (  "inputpicker".Equals(keyName) )
                        {
                            continue;
                        }
                        stb.AppendFormat(" {0}=\"{1}\" ", keyName, objTemp[keyName]);
                    }
                    stb.Append(string.Format("/>    "));
                    // The four picker buttons differ only in the script function and the kind
                    // string. Colour and date call InputPicker, while img and attach call
                    // commonInputPicker. Each passes the field id so the picker knows which input
                    // to fill. Any other picker value adds no button.
                    if (objTemp.ContainsKey("inputpicker"))
                    {
                        string strPicker = objTemp["inputpicker"].ToString();
                        if (strPicker == FieldInputPickerType.ColorPicker)
                        {
                            stb.Append("<img src=\"../../App_Themes/cmsyork/images/menu_open.gif\"  class=\"Dtoolbutton\" onmouseover=\"this.className='Dtoolbutton';\" onmouseout=\"this.className='Dtoolbutton';\" onclick=\"this.className='Ctoolbutton';InputPicker(event,'color', 'document.form1', '" + id + "')\" title=\"\" vspace=\"0\" hspace=\"0\" />");
                        }
                        else if (strPicker == FieldInputPickerType.DatePicker)
                        {
                            stb.Append("<img src=\"../../App_Themes/cmsyork/images/menu_open.gif\"  class=\"Dtoolbutton\" onmouseover=\"this.className='Dtoolbutton';\" onmouseout=\"this.className='Dtoolbutton';\" onclick=\"this.className='Ctoolbutton';InputPicker(event,'date', 'document.form1', '" + id + "')\" title=\"\" vspace=\"0\" hspace=\"0\" />");
                        }
                        else if (strPicker == FieldInputPickerType.ImgPicker)
                        {
                            stb.Append("<img src=\"../../App_Themes/cmsyork/images/menu_open.gif\"  class=\"Dtoolbutton\" onmouseover=\"this.className='Dtoolbutton';\" onmouseout=\"this.className='Dtoolbutton';\" onclick=\"this.className='Ctoolbutton';commonInputPicker(event,'img', 'document.form1', '" + id + "')\" title=\"\" vspace=\"0\" hspace=\"0\" />");
                        }
                        else if (strPicker == FieldInputPickerType.AttachPicker)
                        {
                            stb.Append("<img src=\"../../App_Themes/cmsyork/images/menu_open.gif\"  class=\"Dtoolbutton\" onmouseover=\"this.className='Dtoolbutton';\" onmouseout=\"this.className='Dtoolbutton';\" onclick=\"this.className='Ctoolbutton';commonInputPicker(event,'attach', 'document.form1', '" + id + "')\" title=\"\" vspace=\"0\" hspace=\"0\" />");
                        }
                    }
                    break;
                case "textarea":
                    stb.Append(string.Format("<textarea "));
                    stb.Append(string.Format("   id=\"{0}\"  name=\"{1}\" {2} ", id, name, m_txtClassStr1));
                    // Every entry, including type="textarea", becomes an attribute. The value is
                    // encoded and placed as the element's text content.
                    foreach (string key in objTemp.Keys)
                    {
                        keyName = key;
                        stb.AppendFormat(" {0}=\"{1}\" ", keyName, objTemp[keyName]);
                    }
                    stb.Append(string.Format(">{0}</textarea>", Qualatec.Base.Common.Utils.HtmlEncode(value)));

                    break;
                case "radio":

                    if (objTemp.ContainsKey("item"))
                    {
                        // "item" holds one nested object per button, each with id, value and text
                        // entries; the outer keys themselves are not used. A button is checked
                        // only when its value string equals value exactly. The buttons share name
                        // so the browser groups them, and the span carries the field id. Without
                        // "item" nothing is written.
                        JavaScriptObject objRadio = (JavaScriptObject)objTemp["item"];
                        stb.Append("<span id=\"" + id + "\">");
                        foreach (string key in objRadio.Keys)
                        {
                            keyName = key;
                            objTemp1 = (JavaScriptObject)objRadio[keyName];
                            if (objTemp1["value"].ToString() == value)
                            {
                                stb.AppendFormat("<input id=\"{0}\" checked=\"true\" name=\"{1}\" value=\"{2}\" type=\"radio\"><label for=\"{0}\">{3}</label>", objTemp1["id"], name, objTemp1["value"], objTemp1["text"]);
                            }
                            else
                            {
                                stb.AppendFormat("<input id=\"{0}\" name=\"{1}\" value=\"{2}\" type=\"radio\"><label for=\"{0}\">{3}</label>", objTemp1["id"], name, objTemp1["value"], objTemp1["text"]);
                            }
                        }
                        stb.Append("</span> ");
                    }

                    break;
                case "select":
                    if (objTemp.ContainsKey("options"))
                    {
                        // Each option is selected when its value string equals value. For example,
                        // with value "2", options {a:{value:"1"},b:{value:"2"}} mark the second
                        // option selected. The optional "attr" object adds attributes to the
                        // select tag. Without "options" nothing is written.
                        JavaScriptObject objOptions = (JavaScriptObject)objTemp["options"];
                        stb.Append("<select name=\"" + name + "\" id=\"" + id + "\"  ");
                        if (objTemp.ContainsKey("attr"))
                        {
                            JavaScriptObject objAttr = (JavaScriptObject)objTemp["attr"];
                            foreach (string key in objAttr.Keys)
                            {
                                keyName = key;
                                stb.AppendFormat(" {0}=\"{1}\" ", keyName, objAttr[keyName]);
                            }
                        }
                        stb.Append(">");
                        foreach (string key in objOptions.Keys)
                        {
                            keyName = key;
                            objTemp1 = (JavaScriptObject)objOptions[keyName];
                            if (objTemp1["value"].ToString() == value)
                            {
                                stb.AppendFormat(" <option value=\"{0}\" selected=\"selected\">{1}</option> ", objTemp1["value"], objTemp1["text"]);
                            }
                            else
                            {
                                stb.AppendFormat(" <option value=\"{0}\">{1}</option> ", objTemp1["value"], objTemp1["text"]);
                            }
                        }
                        stb.Append("</select> ");
                    }
                    break;
                case "ckeditor":
                    // The size defaults to 700px by 350px. A width or height that
                    // TypeHelper.IsNumeric accepts, such as "800", becomes "800px". Any other
                    // value is used as given.
                    string strWidth = "700px";
                    string strHeight = "350px";
                    if (objTemp.ContainsKey("width"))
                    {
                        strWidth = objTemp["width"].ToString();
                        if (TypeHelper.IsNumeric(strWidth))
                        {
                            strWidth += "px";
                        }
                    }
                    if (objTemp.ContainsKey("height"))
                    {
                        strHeight = objTemp["height"].ToString();
                        if (TypeHelper.IsNumeric(strHeight))
                        {
                            strHeight += "px";
                        }
                    }
                    stb.Append(GetAdvanceControlForEditor(id.ToString()));
                    // The starting content travels escaped in a hidden input. The script then
                    // unescapes it into the textarea before calling ckeditor(). Setting the value
                    // first makes the editor open with that content. The jQuery $ itself must
                    // already be on the page, since only the editor and its adapter scripts are
                    // loaded here.
                    stb.AppendFormat("<input type=\"hidden\" name=\"{0}_hidden\" id=\"{0}_hidden\" value=\"{1}\" />", id, Microsoft.JScript.GlobalObject.escape(value));
                    stb.AppendFormat("<textarea    name=\"{0}\" id=\"{1}\"></textarea>\n", name, id);
                    stb.AppendLine(" <script  type=\"text/javascript\" src=\"../../js/ckeditor/ckeditor.js\" ></script>");
                    stb.AppendLine(" <script  type=\"text/javascript\" src=\"../../js/ckeditor/adapters/jquery.js\" ></script>");
                    stb.AppendLine("<script type=\"text/javascript\">");
                    // The doubled braces produce literal braces around the editor options in
                    // string.Format.
                    stb.AppendLine(string.Format("    $(\"#{0}\").val(unescape($(\"#{0}_hidden\").val()));       $(\"#{0}\").ckeditor( {{ width:\"{1}\", height:\"{2}\" }} ); ", id, strWidth, strHeight));
                    stb.AppendLine("</script>");

                    break;
                case "contentlink":
                    // Every element in this widget is keyed by name rather than id. The hidden
                    // input keeps the stored value, the list box starts empty and bindLinksData
                    // fills it once the document is ready. The buttons call page scripts to delete
                    // entries, move them up or down, and edit them.
                    stb.AppendLine(" <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">");
                    stb.AppendLine("   <tbody>");
                    stb.AppendLine("<tr>");
                    stb.AppendLine("       <td>");
                    stb.AppendLine("             <select id=\"" + name + "_Links\" name=\"" + name + "_Links\" size=\"10\"  ></select>");
                    stb.AppendLine("              <input name=\"" + name + "\" id=\"" + name + "\" type=\"hidden\" value=\"" + Qualatec.Base.Common.Utils.HtmlEncode(value).Replace("\"", "&quot;") + "\">");
                    stb.AppendLine("        </td>");
                    stb.AppendLine("        <td>");
                    stb.AppendLine("                &nbsp;<input   value=\"×\" onclick=\"del_links('" + name + "')\" type=\"button\"  class=\"button_style\"/><br/><br/>");
                    stb.AppendLine("                 &nbsp;<input   class=\"button_style\" value=\"∧\" onclick=\"moveUp_links('" + name + "')\"  type=\"button\"/><br/>");
                    stb.AppendLine("                &nbsp;<input   class=\"button_style\" value=\"∨\" onclick=\"moveDown_links('" + name + "')\"   type=\"button\"/><br/><br/>");
                    stb.AppendLine("                &nbsp;<input  class=\"button_style\" value=\"...\" onclick=\"editContentLink('" + name + "')\"  type=\"button\"/>");
                    stb.AppendLine("         </td>");
                    stb.AppendLine("          <td>");
                    stb.AppendLine("          </td>");
                    stb.AppendLine("       </tr>");
                    stb.AppendLine("    </tbody>");
                    stb.AppendLine(" </table>");
                    stb.AppendLine("<script type=\"text/javascript\">");
                    stb.AppendLine(" $(document).ready(function() {bindLinksData('" + name + "'); });" );
                    stb.AppendLine("</script>");
                    break;
                default:
                    break;
            }

            return stb.ToString();
        }
         
        /// <summary>
        /// hidden
        /// </summary>
        public static string Addhidden(string name, string id,string value)
        {
            // The value is encoded the same way as in Addtext, so quotes survive inside the
            // attribute.
            StringBuilder stb = new StringBuilder();
            stb.Append(string.Format("<input ")); ;
            stb.Append(string.Format("   type=\"hidden\"  id=\"{0}\"  name=\"{1}\"    value=\"{2}\"  ",id, name, Qualatec.Base.Common.Utils.HtmlEncode(value).Replace("\"", "&quot;")));
            stb.Append(string.Format("/>    "));
            return stb.ToString();
        }

        /// <summary>
        /// textarea
        /// </summary>
        public static string Addtextarea(string name, string id,int rows, int cols, string value, JavaScriptObject objTemp = null)
        {
            StringBuilder stb = new StringBuilder();
            stb.Append(string.Format("<textarea "));
            // Uses the same class string as Addtext, not the textarea variant that AddFormElement
            // uses.
            stb.Append(string.Format("   id=\"{0}\"  name=\"{1}\"  {2}  rows=\"{3}\" cols=\"{4}\" ",id, name, m_txtClassStr,rows,cols));
            if (objTemp != null && objTemp.Count > 0)
            {
                if (objTemp.ContainsKey(HtmlAttributeKey.TextAreaReadOnly) && objTemp[HtmlAttributeKey.TextAreaReadOnly].ToString().ToLower() == "true")
                {
                    // Read-only here also disables the box, and browsers do not submit disabled
                    // fields with the form.
                    stb.Append("   readonly=\"readonly\" disabled=\"disabled\" ");
                }
                if (objTemp.ContainsKey(HtmlAttributeKey.TextAreaRequired) && objTemp[HtmlAttributeKey.TextAreaRequired].ToString().ToLower() == "true")
                {
                    stb.Append(string.Format("   required=\"1\"   "));
                    if (objTemp.ContainsKey(HtmlAttributeKey.TextAreaPrompt))
                    {
                        stb.Append(string.Format("   prompt=\"{0}\" ", objTemp[HtmlAttributeKey.TextAreaPrompt]));
                    }
                    if (objTemp.ContainsKey(HtmlAttributeKey.TextAreaValuelength))
                    {
                        stb.Append(string.Format("   valuelength=\"{0}\" ", objTemp[HtmlAttributeKey.TextAreaValuelength]));
                    }
                    if (objTemp.ContainsKey(HtmlAttributeKey.TextAreaValuetype))
                    {
                        stb.Append(string.Format("   valuetype=\"{0}\" ", objTemp[HtmlAttributeKey.TextAreaValuetype]));
                    }
                }
            }
            stb.Append(string.Format(">{0}</textarea>", Qualatec.Base.Common.Utils.HtmlEncode(value)));
            return stb.ToString();
        }

        public static string Addradion(string name, List<JavaScriptObject> JsList)
        {
            StringBuilder stb = new StringBuilder();
            // An empty list or an empty name gives "". A null list throws on Count.
            if (JsList.Count <= 0 || TypeHelper.IsEmpty(name))
            {
                return "";
            }
            foreach (JavaScriptObject jsobj in JsList)
            {
                // Entries missing either the show-name or the value key are skipped. The label
                // text is written right after each input, with no label element.
                if (jsobj.ContainsKey(HtmlAttributeKey.RadioShowName) && jsobj.ContainsKey(HtmlAttributeKey.RadioValue))
                {
                    if (jsobj.ContainsKey(HtmlAttributeKey.Radiochecked) && jsobj[HtmlAttributeKey.Radiochecked].ToString().ToLower() == "true")
                    {
                        stb.Append(string.Format("<input type=\"radio\"  name=\"{0}\" value=\"{1}\" checked=\"checked\" />{2}", name, jsobj[HtmlAttributeKey.RadioValue].ToString(), jsobj[HtmlAttributeKey.RadioShowName].ToString()));
                    }
                    else
                    {
                        stb.Append(string.Format("<input type=\"radio\"  name=\"{0}\" value=\"{1}\"  />{2}", name, jsobj[HtmlAttributeKey.RadioValue].ToString(), jsobj[HtmlAttributeKey.RadioShowName].ToString()));
                    }
                }
                stb.Append("");
            }
            return stb.ToString();
        }



        /// <summary>
        /// The toolbar holds paste, format and simplified-to-traditional conversion buttons, plus
        /// image localising and watermark settings. strControlID is written into scripts as
        /// CKEDITOR.instances.&lt;id&gt;, so it must work as a JavaScript property name.
        /// </summary>
        public static string GetAdvanceControlForEditor(string strControlID)
        {
            string strSpace = "&nbsp;&nbsp;";
            StringBuilder stb = new StringBuilder();
            stb.Append("基本操作和设置：");
            // This format string uses only {1}, so the control id is ignored for the paste button.
            stb.AppendFormat("<input class=\"button_style\" title=\"粘贴进来(目前只支持IE内核)\" name=\"PastToControl\" onclick=\"CKEDITOR.tools.callFunction(24, this);return false;\" value=\"粘贴进来\"  type=\"button\" />{1}", strControlID, strSpace);
            stb.AppendFormat("<input class=\"button_style\" title=\"将HTML标签全部转换成P标签\" name=\"AdvanceFormatTextControl\" onclick=\"AdvanceFormatText('{0}',CKEDITOR.instances.{0}.getData());return false;\" value=\"格式化\"  type=\"button\" />{1}", strControlID, strSpace);
            stb.AppendFormat("<input class=\"button_style\" title=\"简繁转换\" name=\"S2TControl\" id=\"S2TControl\" onclick=\"return ChangeSimplifie2TraditionalFont($('#{0}').val(),'S2TControl','{0}');\" value=\"简->繁\"  type=\"button\" />{1}", strControlID, strSpace);
            stb.AppendFormat("<input name=\"chkPicLocating\" id=\"chkPicLocating\" type=\"checkbox\"  checked=\"checked\"  value=\"true\"  /> 图片是否本地化{0}", strSpace);
            stb.AppendFormat("<input name=\"chkPicWater\"    id=\"chkPicWater\"    type=\"checkbox\"  value=\"true\"   />图片是否加水印{0}", strSpace);
            // The watermark position select offers values 1 to 5, with 4 preselected. Because this
            // is a verbatim string, its line breaks and indentation go into the output unchanged.
            stb.AppendFormat(@"水印位置:
                                    <select name='chkPicWaterSelect' id='chkPicWaterSelect'>
                                        <option value='1'>左上角</option>
	                                    <option value='2'>右上角</option>
	                                    <option value='3'>左下角</option>
                                        <option value='4' selected>右下角</option>
                                        <option value='5'>居中偏下</option>
                                    </select>{0}", strSpace);
            return stb.ToString();
        }
    }
}
