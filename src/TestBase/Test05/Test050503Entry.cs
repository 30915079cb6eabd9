/*
 * Header entry for a dry-mixed masonry mortar test, holding the serial number and a list of detail
 * rows capped at DETAIL_COUNT, which is one. AddNewRow wires each new row's SetMsg to this entry,
 * so warnings raised by a row land in OverProofInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Entry.TestBase.Test05
{
    ///<summary>
    ///干混砌筑砂浆试验   GB/T 25181  Z6-06-1
    ///</summary>
    [Serializable]
    public class Test050503Entry : BaseEntry
    {
        #region 构造函数

        public Test050503Entry()
            : base()
        {
            _detailList = new List<Test050503DetailEntry>();
        }

        #endregion

        #region 私有字段

        //分组
        private string _testserialid;
        /// <summary>
        /// With a cap of one, AddNewRow adds a row only while the list is empty.
        /// </summary>
        private const int DETAIL_COUNT = 1;
        #endregion 私有字段

        private List<Test050503DetailEntry> _detailList;
        #region Database Property

        //分组
        /// <summary>
        /// 检测编号(流水号)
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        #endregion Database Property

        #region Model Property

        //分组
        /// <summary>
        /// 检测编号(流水号)
        /// </summary>
        public string PTestSerialID
        {
            // Shares _testserialid with TestSerialID; neither setter raises a change notification.
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }
        #endregion Model Property

        #region DetailEntry

        public List<Test050503DetailEntry> DetailList
        {
            get
            {
                return _detailList;
            }
            set
            {
                _detailList = value;
            }
        }

        public void AddNewRow()
        {
            if (DetailList.Count >= DETAIL_COUNT)
            {
                return;
            }
            Test050503DetailEntry addnew = new Test050503DetailEntry();
            // Subscribing here routes the row's warning text into OverProofInfo through SetMsg
            // below.
            addnew.SetMsg += SetMsg;
            DetailList.Add(addnew);
        }

        #endregion DetailEntry


        #region 设置警告信息

        /// <summary>
        /// 设置警告信息
        /// </summary>
        public void SetMsg(string value)
        {
            // Each call replaces the previous warning text rather than appending to it.
            OverProofInfo = value;
        }

        #endregion 设置警告信息
    }
}
