/*
 * Holds a second detail row of simple values: an ID, a serial ID, a decimal, T and three strings.
 * Each value is exposed through a plain property and a P-prefixed property that share one field,
 * and neither setter raises a notification. The class also keeps private formula delegates for a
 * day count, a back-dated date and two scaled values.
 */
using System;
using Utlity;
using Test;

namespace Entry.TestBase.Test04
{
	[Serializable]
	public class Test021703DetailEntry6 : BaseEntry
	{
		#region 定义事件

		/// <summary>
		/// 刷新试验数据
		/// </summary>
		[NonSerialized]
		public Test021703EntryRefreshData RefreshData;

		#endregion

		#region 字段

		private int _testdata6id;
		private string _testserialid;
		private decimal? _msmpl;
		private decimal? _t;
		private string _colorbefore;
		private string _colorafter;
		private string _soun;

		#endregion

		#region 属性

		public int TestData6ID
		{
			get
			{
				return this._testdata6id;
			}
			set
			{
				this._testdata6id = value;
			}
		}

		public string TestSerialID
		{
			get
			{
				return this._testserialid;
			}
			set
			{
				this._testserialid = value;
			}
		}

		public decimal? mSmpl
		{
			get
			{
				return this._msmpl;
			}
			set
			{
				this._msmpl = value;
			}
		}

		public decimal? T
		{
			get
			{
				return this._t;
			}
			set
			{
				this._t = value;
			}
		}

		public string ColorBefore
		{
			get
			{
				return this._colorbefore;
			}
			set
			{
				this._colorbefore = value;
			}
		}

		public string ColorAfter
		{
			get
			{
				return this._colorafter;
			}
			set
			{
				this._colorafter = value;
			}
		}

		public string Soun
		{
			get
			{
				return this._soun;
			}
			set
			{
				this._soun = value;
			}
		}

		/// <summary>
		/// Same field as mSmpl. Unlike the P-prefixed properties of Test021703DetailEntry5, these
		/// setters call nothing.
		/// </summary>
		public decimal? PmSmpl
		{
			get
			{
				return this._msmpl;
			}
			set
			{
				this._msmpl = value;
			}
		}

		public decimal? PT
		{
			get
			{
				return this._t;
			}
			set
			{
				this._t = value;
			}
		}

		public string PColorBefore
		{
			get
			{
				return this._colorbefore;
			}
			set
			{
				this._colorbefore = value;
			}
		}

		public string PColorAfter
		{
			get
			{
				return this._colorafter;
			}
			set
			{
				this._colorafter = value;
			}
		}

		public string PSoun
		{
			get
			{
				return this._soun;
			}
			set
			{
				this._soun = value;
			}
		}
		#endregion

		#region 计算过程
		/// <summary>
		/// 获取龄期
		/// </summary>
		Func<DateTime, DateTime, int> GetAge = (std, fd) =>
		{
			// TimeSpan.Days counts whole days and drops any partial day; the result is negative
			// when fd is after std.
			return (std - fd).Days;
		};
		/// <summary>
		/// 记算成型日期
		/// </summary>
		Func<DateTime, int, DateTime> GetFormDate = (std, a) =>
		{
			// Subtracts a whole days from std, reversing GetAge when fd has the same time of day
			// as std.
			return std.AddDays(a * -1);
		};

		/// <summary>
		/// 抗折强度
		/// </summary>
		Func<decimal, decimal> GetFoldStrth = fl =>
		{
			// Equal to fl × 2.34375. For example, fl = 3 gives 7.03125.
			return 150.0m * fl * 1000 / 64000;
		};

		/// <summary>
		/// 抗压强度
		/// </summary>
		Func<decimal, decimal> GetCmprStrth = cs =>
		{
			// Equal to cs × 0.625. For example, cs = 40 gives 25.
			return cs * 1000 / 1600;
		};
		#endregion
	}
}
