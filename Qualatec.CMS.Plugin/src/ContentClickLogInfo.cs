/*
 * Records one visit to a content item: its time, the visiting member, the IP and referring URL,
 * and the content id it counts toward. It is a Serializable bag of public read-write properties
 * with no checks of its own.
 */
using System;

namespace Qualatec.CMS.Plugin
{
    /// <summary>
    /// ContentClickLog 访问统计信息
    /// </summary>
    [Serializable]
    public class ContentClickLogInfo
    {

        /// <summary>
        /// Nothing in this class assigns iLogId, so it stays 0 until a caller sets it.
        /// </summary>
        int _iLogId;
        /// <summary>
        /// 点击日志编号
        /// </summary>
        public int iLogId
        {
            get { return _iLogId; }
            set { _iLogId = value; }
        }
        DateTime _dtClickTime;
        /// <summary>
        /// 点击日期
        /// </summary>
        public DateTime dtClickTime
        {
            get { return _dtClickTime; }
            set { _dtClickTime = value; }
        }
        int _iForegroundUserId;
        /// <summary>
        /// 会员编号，0表示当前访问会员没有登陆
        /// </summary>
        public int iForegroundUserId
        {
            get { return _iForegroundUserId; }
            set { _iForegroundUserId = value; }
        }
        /// <summary>
        /// nvcIP and nvcReferenceURL are unchecked strings, so they may hold null or text in any
        /// form.
        /// </summary>
        string _nvcIP;
        /// <summary>
        /// 用户IP
        /// </summary>
        public string nvcIP
        {
            get { return _nvcIP; }
            set { _nvcIP = value; }
        }
        string _nvcReferenceURL;
        /// <summary>
        /// 来源URL
        /// </summary>
        public string nvcReferenceURL
        {
            get { return _nvcReferenceURL; }
            set { _nvcReferenceURL = value; }
        }
        int _iContentID;
        /// <summary>
        /// 信息点击日志所属信息的编号
        /// </summary>
        public int iContentID
        {
            get { return _iContentID; }
            set { _iContentID = value; }
        }
    }
}
