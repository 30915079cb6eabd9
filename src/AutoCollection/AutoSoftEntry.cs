/*
 * Holds one softening-point collection record: a test serial, a specimen serial and a specimen
 * code, plus a list of detail rows. Construction runs InitDetail, which fills DataList with two
 * detail rows numbered 1 and 2 through SofteningSerial and copies the three header values into
 * each.
 */
using System.Collections.Generic;

namespace Entry.AutoCollection
{
    /// <summary>
    /// 自动采集_软化点 实体类
    /// </summary>
    public class AutoSoftEntry
    {
        #region 构造

        /// <summary>
        /// Runs InitDetail, so DataList is never null on a new instance and always starts with two
        /// rows.
        /// </summary>
        public AutoSoftEntry()
        {
            //初始化明细
            InitDetail();
        }

        /// <summary>
        /// 初始化明细
        /// </summary>
        private void InitDetail()
        {
            AutoSoftDetailEntry t = null;
            List<AutoSoftDetailEntry> list = new List<AutoSoftDetailEntry>();
            for (int i = 1; i <= 2; i++)
            {
                t = new AutoSoftDetailEntry();
                // These are copied once, while the header still holds its defaults (null, 0,
                // null); later changes to the header's properties do not reach these rows.
                t.TestSerialID = this.TestSerialID;
                t.SpecSerialID = this.SpecSerialID;
                t.SpecCode = this.SpecCode;
                t.SofteningSerial = i;

                list.Add(t);
            }
            // The whole list is assigned at once, replacing any earlier reference.
            DataList = list;
        }

        #endregion

        #region 属性
        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testSerialID;
        public string TestSerialID
        {
            get { return _testSerialID; }
            set { _testSerialID = value; }
        }
        /// <summary>
        /// 试样流水码
        /// </summary>
        private int _specSerialID;
        public int SpecSerialID
        {
            get { return _specSerialID; }
            set { _specSerialID = value; }
        }
        /// <summary>
        /// 试样编号
        /// </summary>
        private string _specCode;
        public string SpecCode
        {
            get { return _specCode; }
            set { _specCode = value; }
        }
        /// <summary>
        /// 相关引用
        /// </summary>
        private List<AutoSoftDetailEntry> _list;
        public List<AutoSoftDetailEntry> DataList { get { return _list; } set { _list = value; } }
        #endregion
    }
}
