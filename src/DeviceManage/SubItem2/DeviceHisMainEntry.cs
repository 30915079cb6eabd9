/*
 * Summary history row for a press, holding name, range, operator and time, each stored exactly as
 * set with no checks.
 */
namespace Entry.DeviceManage.SubItem2
{
    public class DeviceHisMainEntry
    {
        private string _pressname;
        /// <summary>
        /// 压力机名称
        /// </summary>
        public string PressName
        {
            get { return _pressname; }
            set { _pressname = value; }
        }
        private int? _pressmeasure;
        /// <summary>
        /// 压力值
        /// </summary>
        public int? PressMeasure
        {
            get { return _pressmeasure; }
            set { _pressmeasure = value; }
        }
        private string _operator;
        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        /// <summary>
        /// Operation time is a string here, unlike the DateTime in the detail history entries, so
        /// its format and sort order depend on whoever fills it.
        /// </summary>
        private string _operationdate;
        /// <summary>
        /// 操作时间
        /// </summary>
        public string OperationDate
        {
            get { return _operationdate; }
            set { _operationdate = value; }
        }

    }
}
