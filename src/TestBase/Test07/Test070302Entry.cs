/*
 * Holds a test header with up to ten detail rows and summarises the rows' AvgBinderDose values
 * into count, maximum, minimum, AvgValue, S and Cv. AddNewRow appends a numbered row and calls
 * RefreshData. AutoAccess rereads all rows on each call and overwrites every summary field, so it
 * must be called again after rows change. The figures come from Utlity.TestCalculate: AvgValue is
 * rounded to one place, and S and Cv to two.
 */
using System;
using System.Collections.Generic;
using Test.Model;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test07
{
	/// <summary> 
	/// 水泥稳定中石灰剂量
	/// </summary>
	[Serializable]
	public class Test070302Entry: BaseEntry
	{
		#region model
		private string _testserialid;
		private int? _testnum;
		private decimal? _maxvalue;
		private decimal? _minvalue;
		private decimal? _avgvalue;
		private decimal? _s;
		private decimal? _cv;
		public string TestSerialID
		{
			set{ _testserialid=value;}
			get{return _testserialid;}
		}
		public int? TestNum
		{
			set{ _testnum=value;}
			get{return _testnum;}
		}
		public decimal? MaxValue
		{
			set{ _maxvalue=value;}
			get{return _maxvalue;}
		}
		public decimal? MinValue
		{
			set{ _minvalue=value;}
			get{return _minvalue;}
		}
		public decimal? AvgValue
		{
			set{ _avgvalue=value;}
			get{return _avgvalue;}
		}
		/// <summary> 
		/// 水泥稳定中石灰剂量
		/// </summary>
		public decimal? S
		{
			set{ _s=value;}
			get{return _s;}
		}
		/// <summary> 
		/// 水泥稳定中石灰剂量
		/// </summary>
		public decimal? Cv
		{
			set{ _cv=value;}
			get{return _cv;}
		}
		#endregion model
		/// <summary> 
		/// 水泥稳定中石灰剂量明细表
		/// </summary>
		private List<Test070302DetailEntry> detailEntry;

        /// <summary>
        /// 明细实体
        /// </summary>
        public List<Test070302DetailEntry> DetailEntry
        {
           get{ return detailEntry;}
           set{ detailEntry = value;}
        }
		/// <summary>
		/// Starts with an empty list, so AddNewRow and AutoAccess can use DetailEntry straight
		/// away.
		/// </summary>
		public Test070302Entry()
		{
            detailEntry = new List<Test070302DetailEntry>();
		}


        /// <summary>
        /// RefreshData is inherited from BaseEntry. AddNewRow invokes it after each row it adds.
        /// </summary>
        public Test070302Entry(Action refreshData):this()
        {
            RefreshData = refreshData;
        }

        /// <summary>
        /// 添加数据行
        /// </summary>
        public void AddNewRow()
        {
            // Caps the table at ten rows. Further calls return without adding a row or refreshing.
            if (DetailEntry.Count >= 10) return;
            var newRow = new Test070302DetailEntry();
            // Numbers rows from 1 by the current count: with three rows present, the new row gets
            // TestSerial 4.
            newRow.TestSerial = DetailEntry.Count + 1;
            DetailEntry.Add(newRow);
            if (RefreshData!=null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 自动平均值等
        /// </summary>
        public void AutoAccess()
        {
            // Rows without AvgBinderDose are skipped, so TestNum counts only filled rows.
            var list= DetailEntry.Where(o => o.AvgBinderDose != null).Select(o=> o.AvgBinderDose.Value).ToList();
            // When no row is filled, every summary field is cleared rather than left holding older
            // results.
            if(list.Count==0)
            {
                TestNum = null;
                MaxValue = null;
                MinValue = null;
                AvgValue = null;
                S = null;
                Cv = null;
            }
            else
            {
                AvgValue = Convert.ToDecimal(Utlity.TestCalculate.AutoAvg(list)).RoundNumeric(1);
                var x = Utlity.TestCalculate.AutoS(list);
                // AutoS and AutoCv may yield null, which leaves S or Cv empty. Otherwise each is
                // rounded to two places.
                S = x == null ? (decimal?)null : x.Value.RoundNumeric(2);
                var y = Utlity.TestCalculate.AutoCv(list);
                Cv = y == null ? (decimal?)null : y.Value.RoundNumeric(2);
                TestNum = list.Count;
                // Max and Min use the unrounded doses. For example, doses 4.2, 4.5 and 4.8 give
                // TestNum 3, MaxValue 4.8 and MinValue 4.2.
                MaxValue = list.Max();
                MinValue = list.Min();
            }

        }
	}
}
