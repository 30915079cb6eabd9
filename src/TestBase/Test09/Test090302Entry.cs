/*
 * Holds a test header with at most one detail row and keeps that row's dRelativeSolv in step with
 * the header's value, which starts at 1.4642. AddNewRow copies the header value into the new row.
 * The PdRelativeSolv setter calls OnPropertyChanged. When OnValueChangedCals receives that name,
 * it pushes the value to every existing row. Writing through dRelativeSolv skips the notification,
 * so rows keep their old value.
 */
using System;
using System.Collections.Generic;
using Test.Model;

namespace Entry.TestBase.Test09
{
	/// <summary> 
	/// 凝结时间
	/// </summary>
	[Serializable]
	public class Test090302Entry: BaseEntry
	{
		#region model
        /// <summary> 
        /// 明细行数上限
        /// </summary>
        public const int DETAILCONT = 1;
		private string _testserialid;
		public string TestSerialID
		{
			set{ _testserialid=value;}
			get{return _testserialid;}
		}
		
	
		/// <summary> 
		/// 凝结时间
		/// </summary>
		private decimal? _drelativesolv=1.4642M;
		/// <summary> 
		/// 凝结时间
		/// </summary>
        public decimal? dRelativeSolv
        {
            set{ _drelativesolv=value;}
			get{return _drelativesolv;}
		}
		
		/// <summary> 
		/// 凝结时间
		/// </summary>
        public decimal? PdRelativeSolv
        {
            // Shares _drelativesolv with dRelativeSolv. Only this path reports the change that
            // propagates to the rows.
            set{ _drelativesolv=value;OnPropertyChanged("PdRelativeSolv");}
			get{return _drelativesolv;}
		}

		#endregion model
		/// <summary> 
		/// 灌入压力个灌入时间明细表
		/// </summary>
		private List<Test090302DetailEntry> detailEntry;
        /// <summary>
        /// 明细实体
        /// </summary>
        public List<Test090302DetailEntry> DetailEntry
        {
           get{ return detailEntry;}
           set{ detailEntry = value;}
        }

        public Test090302Entry()
        {
            detailEntry = new List<Test090302DetailEntry>();
        }


        /// <summary>
        /// Stores a callback that AddNewRow invokes after it adds a row.
        /// </summary>
        public Test090302Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        /// <summary>
        /// 添加数据行
        /// </summary>
        public void AddNewRow()
        {
            // DETAILCONT is 1, so only the first call adds a row. Later calls return without
            // calling RefreshData.
            if (DetailEntry.Count >= DETAILCONT) return;
            var newRow = new Test090302DetailEntry();
            // Seeds the row with the header's value at creation time.
            newRow.dRelativeSolv = PdRelativeSolv;
            DetailEntry.Add(newRow);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }


        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // The base handling runs first, and only the header's relative value is propagated.
            if (propertyName== "PdRelativeSolv")
            {
                foreach (Test090302DetailEntry item in DetailEntry)
                {
                    // Overwrites whatever each row held with the header's current value.
                    item.PdRelativeSolv = PdRelativeSolv;
                }
            }
        }
	}
}
