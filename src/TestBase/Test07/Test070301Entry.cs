/*
 * Holds one test header with summary statistics, a selected-curve row and three lists of detail
 * rows, and keeps the rows and the chart points in step with the header. The constructor hooks the
 * selected-curve row's SetCurveName and SetPoints callbacks back into this object, so changes on
 * that row look up a curve name and rebuild chart points. Setting TestSerialID pushes the key down
 * to the selected curve and to rows that have none. The P-prefixed properties share their backing
 * fields with the unprefixed ones. The parameterless RefreshData delegate is the notification path
 * for row adds and removals, DetailEntry replacement, PCurveSerialID and AutoAssess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test07
{
	/// <summary>
	/// T_0703_01入口实体类
	/// </summary>
	[Serializable]
	public class Test070301Entry : BaseEntry
	{
		public const int DETAIL2_COUNT = 5;
		public const int DETAIL3_COUNT = 7;

		/// <summary>
		/// 刷新事件
		/// </summary>
		[NonSerialized]
		public Test070301EntryRefreshData RefreshData;
		/// <summary>
		/// Invoked only by SetMsg. Like RefreshData it is NonSerialized, so it is null after
		/// deserialization until reattached, and every call site checks for null first.
		/// </summary>
		[NonSerialized]
		public Test070301EntryShowAvgMessage RefreshMsg;

		#region 变量定义
		/// <summary>
		/// Each of these fields backs two properties, one plain and one P-prefixed, so writing
		/// through either name changes the same value.
		/// </summary>
		private string _testserialid;
		private int? _curveserialid;
		private decimal? _maxvalue;
		private decimal? _minvalue;
		private decimal? _avgvalue;
		private decimal? _s;
		private decimal? _cv;
		private int? _testnum;

		/// <summary>
		/// The SetCurveName, SetPoints and SetIntN handlers are attached only to the instance
		/// created in the constructor, not to one assigned later through SelectCurve.
		/// </summary>
		private Test070301DetailEntry selectCurve;
		private List<Test070301DetailEntry> detailEntry;
		private List<Test070301DetailEntry2> detailEntry2;
		private List<Test070301DetailEntry3> detailEntry3;

		/// <summary>
		/// Backs PBinderDoseCount only; nothing else in this class reads or writes it.
		/// </summary>
		private int? bvs;
		#endregion 变量定义

		#region 构造函数
		public Test070301Entry()
		{
			this.selectCurve = new Test070301DetailEntry();
			this.selectCurve.SetCurveName += new Test070301EntrySetIntN(SetSelectCurveName);
			this.selectCurve.SetPoints += new Test070301EntrySetPoints(SetPoints);
			DetailEntry = new List<Test070301DetailEntry>();
			DetailEntry2 = new List<Test070301DetailEntry2>();
			DetailEntry3 = new List<Test070301DetailEntry3>();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the lists and the wired selectCurve
		/// exist before the refresh handler is stored and setIntN is added to SetIntN.
		/// </summary>
		public Test070301Entry(Test070301EntryRefreshData refreshData, Test070301EntrySetIntN setIntN)
			: this()
		{
			RefreshData = refreshData;
			this.selectCurve.SetIntN += setIntN;
		}
		#endregion 构造函数

		#region 属性定义

		/// <summary>
		/// 试验编号
		/// </summary>
		public string TestSerialID
		{
			get { return _testserialid; }
			set
			{
				_testserialid = value;
				// Runs after the field is written, so the child rows receive the new key rather
				// than the old one.
				InitDetailTestSerialID();
			}
		}
		/// <summary>
		/// 曲线编号
		/// </summary>
		public int? CurveSerialID
		{
			get { return _curveserialid; }
			set { _curveserialid = value; }
		}
		/// <summary>
		/// 最大值
		/// </summary>
		public decimal? MaxValue
		{
			get { return _maxvalue; }
			set { _maxvalue = value; }
		}
		/// <summary>
		/// 最小值
		/// </summary>
		public decimal? MinValue
		{
			get { return _minvalue; }
			set { _minvalue = value; }
		}
		/// <summary>
		/// 平均值
		/// </summary>
		public decimal? AvgValue
		{
			get { return _avgvalue; }
			set { _avgvalue = value; }
		}
		/// <summary>
		/// 标准偏差
		/// </summary>
		public decimal? S
		{
			get { return _s; }
			set { _s = value; }
		}
		/// <summary>
		/// 变异系数
		/// </summary>
		public decimal? Cv
		{
			get { return _cv; }
			set { _cv = value; }
		}
		/// <summary>
		/// 试验次数
		/// </summary>
		public int? TestNum
		{
			get { return _testnum; }
			set { _testnum = value; }
		}

		/// <summary>
		/// Shares _curveserialid with CurveSerialID, but only this setter fires RefreshData;
		/// CurveSerialID writes the value silently.
		/// </summary>
		public int? PCurveSerialID
		{
			get { return _curveserialid; }
			set
			{
				_curveserialid = value;
				OnDetailPropertyChanged("PCurveSerialID");
			}
		}
		/// <summary>
		/// PMaxValue through PTestNum write without notifying; AutoAssess sets them all and then
		/// raises one refresh at the end.
		/// </summary>
		public decimal? PMaxValue
		{
			get { return _maxvalue; }
			set { _maxvalue = value; }
		}
		/// <summary>
		/// 最小值
		/// </summary>
		public decimal? PMinValue
		{
			get { return _minvalue; }
			set { _minvalue = value; }
		}
		/// <summary>
		/// 平均值
		/// </summary>
		public decimal? PAvgValue
		{
			get { return _avgvalue; }
			set { _avgvalue = value; }
		}
		/// <summary>
		/// 标准偏差
		/// </summary>
		public decimal? PS
		{
			get { return _s; }
			set { _s = value; }
		}
		/// <summary>
		/// 变异系数
		/// </summary>
		public decimal? PCv
		{
			get { return _cv; }
			set { _cv = value; }
		}
		/// <summary>
		/// 试验次数
		/// </summary>
		public int? PTestNum
		{
			get { return _testnum; }
			set { _testnum = value; }
		}

		public int? PBinderDoseCount { get => bvs; set => bvs = value; }

		public Test070301DetailEntry SelectCurve
		{
			get { return selectCurve; }
			set { selectCurve = value; }
		}

		public List<Test070301DetailEntry> DetailEntry
		{
			get { return detailEntry; }
			set
			{
				detailEntry = value;
				// Only DetailEntry raises a refresh when replaced; assigning DetailEntry2 or
				// DetailEntry3 does not.
				OnDetailPropertyChanged("DetailEntry");
			}
		}

		public List<Test070301DetailEntry2> DetailEntry2
		{
			get { return detailEntry2; }
			set { detailEntry2 = value; }
		}

		public List<Test070301DetailEntry3> DetailEntry3
		{
			get { return detailEntry3; }
			set { detailEntry3 = value; }
		}

		#endregion 属性定义

		#region 方法定义

		/// <summary>
		/// 设置子项的试验编号
		/// </summary>
		private void InitDetailTestSerialID()
		{
			// Any exception is logged with its message and stack trace and then rethrown to the
			// caller.
			try
			{
				// The selected curve always takes the key, even when it already holds one, unlike
				// the detail rows below.
				selectCurve.TestSerialID = TestSerialID;
				//如为集合为空则不做操作
				//明细1
				foreach (Test070301DetailEntry item in detailEntry)
				{
					// Rows that already carry a key keep it, and only blank ones take the header
					// key. AddNewRowE1 rows added before the key was set get one here.
					if (!string.IsNullOrEmpty(item.TestSerialID))
						continue;
					item.TestSerialID = TestSerialID;
				}

				//明细2
				foreach (Test070301DetailEntry2 item in detailEntry2)
				{
					// Same rule as the first list: only rows whose key is null or empty are
					// filled.
					if (!string.IsNullOrEmpty(item.TestSerialID))
						continue;
					item.TestSerialID = TestSerialID;
				}

				//明细3
				foreach (Test070301DetailEntry3 item in detailEntry3)
				{
					if (!string.IsNullOrEmpty(item.TestSerialID))
						continue;
					item.TestSerialID = TestSerialID;
				}
			}
			catch (Exception ex)
			{
				LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
				throw ex;
			}
		}

		/// <summary>
		/// 触发数据变化时间
		/// </summary>
		/// <param name="propertyName"></param>
		private void OnDetailPropertyChanged(string propertyName)
		{
			// The property name is not passed on; every caller gets the same parameterless
			// refresh.
			if (RefreshData != null)
			{
				RefreshData();
			}
		}

		public void SetMsg(string value)
		{
			// The message is stored before RefreshMsg runs, so a handler that reads OverProofInfo
			// sees the new text.
			OverProofInfo = value;
			if (RefreshMsg != null)
			{
				RefreshMsg();
			}
		}

		/// <summary>
		/// 设置图表散点
		/// </summary>
		public void SetPoints(bool isNotAuto)
		{
			// Builds a single point list from DetailEntry2 and passes that list to every
			// DetailEntry3 row. isNotAuto picks CurvePoints when true and PCurvePoints when false.
			// It is reached from the selected curve and from each row added by AddNewRowE2.
			List<ChartPoint> lstPoint = GetPoints(DetailEntry2);
			foreach (Test070301DetailEntry3 item in DetailEntry3)
			{
				if (isNotAuto)
				{
					item.CurvePoints = lstPoint;
				}
				else
				{
					item.PCurvePoints = lstPoint;
				}
			}
		}

		public List<ChartPoint> GetPoints(List<Test070301DetailEntry2> list)
		{
			// Rows missing either PBinderDose or PAvgV3 are dropped, and both decimals become
			// doubles. Example: rows (4.5, 2.1) and (null, 3.0) give one point, X=4.5, Y=2.1.
			List<ChartPoint> points = list.Where(item => item.PBinderDose != null && item.PAvgV3 != null)
					.Select(item => new ChartPoint { X = (double)item.PBinderDose.Value, Y = (double)item.PAvgV3.Value }).ToList();
			return points;
		}

		public void SetCurveSerialID()
		{
			if (this.SelectCurve != null)
			{
				// Goes through PCurveSerialID, so the copy also fires RefreshData.
				this.PCurveSerialID = SelectCurve.TestData1ID;
			}
		}

		private void SetSelectCurveName(int? testData1ID)
		{
			// A null id returns early and leaves CurveName as it was. An id with no matching row
			// clears the name, and when several rows match, Find takes the first.
			if (testData1ID == null)
				return;
			var item = this.DetailEntry.Find(i => i.TestData1ID == testData1ID.Value);
			if (item != null)
			{
				this.SelectCurve.CurveName = item.CurveName;
			}
			else
			{
				this.SelectCurve.CurveName = string.Empty;
			}
		}

		public void AutoAssess()
		{
			// The message is cleared even when no row has a dose. In that case nothing else
			// changes and no refresh fires.
			this.OverProofInfo = string.Empty;
			List<decimal> lst = this.DetailEntry3.Where(item => item.PBinderDose != null).Select(item => item.PBinderDose.Value).ToList();
			if (lst.Count > 0)
			{
				// Counts the same rows that fill lst, so PTestNum equals lst.Count.
				PTestNum = this.DetailEntry3.Where(item => item.PBinderDose != null).Count();
				PMaxValue = lst.Max();
				PMinValue = lst.Min();
				decimal? avg = TestCalculate.AutoAvg(lst);
				PAvgValue = avg == null ? avg : DataConvert.RoundNumeric(avg.Value, 1);
				// S is computed from the average after it has been rounded to one decimal, and Cv
				// from the rounded S and average, so each rounding feeds the next step.
				decimal? s = TestCalculate.AutoS(lst, PAvgValue);
				PS = s == null ? s : DataConvert.RoundNumeric(s.Value, 2);
				decimal? cv = TestCalculate.AutoCv(PS, PAvgValue);
				PCv = cv == null ? cv : DataConvert.RoundNumeric(cv.Value, 2);

				if (RefreshData != null)
				{
					RefreshData();
				}
			}
		}

		/// <summary>
		///	添加E1行
		/// </summary>
		public void AddNewRowE1()
		{
			// E1 rows get only the key: no refresh handler and no SetPoints callback, unlike E2
			// and E3 rows.
			Test070301DetailEntry entry = new Test070301DetailEntry() { TestSerialID = this.TestSerialID };
			this.DetailEntry.Add(entry);
			if (RefreshData != null)
			{
				RefreshData();
			}
		}

		/// <summary>
		///	添加E2行
		/// </summary>
		public void AddNewRowE2()
		{
			Test070301DetailEntry2 entry = new Test070301DetailEntry2() { TestSerialID = this.TestSerialID, RefreshData = RefreshData };
			// Editing an E2 row can rebuild the chart points on every E3 row through this handler.
			entry.SetPoints += new Test070301EntrySetPoints(SetPoints);
			this.DetailEntry2.Add(entry);
			if (RefreshData != null)
			{
				RefreshData();
			}
		}

		/// <summary>
		///	添加E3行
		/// </summary>
		public void AddNewRowE3()
		{
			// E3 rows get the refresh handler but no SetPoints callback.
			Test070301DetailEntry3 entry = new Test070301DetailEntry3() { TestSerialID = this.TestSerialID, RefreshData = RefreshData };
			this.DetailEntry3.Add(entry);
			if (RefreshData != null)
			{
				RefreshData();
			}
		}

		/// <summary>
		/// 去除列表中无效行，比如最左侧及矫正值列中均无数据时
		/// </summary>
		public void RemoveNullRow()
		{
			// Iterates over a ToList snapshot, so removing from DetailEntry does not break the
			// enumeration. The refresh fires even when no row was removed.
			foreach (Test070301DetailEntry item in this.DetailEntry.ToList())
			{
				if (item.IsNullEntry)
				{
					this.DetailEntry.Remove(item);
				}
			}
			if (RefreshData != null)
			{
				RefreshData();
			}
		}
		#endregion 方法定义
	}
}
