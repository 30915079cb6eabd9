/*
 * Stores a serial number and three time-and-value pairs in nullable fields. Each field is exposed
 * through a plain property and a P-prefixed property that read and write the same field. None of
 * these setters raises a change notification, unlike the other detail entries. CheckNull reports
 * whether all three pairs are empty.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050901DetailEntry4 : BaseEntry
    {
        /// <summary>
        /// Every field is nullable, so an unset reading stays null rather than taking a default
        /// such as zero or a minimum date; CheckNull depends on this.
        /// </summary>
        private int? _absoserial;
        private DateTime? _waterabsotime1;
        private decimal? _waterabso1;
        private DateTime? _waterabsotime2;
        private decimal? _waterabso2;
        private DateTime? _waterabsotime3;
        private decimal? _waterabso3;

        /// <summary>
        /// The parameterless constructor leaves every field null.
        /// </summary>
        public Test050901DetailEntry4()
        { }

        /// <summary>
        /// 吸水率加载顺序号    ORACLE:number(10), C#:int
        /// </summary>
        public int? AbsoSerial
        {
            get { return _absoserial; }
            set { _absoserial = value; }
        }
        /// <summary>
        /// 吸水率加载时间1    ORACLE:DATE, C#:DateTime
        /// </summary>
        public DateTime? WaterAbsoTime1
        {
            // Times and values are set separately, and nothing here checks that a value has a
            // matching time or that the times are in any order.
            get { return _waterabsotime1; }
            set { _waterabsotime1 = value; }
        }
        /// <summary>
        /// 吸水率(%)1    ORACLE:number(8,2), C#:decimal
        /// </summary>
        public decimal? WaterAbso1
        {
            get { return _waterabso1; }
            set { _waterabso1 = value; }
        }
        /// <summary>
        /// 吸水率加载时间2    ORACLE:DATE, C#:DateTime
        /// </summary>
        public DateTime? WaterAbsoTime2
        {
            get { return _waterabsotime2; }
            set { _waterabsotime2 = value; }
        }
        /// <summary>
        /// 吸水率(%)2    ORACLE:number(8,2), C#:decimal
        /// </summary>
        public decimal? WaterAbso2
        {
            get { return _waterabso2; }
            set { _waterabso2 = value; }
        }
        /// <summary>
        /// 吸水率加载时间3    ORACLE:DATE, C#:DateTime
        /// </summary>
        public DateTime? WaterAbsoTime3
        {
            get { return _waterabsotime3; }
            set { _waterabsotime3 = value; }
        }
        /// <summary>
        /// 吸水率(%)3    ORACLE:number(8,2), C#:decimal
        /// </summary>
        public decimal? WaterAbso3
        {
            get { return _waterabso3; }
            set { _waterabso3 = value; }
        }

        /// <summary>
        /// 吸水率加载顺序号    ORACLE:number(10), C#:int
        /// </summary>
        public int? PAbsoSerial
        {
            // Writing through a P-prefixed property is the same as writing through its plain twin:
            // the same field is changed and no notification is raised.
            get { return _absoserial; }
            set { _absoserial = value; }
        }
        /// <summary>
        /// 吸水率加载时间1    ORACLE:DATE, C#:DateTime
        /// </summary>
        public DateTime? PWaterAbsoTime1
        {
            get { return _waterabsotime1; }
            set { _waterabsotime1 = value; }
        }
        /// <summary>
        /// 吸水率(%)1    ORACLE:number(8,2), C#:decimal
        /// </summary>
        public decimal? PWaterAbso1
        {
            get { return _waterabso1; }
            set { _waterabso1 = value; }
        }
        /// <summary>
        /// 吸水率加载时间2    ORACLE:DATE, C#:DateTime
        /// </summary>
        public DateTime? PWaterAbsoTime2
        {
            get { return _waterabsotime2; }
            set { _waterabsotime2 = value; }
        }
        /// <summary>
        /// 吸水率(%)2    ORACLE:number(8,2), C#:decimal
        /// </summary>
        public decimal? PWaterAbso2
        {
            get { return _waterabso2; }
            set { _waterabso2 = value; }
        }
        /// <summary>
        /// 吸水率加载时间3    ORACLE:DATE, C#:DateTime
        /// </summary>
        public DateTime? PWaterAbsoTime3
        {
            get { return _waterabsotime3; }
            set { _waterabsotime3 = value; }
        }
        /// <summary>
        /// 吸水率(%)3    ORACLE:number(8,2), C#:decimal
        /// </summary>
        public decimal? PWaterAbso3
        {
            get { return _waterabso3; }
            set { _waterabso3 = value; }
        }
        /// <summary>
        /// 是否为空
        /// </summary>
        /// <returns>是否为空</returns>
        public bool CheckNull()
        {
            // Returns true only when all six time and value fields are null, and any one set field
            // makes the record non-empty. AbsoSerial is not checked, so a record holding only a
            // serial number still counts as empty. The P properties read the same fields as the
            // plain ones.
            if (PWaterAbsoTime1 == null
                && PWaterAbso1 == null
                && PWaterAbsoTime2 == null
                && PWaterAbso2 == null
                && PWaterAbsoTime3 == null
                && PWaterAbso3 == null
                )
            {
                return true;
            }
            return false;
        }
    }
}
