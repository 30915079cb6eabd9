/*
 * Holds the detail rows of one test together with a shared correction-coefficient table and two
 * callbacks supplied by the caller. Setting PSpecSize stores the size, asks the caller to rebuild
 * its columns through SetCols and then pushes the size into every row, while SpecSize only stores
 * it. AddNewRow builds default rows that share this object's RefreshData callback and coefficient
 * table. Those rows report messages back through SetMsg, which stores the text in OverProofInfo
 * and refreshes. The callbacks are not serialized, so a deserialized instance has none until they
 * are assigned again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test051701Entry : BaseEntry
    {
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Action RefreshData;

        /// <summary>
        /// 设置列数
        /// </summary>
        [NonSerialized]
        public Action SetCols;

        /// <summary>
        /// 试验结果修正系数
        /// </summary>
        private Hashtable _cmprStrthCorrectCoef;

        /// <summary>
        /// 试验结果修正系数
        /// </summary>
        public Hashtable CmprStrthCorrectCoef
        {
            get { return _cmprStrthCorrectCoef; }
            set { _cmprStrthCorrectCoef = value; }
        }

        /// <summary>
        /// 试件尺寸名称
        /// </summary>
        private string _specsize;

        private string _testserialid;
        /// <summary>
        /// 试验编号主键
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 试件尺寸名称
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            set
            {
                _specsize = value;
            }
        }

        /// <summary>
        /// 试验编号序号主键
        /// </summary>
        public string PTestSerialID
        {
            // Reads and writes the same field as TestSerialID.
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 试件尺寸名称
        /// </summary>
        public string PSpecSize
        {
            get { return _specsize; }
            set
            {
                _specsize = value;

                // SetCols runs before the rows receive the new size, and it is skipped when no
                // callback was given.
                if (SetCols != null)
                {
                    SetCols();
                }

                // Rows receive the value through their PSpecSize, not their SpecSize.
                foreach (var item in DataList)
                {
                    item.PSpecSize = PSpecSize;
                }
            }
        }

        /// <summary>
        /// 明细集合
        /// </summary>
        private List<Test051701DetailEntry> dataList;

        /// <summary>
        /// 检测明细集合
        /// </summary>
        public List<Test051701DetailEntry> DataList
        {
            get { return dataList; }
            set { dataList = value; }
        }

        public Test051701Entry()
        {
            dataList = new List<Test051701DetailEntry>();
        }
        public Test051701Entry(Action refreshData, Action setCols)
            : this()
        {
            this.RefreshData = refreshData;
            this.SetCols = setCols;
        }


        /// <summary>
        /// 值改变
        /// </summary>
        private void OnValueChanged()
        {
            SetValue2();
            RefreshData();
        }


        private void SetValue2()
        {
            int i = 0;
            while (i < dataList.Count)
            {
                i++;
            }

        }


        /// <summary>
        /// 检查实例是否为空
        /// </summary>
        public bool IsNullObject(Test051701DetailEntry obj)
        {
            Type type = obj.GetType();
            if (string.IsNullOrEmpty(obj.PProjPos) && obj.PL1_1 == null && obj.PL1_2 == null && obj.PL1_3 == null && obj.PL2_1 == null && obj.PL2_2 == null && obj.PL2_3 == null
                && obj.PLimitLoad1 == null && obj.PLimitLoad2 == null && obj.PLimitLoad3 == null
           )
            {
                return false;
            }
            return true;

        }


        /// <summary>
        /// 新增一条记录
        /// </summary>
        public void AddNewRow()
        {
            // Once MAX_DETAIL rows exist, the call returns without adding anything or telling the
            // caller.
            if (DataList.Count >= MAX_DETAIL)
            {
                return;
            }
            Test051701DetailEntry newData = new Test051701DetailEntry();
            // Numbering follows the order of adding: a list of two rows gives the new row group 3,
            // and existing rows are never renumbered here.
            newData.SpecGroupID = (DataList.Count + 1);
            newData.SpecTestDate = System.DateTime.Now.Date;
            newData.FormDate = (System.DateTime.Now.Date).AddDays(-28); //默认为当前日期的前28天
            newData.Age = 28;//默认为28天
            newData.SpecSize = SpecSize;
            newData.SetDetailData();
            // Subscribing here routes each row's message to this object's SetMsg.
            newData.SetMsg += new Test051701EntryShowMessage(this.SetMsg);
            newData.RefreshData = RefreshData;
            // Every new row gets the same Hashtable instance, so assigning a different table to
            // CmprStrthCorrectCoef later does not reach rows already created.
            newData.CmprStrthCorrectCoef = this.CmprStrthCorrectCoef;
            DataList.Add(newData);
        }

        /// <summary>
        /// 设置提示
        /// </summary>
        /// <param name="value">值</param>
        public void SetMsg(string value)
        {
            // RefreshData is called without a null check, so it must have been supplied through
            // the two-argument constructor before any row sends a message.
            this.OverProofInfo = value;
            RefreshData();
        }

        /// <summary>
        /// 设置参数尺寸
        /// </summary>
        /// <param name="strSize">试件尺寸</param>
        public void SetSpecSize(string strSize)
        {
            try
            {
                // Routed through PSpecSize so that both the column callback and the row update
                // run; any failure is logged and rethrown.
                PSpecSize = strSize;
            }
            catch (Exception exc)
            {
                Utlity.LogManage.GetInstance().WriteError(exc.Message + "\n" + exc.StackTrace);
                throw exc;
            }
        }
    }
}
