/*
 * Holds one test as a header with a list of detail rows, plus the static constants it needs: the
 * coefficient per road grade, the number per specimen type and the result messages. AddNewRow
 * creates rows, numbers them and copies the header's serial id and callbacks into them. It is also
 * the only place in this class that subscribes to a row's SetMsg, which routes row warnings to the
 * header's OverProofInfo. Setting TestSerialID fills rows that have none, and RemoveNullRow drops
 * rows whose CheckNull returns true.
 */
using Entry.TestBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 无侧限抗压强度
    /// </summary>
    [Serializable]
    public class Test070601Entry : BaseEntry
    {
        /// <summary>
        /// Road-grade keys for DicRoadZa, where the two Za values below are paired with them; MSG2
        /// and MSG3 state the Rd/(1-ZaCv) criterion that uses Za.
        /// </summary>
        public const string ROADGRADE_OTHERS = "其他公路";

        public const string ROADGRADE_ADVANCED = "高速公路、一级公路";

        public static readonly decimal ZA_OTHERS = 1.282M;
        public static readonly decimal ZA_ADVANCED = 1.645M;

        public const string SPECTYPE_B = "大试件";
        public const string SPECTYPE_N = "中试件";
        public const string SPECTYPE_S = "小试件";

        /// <summary>
        /// Values paired with the specimen-type keys in DicSpecTypeD.
        /// </summary>
        public const int D_B = 150;
        public const int D_N = 100;
        public const int D_S = 50;

        public const string MSG1 = "试验结果的变异系数大于规范规定值，请增加试件数量并另做新试验！";
        public const string MSG2 = "R(平均)≥ Rd/(1-ZaCv)，符合设计要求！";
        public const string MSG3 = "R(平均)＜ Rd/(1-ZaCv)，不符合设计要求！";
        /// <summary>
        /// Row cap: AddNewRow ignores calls once 9999 rows exist.
        /// </summary>
        const int Detail_count = 9999;
        /// <summary>
        /// 各等级公路的保证率系数
        /// </summary>
        private static Dictionary<string,decimal> dicRoadZa;
        /// <summary>
        /// 试件类型对应的径高比
        /// </summary>
        private static Dictionary<string , int > dicSpecTypeD;

        /// <summary>
        /// Handed on to every row AddNewRow creates; NonSerialized keeps the delegates out of saved
        /// data.
        /// </summary>
        [NonSerialized]
        public Test070601EntryRefreshData RefreshData;

        [NonSerialized]
        public Test070601EntryShowAvgMessage RefreshMsg;

        public Test070601Entry(){
            detailEntry = new List<Test070601DetailEntry>();
        }

        /// <summary>
        /// Chains to the default constructor, so the row list exists before the callbacks are
        /// stored.
        /// </summary>
        public Test070601Entry(Test070601EntryRefreshData refreshData, Test070601EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        /// <summary>
        /// 各等级公路的保证率系数
        /// </summary>
        public static Dictionary<string, decimal> DicRoadZa
        {
            get
            {
                // Built on first access and reused after that; the one instance is shared by all
                // entries.
                if (dicRoadZa == null)
                {
                    dicRoadZa = new Dictionary<string, decimal>();
                    dicRoadZa.Add(ROADGRADE_ADVANCED, ZA_ADVANCED);
                    dicRoadZa.Add(ROADGRADE_OTHERS, ZA_OTHERS);
                }
                return Test070601Entry.dicRoadZa;
            }
        }

        /// <summary>
        /// 试件类型对应的径高比
        /// </summary>
        public static Dictionary<string, int> DicSpecTypeD
        {
            get
            {
                if (dicSpecTypeD == null)
                {
                    dicSpecTypeD = new Dictionary<string, int>();
                    dicSpecTypeD.Add(SPECTYPE_B, D_B);
                    dicSpecTypeD.Add(SPECTYPE_N, D_N);
                    dicSpecTypeD.Add(SPECTYPE_S, D_S);
                }
                return Test070601Entry.dicSpecTypeD;
            }
        }

        string _testserialid;
        /// <summary>
        /// 试验流水号（需要保证)
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set 
            { 
                _testserialid = value;
                // Propagates at once, so assigning the serial id after rows exist still fills rows
                // that have none; rows already holding an id keep it.
                InitDetailTestSerialID();
            }
        }
        /// <summary>
        /// 初始化子记录流水号
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        List<Test070601DetailEntry> detailEntry;
        /// <summary>
        /// 数据集合（要求试验流水号相同）
        /// </summary>
        public List<Test070601DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            // Replacing the list skips SetMsg subscription and serial-id filling for its rows; a
            // null list makes Count and the loops in this class throw.
            set { detailEntry = value; }
        }

        public void SetMsg(string value)
        {
            // A row that still fails keeps its warning shown, whichever row was edited last.
            foreach (var item in DetailEntry)
            {
                // The first non-empty row in list order wins; if no row has a warning, the passed
                // value is used.
                if (!string.IsNullOrEmpty(item.OverProofInfo))
                {
                    value = item.OverProofInfo;
                    break;
                }
            }
            OverProofInfo = value;
        }

        public void AddNewRow()
        {
            if (DetailEntry.Count>=Detail_count)
            {
                return;
            }
            // Numbers rows by count: the first row gets TestSerial 1, and with three rows present
            // the next gets 4.
            int index = DetailEntry.Count +1;
            var entry = new Test070601DetailEntry
            {
                TestSerialID = this.TestSerialID,
                TestSerial = index,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };

            // Subscribing here lets a warning raised by any row update the header.
            entry.SetMsg += new Test070601EntrySetStr(SetMsg);

            DetailEntry.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void RemoveNullRow()
        {
            // Iterates a ToList snapshot because removing from DetailEntry while enumerating it
            // directly would throw.
            foreach (var item in DetailEntry.ToList())
            {
                if (item.CheckNull())
                {
                    DetailEntry.Remove(item);
                }
            }
            // RefreshData runs once after all removals, even when nothing was removed.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
