/*
 * Records the masses weighed in an asphalt insolubles test and derives the insoluble mass and the
 * solubility from them. Whenever one of the five input masses changes, OnValueChangedCals
 * recomputes mInsolu and Solu and then calls MyCalcs, so whoever assigned it can react to the new
 * values.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
	/// <summary>
	/// 二.不溶物试验记录
	/// </summary>
	[Serializable]
	public class Test081501DetailEntry : BaseEntry
	{
		public delegate void Test081501EntryChanged();

		public Test081501EntryChanged MyCalcs;

		private decimal? _mcrucpaper;
		/// <summary>
		/// 空坩埚及滤纸质量
		/// </summary>
		public decimal? mCrucPaper
		{
			get { return _mcrucpaper; }
			set
			{
				_mcrucpaper = value;
				OnPropertyChanged("mCrucPaper");
			}
		}

		private decimal? _mflaskrod;
		/// <summary>
		/// 空容量瓶及玻璃棒质量
		/// </summary>
		public decimal? mFlaskRod
		{
			get { return _mflaskrod; }
			set { _mflaskrod = value;OnPropertyChanged("mFlaskRod"); }
		}

		private decimal? _mflaskrodsmpl;
		/// <summary>
		/// 容量瓶，玻璃棒及沥青质量
		/// </summary>
		public decimal? mFlaskRodSmpl
		{
			get { return _mflaskrodsmpl; }
			set { _mflaskrodsmpl = value;OnPropertyChanged("mFlaskRodSmpl"); }
		}

		private decimal? _mcrucpaperinsolu;
		/// <summary>
		/// 空坩埚及滤纸和不溶物质量
		/// </summary>
		public decimal? mCrucPaperInsolu
		{
			get { return _mcrucpaperinsolu; }
			set { _mcrucpaperinsolu = value;OnPropertyChanged("mCrucPaperInsolu"); }
		}

		private decimal? _mflaskrodinsolu;
		/// <summary>
		/// 容量瓶及玻璃棒和不溶物质量
		/// </summary>
		public decimal? mFlaskRodInsolu
		{
			get { return _mflaskrodinsolu; }
			set { _mflaskrodinsolu = value;OnPropertyChanged("mFlaskRodInsolu"); }
		}

		private decimal? _minsolu;
		/// <summary>
		/// 不溶物反应质量：
		/// </summary>
		public decimal? mInsolu
		{
			get { return _minsolu; }
			set { _minsolu = value;OnPropertyChanged("mInsolu"); }
		}

		private decimal? _solu;
		/// <summary>
		/// 沥青溶解度:
		/// </summary>
		public decimal? Solu
		{
			get { return _solu; }
			set { _solu = value;OnPropertyChanged("Solu"); }
		}

		public override void OnValueChangedCals(string propertyName)
		{
			base.OnValueChangedCals(propertyName);
			// mInsolu and Solu are not in this list, so setting them below does not re-enter this
			// branch.
			if (propertyName == "mCrucPaper"
				|| propertyName == "mFlaskRod"
				|| propertyName == "mCrucPaperInsolu"
				|| propertyName == "mFlaskRodInsolu"
				|| propertyName == "mFlaskRodSmpl")
			{
				if (mCrucPaperInsolu != null && mCrucPaper != null && mFlaskRodInsolu != null && mFlaskRod != null && mFlaskRodSmpl != null)
				{
					// The insoluble mass is the weight gained by crucible and filter paper plus
					// the weight gained by flask and rod, rounded to 4 places; for example, 0.0100
					// + 0.0020 gives 0.0120.
					mInsolu = DataConvert.RoundNumeric(Convert.ToDecimal(mCrucPaperInsolu.Value - mCrucPaper.Value) + mFlaskRodInsolu.Value - mFlaskRod.Value, 4);
					// The sample mass is flask, rod and asphalt minus the empty flask and rod; a
					// zero sample mass leaves Solu null instead of dividing by zero.
					if (mFlaskRodSmpl.Value - mFlaskRod.Value != 0)
					{
						const decimal dBase1 = 1;
						// Solubility in percent: 0.0120 of insolubles from a 2.0000 sample gives
						// (1 - 0.006) * 100, which is 99.40 after rounding to 2 places.
						var result = (dBase1 - mInsolu.Value / (mFlaskRodSmpl.Value - mFlaskRod.Value)) * 100;
						Solu = DataConvert.RoundNumeric(result, 2);
					}
					else
					{
						Solu = null;
					}
				}
				else
				{
					// Any missing mass clears both derived values, so results from earlier inputs
					// are not left standing.
					mInsolu = null;
					Solu = null;
				}
				// Called only when MyCalcs is assigned; rows not yet in a DataList skip it.
				if (MyCalcs != null)
					MyCalcs();
			}
		}
	}
}
