/*
 * Holds one permission record: its own code, its parent's code, a keyword and a description, each
 * exposed as a plain get/set property marked with DataAttribute for data mapping. ParentId refers
 * to another record's code, so records can form a tree. The class is serializable, so instances
 * can be stored or passed as a whole.
 */
using System;
using Qualatec.Base;

namespace Qualatec.CMS.UserManage
{
    /// <summary>
    /// 用户权限实体类
    /// </summary>
    [Serializable]
    public class UserPermissionInfo
    {
        /// <summary>
        /// 权限编号
        /// </summary>
        private int m_intUserRightCodeId = 0;
        /// <summary>
        /// 父权限编号
        /// </summary>
        private int m_intParentId = 0;
        /// <summary>
        ///  关键字
        /// </summary>
        private string m_strKeyWord = "";
        /// <summary>
        ///  权限描述
        /// </summary>
        private string m_strDescription = "";

        /// <summary>
        /// 权限编号
        /// </summary>
        [DataAttribute(FieldType.Int)]
        public int UserRightCodeId
        {
            // Both ids start at 0 and both strings start as the empty string, so a fresh instance
            // has no null fields until a caller assigns one.
            get { return this.m_intUserRightCodeId; }
            set { this.m_intUserRightCodeId = value; }
        }

        /// <summary>
        /// 父权限编号
        /// </summary>
        [DataAttribute(FieldType.Int)]
        public int ParentId
        {
            get { return this.m_intParentId; }
            set { this.m_intParentId = value; }
        }

        /// <summary>
        ///  关键字
        /// </summary>
        [DataAttribute(FieldType.Int)]
        public string KeyWord
        {
            get { return this.m_strKeyWord; }
            set { this.m_strKeyWord = value; }

        }

        /// <summary>
        ///  权限描述
        /// </summary>
        [DataAttribute(FieldType.Int)]
        public string Description
        {
            get { return this.m_strDescription; }
            set { this.m_strDescription = value; }

        }
    }
}
