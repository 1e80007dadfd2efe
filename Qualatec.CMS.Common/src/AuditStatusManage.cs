/*
 * Supplies fixed lookup tables that map integer or string codes to Chinese display labels for CMS
 * audit and info statuses, link types, publish types, node types, upload-file types, field-input
 * pickers and publish states. Each lookup method builds a new collection on every call: a
 * List<StatusInfo> of value/label pairs, or a Dictionary keyed by the code. The GetValue helpers
 * look a code up in that dictionary and return an empty string when it is absent. Nothing is
 * cached or shared between calls, so a caller can change a returned collection without affecting
 * later calls. Several enums declare alias members that share a numeric value with another member.
 */
using System.Collections.Generic;
namespace Qualatec.CMS.Common
{
    /// <summary>
    /// 审核状态
    /// </summary>
    public class AuditStatusManage
    {
        /// <summary>
        /// 获取审核类型
        /// </summary>
        /// <returns></returns>
        public static List<StatusInfo> GetAll()
        {
            // The list is rebuilt on each call and holds codes 4, 5, 6 and 7 in that order. These
            // are the same numbers InfoStatusManage uses for its codes 4 to 7, but the labels here
            // are different.
            List<StatusInfo> listUnit = new List<StatusInfo>();
            // One variable is reassigned before each Add, but every entry is a new StatusInfo, so
            // the list holds four distinct objects rather than four references to one object.
            StatusInfo info = null;

            info = new StatusInfo();
            info.DisplayText = "不通过";
            info.Value = 4;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "暂不处理";
            info.Value = 5;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "通过但暂不发布";
            info.Value = 6;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "通过并不发布";
            info.Value = 7;
            listUnit.Add(info);


            return listUnit;
        }

        /// <summary>
        /// 获取审核类型
        /// </summary>
        /// <returns></returns>
        public static List<StatusInfo> AuditAndPublish()
        {
            // This list is a three-entry subset with codes 4, 5 and 6. Here code 6 carries a plain
            // pass label, and code 7 is left out entirely.
            List<StatusInfo> listUnit = new List<StatusInfo>();
            StatusInfo info = null;

            info = new StatusInfo();
            info.DisplayText = "不通过";
            info.Value = 4;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "暂不处理";
            info.Value = 5;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "通过";
            info.Value = 6;
            listUnit.Add(info);

            return listUnit;
        }

        /// <summary>
        /// 获取权限审核
        /// </summary>
        /// <returns></returns>
        public static List<StatusInfo> AuditLimit()
        {
            // This list holds codes 4, 5 and 7 and skips 6. Code 7 has the same label it has in
            // GetAll.
            List<StatusInfo> listUnit = new List<StatusInfo>();
            StatusInfo info = null;

            info = new StatusInfo();
            info.DisplayText = "不通过";
            info.Value = 4;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "暂不处理";
            info.Value = 5;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "通过并不发布";
            info.Value = 7;
            listUnit.Add(info);

            return listUnit;
        }
    }


    /// <summary>
    /// 状态类封装
    /// </summary>
    public class StatusInfo
    {
        /// <summary>
        /// These defaults mean a StatusInfo whose properties were never set reports Value 0 and a
        /// non-null DisplayText.
        /// </summary>
        private int m_intValue = 0;
        private string m_strDisplayText = "";

        public int Value
        {
            get { return m_intValue; }
            set { m_intValue = value; }
        }

        public string DisplayText
        {
            get { return m_strDisplayText; }
            set { m_strDisplayText = value; }
        }
    }


    /// <summary>
    /// 链接式类型
    /// </summary>
    public class LinkType
    {
        /// <summary>
        /// 枚举
        /// </summary>
        public enum EnumElement
        {
            /// <summary>
            /// 虚链接
            /// </summary>
            VirtualLink = 0,            
            /// <summary>
            /// 实链接
            /// </summary>
            RealLink = 1,
            /// <summary>
            /// 索引链接
            /// </summary>
            IndexLink = 2,
            /// <summary>
            /// 外链接
            /// </summary>
            OutLink = 3
        }

        /// <summary>
        /// Keys 0 to 3 equal the numeric values of EnumElement. For example,
        /// (int)LinkType.EnumElement.OutLink is 3 and maps to the OutLink label in this dictionary.
        /// </summary>
        public static Dictionary<int, string> GetAll()
        {
            Dictionary<int, string> dic = new Dictionary<int, string> {
                {0,"虚链接"},
                {1,"实链接"},
                {2,"索引链接"},
                {3,"外链接"}
            };
            return dic;
        }

        public static string GetValue(int key)
        {
            // GetAll builds two separate dictionaries here, one for the ContainsKey test and one
            // for the lookup. Any code outside 0 to 3, such as 4 or -1, returns the empty default.
            string strReturn = "";
            if (GetAll().ContainsKey(key))
            {
                return GetAll()[key];
            }

            return strReturn;
        }

    }

    /// <summary>
    /// 内容页发布类型类型
    /// </summary>
    public class ContentPubType
    {
        /// <summary>
        /// 枚举
        /// </summary>
        public enum EnumElement
        {
            /// <summary>
            /// 静态发布
            /// </summary>
            StaticPub = 1,
            /// <summary>
            /// 动态发布
            /// </summary>
            DynamicPub = 2,
            /// <summary>
            /// 不对外发布
            /// </summary>
            NotOutPub = 3,
            /// <summary>
            /// 内容推荐结点：不对外发布，发布任务跳过它
            /// </summary>
            内容推荐 = NotOutPub
        }

        /// <summary>
        /// 手动发布：不对外发布的结点，移入的内容不自动发布
        /// </summary>
        public const int ManualPub = (int)EnumElement.NotOutPub;

        /// <summary>
        /// Keys 1 to 3 match EnumElement. The alias 内容推荐 and the constant ManualPub both equal 3,
        /// so looking up either one returns the NotOutPub label rather than a label of its own.
        /// </summary>
        public static Dictionary<int, string> GetAll()
        {
            Dictionary<int, string> dic = new Dictionary<int, string> {
                {1,"静态发布"},
                {2,"动态发布"},
                {3,"不对外发布"}
            };
            return dic;
        }

        public static string GetValue(int key)
        {
            // An unknown code, such as 0, returns the empty default; only 1 to 3 are present.
            string strReturn = "";
            if (GetAll().ContainsKey(key))
            {
                return GetAll()[key];
            }

            return strReturn;
        }
    }
    /// <summary>
    /// 节点类型类型
    /// </summary>
    public class NodeType
    {
        /// <summary>
        /// 枚举
        /// </summary>
        public enum EnumElement
        {
            /// <summary>
            /// 真实节点
            /// </summary>
            TrueNode = 1,
            /// <summary>
            /// 虚拟节点
            /// </summary>
            VirualNode = 2
        }
    }


    #region 字段录入类型picker
    /// <summary>
    /// 字段录入扩展类型
    /// </summary>
    public class FieldInputPickerType
    {
        /// <summary>
        /// These fields are public, static and not readonly, and GetAll reads them each time it
        /// runs. Reassigning one of them therefore changes the keys that later GetAll and GetValue
        /// calls use.
        /// </summary>
        public static string ColorPicker = "color";
        public static string DatePicker = "date";
        public static string ImgPicker = "upload_img";
        public static string AttachPicker = "upload_attach";
        public static string NonePicker = "none";

        public static Dictionary<string, string> GetAll()
        {
            // The entries are added through a collection initializer. If two picker fields held
            // the same string, Add would throw ArgumentException when the dictionary is built.
            Dictionary<string, string> dic = new Dictionary<string, string> {
                {NonePicker,"无"},
                {ColorPicker,"颜色"},
                {DatePicker,"时间"},
                {ImgPicker,"图片录入"},
                {AttachPicker,"附件录入"}
            };
            return dic;
        }

        public static string GetValue(string key)
        {
            string strReturn = "";
            // Dictionary.ContainsKey throws ArgumentNullException for a null key, so
            // GetValue(null) throws instead of returning the empty default.
            if (GetAll().ContainsKey(key))
            {
                return GetAll()[key];
            }

            return strReturn;
        }
    }


    #endregion

    /// <summary>
    /// 附件类型
    /// </summary>
    public class AttributeType
    {
        /// <summary>
        /// 枚举
        /// </summary>
        public enum EnumElement
        {
            /// <summary>
            /// 图片
            /// </summary>
            Pic =1,
            /// <summary>
            /// 附件
            /// </summary>
            Attr =2,
            /// <summary>
            /// 广告
            /// </summary>
            Ads =3,
            /// <summary>
            /// 广告插件上传的文件
            /// </summary>
            Plugin_Advertisement = Ads
        }

        /// <summary>
        /// 内容发布状态（PubStatus 列）
        /// </summary>
        public enum EnumPublishStatus
        {
            /// <summary>
            /// These numbers are the same as UnPublish (0) and Publish (1) in
            /// PubStatus.EnumElement.
            /// </summary>
            Not_published = 0,
            Published = 1
        }

        /// <summary>
        /// 内容类型（[Type] 列）
        /// </summary>
        public enum EnumContentType
        {
            /// <summary>
            /// 实链接：内容本身
            /// </summary>
            Content = 1
        }

        /// <summary>
        /// 上传文件属性（AttributeID 列）
        /// </summary>
        public enum EnumContentUpFileAttribute
        {
            /// <summary>
            /// Image takes the numeric value of EnumElement.Pic. So
            /// (int)EnumContentUpFileAttribute.Image is 1, and AttributeType.GetValue(1) returns
            /// the picture label.
            /// </summary>
            Image = EnumElement.Pic
        }
        public static Dictionary<int, string> GetAll()
        {
            // Keys 1 to 3 match EnumElement. Plugin_Advertisement equals Ads (3), so it has no
            // separate entry and resolves to the advertisement label.
            Dictionary<int, string> dic = new Dictionary<int, string> {
                {1,"图片"},
                {2,"附件"},
                {3,"广告"}
            };
            return dic;
        }

        public static string GetValue(int key)
        {
            string strReturn = "";
            if (GetAll().ContainsKey(key))
            {
                return GetAll()[key];
            }

            return strReturn;
        }
    }

    /// <summary>
    /// 信息状态管理
    /// </summary>
    public class InfoStatusManage
    {       
        /// <summary>
        /// 获取信息状态
        /// </summary>
        /// <returns></returns>
        public static List<StatusInfo> GetAll()
        {
            // Codes run from 1 to 7 in ascending order. GetInfoStatusDisplayText searches this
            // list by Value.
            List<StatusInfo> listUnit = new List<StatusInfo>();
            StatusInfo info = null;

            info = new StatusInfo();
            info.DisplayText = "屏蔽";
            info.Value = 1;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "删除";
            info.Value = 2;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "屏蔽列表显示";
            info.Value = 3;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "审核未通过";
            info.Value = 4;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "信息未审核";
            info.Value = 5;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "未发布";
            info.Value = 6;
            listUnit.Add(info);

            info = new StatusInfo();
            info.DisplayText = "已发布";
            info.Value = 7;
            listUnit.Add(info);


            return listUnit;
        }

        /// <summary>
        /// 根据ID显示相应状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetInfoStatusDisplayText(int id)
        {
            string strReturn = "";

            List<StatusInfo> list = GetAll();
            // List.Find returns the first entry whose Value equals id, or null if none does. For
            // example, id 6 yields that entry's label, while 0 or 8 finds nothing and leaves
            // strReturn empty.
            StatusInfo info = list.Find(delegate(StatusInfo info1) { return info1.Value == id; });

            if (info != null)
            {
                strReturn = info.DisplayText;
            }

            return strReturn;
        }
    }

    /// <summary>
    /// 发布状态
    /// </summary>
    public class PubStatus
    {
        /// <summary>
        /// 枚举
        /// </summary>
        public enum EnumElement
        {
            /// <summary>
            /// 未发布
            /// </summary>
            UnPublish = 0,
            /// <summary>
            /// 已发布
            /// </summary>
            Publish = 1,
            /// <summary>
            /// 删除
            /// </summary>
            Delete = -1,
            /// <summary>
            /// 已发布
            /// </summary>
            发布 = Publish,
            /// <summary>
            /// 发布 and 已 are extra names for Publish (1), and 拒绝 and 未 are extra names for UnPublish
            /// (0). Because several names share one value, Enum.ToString or Enum.GetName on 1 or 0
            /// may return any of them, so compare the numeric values rather than the names.
            /// </summary>
            已 = Publish,
            /// <summary>
            /// 未发布（发布任务中"1:发布，0:拒绝"）
            /// </summary>
            拒绝 = UnPublish,
            未 = UnPublish
        }

        public static Dictionary<int, string> GetAll()
        {
            // This is the only table in this group with a negative key. Both -1 and the enum's
            // Delete member map to the delete label, and 0 maps to a pending-publish label.
            Dictionary<int, string> dic = new Dictionary<int, string> {
                {-1,"删除"},
                {1,"已发布"},
                {0,"待发布"}
            };
            return dic;
        }

        public static string GetValue(int key)
        {
            string strReturn = "";
            if (GetAll().ContainsKey(key))
            {
                return GetAll()[key];
            }

            return strReturn;
        }
    }
}
