/*
 * Holds the parameters for one automatic collection run: a test serial ID, a user code, the
 * collecting device type and a total specimen count. Each value sits in a plain private field
 * behind a get/set property, with no checks and no change notification. DevTypeCode is usable
 * unqualified because of the static using of DeviceOtherEntry.
 */
using static Entry.DeviceManage.SubItem2.DeviceOtherEntry;
namespace Entry.AutoCollection
{
    public class SetParaBaseEntry
    {
        #region 字段
       
        private string _testSerialID;//试验编号
        private string _userCode;//用户编码
        private DevTypeCode _collDevType;//采集设备类型
        /// <summary>
        /// No range check is made, so zero or a negative count is stored exactly as given.
        /// </summary>
        private int _specTotNum;//规格总根数
        
        #endregion
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testSerialID; }
            set { _testSerialID = value; }
        }
        /// <summary>
        /// 用户编码
        /// </summary>
        public string UserCode
        {
            get { return _userCode; }
            set { _userCode = value; }
        }

        /// <summary>
        /// 采集设备类型
        /// </summary>
        public DevTypeCode CollDevType
        {
            get { return _collDevType; }
            set { _collDevType = value; }
        }
        /// <summary>
        /// 规格总根数
        /// </summary>
        public int SpecTotNum
        {
            get { return _specTotNum; }
            set { _specTotNum = value; }
        }

    }
}
