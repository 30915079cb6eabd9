/*
 * Holds one detail row made of a string label, SieveHoleSize, and eleven nullable decimals: two
 * runs of residue, accumulated residue and pass rate, plus an average and two limit pass rates.
 * Every setter stores its value and raises OnPropertyChanged with the property's own name.
 * OnValueChangedCals reacts only to changes of mSieveResi or mSieveResi2 and hands the
 * recalculation to the MyCalcs delegate that the owner assigns.
 */
using System;

namespace Entry.TestBase.Test02
{
	[Serializable]
	public class Test020102DetailEntry : BaseEntry
	{
		/// <summary>
		/// Row label. OnValueChangedCals compares it with one fixed label string to decide whether
		/// this row takes part in recalculation.
		/// </summary>
		private string _sieveholesize;
		private decimal? _msieveresi;
		private decimal? _subsieveresi;
		private decimal? _accsieveresi;
		private decimal? _passrate;
		private decimal? _msieveresi2;
		private decimal? _subsieveresi2;
		private decimal? _accsieveresi2;
		private decimal? _passrate2;
		private decimal? _avgpassrate;
		private decimal? _maxstdpassrate;
		private decimal? _minstdpassrate;

		public string SieveHoleSize
		{
			get
			{
				return _sieveholesize;
			}
			set
			{
				_sieveholesize=value;
				OnPropertyChanged("SieveHoleSize");
			}
		
		}
		public decimal? mSieveResi
		{
			get
			{
				return _msieveresi;
			}
			set
			{
				_msieveresi=value;
				OnPropertyChanged("mSieveResi");
			}
		
		}
		public decimal? SubSieveResi
		{
			get
			{
				return _subsieveresi;
			}
			set
			{
				_subsieveresi=value;
				OnPropertyChanged("SubSieveResi");
			}
		
		}
		public decimal? AccSieveResi
		{
			get
			{
				return _accsieveresi;
			}
			set
			{
				_accsieveresi=value;
				OnPropertyChanged("AccSieveResi");
			}
		
		}
		public decimal? PassRate
		{
			get
			{
				return _passrate;
			}
			set
			{
				_passrate=value;
				OnPropertyChanged("PassRate");
			}
		
		}
		public decimal? mSieveResi2
		{
			get
			{
				return _msieveresi2;
			}
			set
			{
				_msieveresi2=value;
				OnPropertyChanged("mSieveResi2");
			}
		
		}
		public decimal? SubSieveResi2
		{
			get
			{
				return _subsieveresi2;
			}
			set
			{
				_subsieveresi2=value;
				OnPropertyChanged("SubSieveResi2");
			}
		
		}
		public decimal? AccSieveResi2
		{
			get
			{
				return _accsieveresi2;
			}
			set
			{
				_accsieveresi2=value;
				OnPropertyChanged("AccSieveResi2");
			}
		
		}
		public decimal? PassRate2
		{
			get
			{
				return _passrate2;
			}
			set
			{
				_passrate2=value;
				OnPropertyChanged("PassRate2");
			}
		
		}
		public decimal? AvgPassRate
		{
			get
			{
				return _avgpassrate;
			}
			set
			{
				_avgpassrate=value;
				OnPropertyChanged("AvgPassRate");
			}
		
		}
		public decimal? MaxStdPassRate
		{
			get
			{
				return _maxstdpassrate;
			}
			set
			{
				_maxstdpassrate=value;
				OnPropertyChanged("MaxStdPassRate");
			}
		
		}
		public decimal? MinStdPassRate
		{
			get
			{
				return _minstdpassrate;
			}
			set
			{
				_minstdpassrate=value;
				OnPropertyChanged("MinStdPassRate");
			}
		
		}

        /// <summary>
        /// The owner sets this to run the row recalculation. It has no default, so it must be
        /// assigned before mSieveResi or mSieveResi2 changes on a row whose label differs from the
        /// fixed one.
        /// </summary>
        public Test020102Calcs MyCalcs;
        public delegate void Test020102Calcs();
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Only the two residue masses trigger the callback, and the row carrying the fixed
            // label string is skipped. Example: setting mSieveResi2 on any other row calls MyCalcs
            // once, while setting PassRate calls nothing.
            if ((propertyName == "mSieveResi" || propertyName == "mSieveResi2") && _sieveholesize != "筛分后总量(g)")
            {
                MyCalcs();
            }
        }
	}
}
