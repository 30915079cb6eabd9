/*
 * Parent record holding a serial ID and four independent lists of detail rows, which the default
 * constructor creates empty. Rows are appended through AddNewRow1 to AddNewRow4, and each method
 * stops adding once its list reaches the base class's MAX_DETAIL limit. Rows of list 1 receive the
 * SetGridStyle handler passed to the second constructor. Rows of list 4 receive SetMsg so they can
 * write the parent's OverProofInfo.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test02
{
	[Serializable]
	public class Test022101Entry:BaseEntry
	{
		private string _testserialid;
		private List<Test022101DetailEntry1> _detailList1;
		private List<Test022101DetailEntry2> _detailList2;
		private List<Test022101DetailEntry3> _detailList3;
		private List<Test022101DetailEntry4> _detailList4;

		/// <summary>
		/// Not serialized, so after deserialization it is null and list-1 rows created from then on
		/// get no grid-style handler.
		/// </summary>
		[NonSerialized]
		public Test022101SetGridStyle SetGridStyle;

		public string TestSerialID
		{
			get
			{
				return _testserialid;
			}
			set
			{
				_testserialid=value;
			}
		
		}
		
		/// <summary>
		/// Shares _testserialid with TestSerialID; neither setter raises OnPropertyChanged.
		/// </summary>
		public string PTestSerialID
		{
			get
			{
				return _testserialid;
			}
			set
			{
				_testserialid=value;
				
			}
		
		}
		
		public List<Test022101DetailEntry1> DetailList1
		{
			get
			{
				return _detailList1;
			}
			set
			{
				_detailList1=value;
			}
		
		}
		public List<Test022101DetailEntry2> DetailList2
		{
			get
			{
				return _detailList2;
			}
			set
			{
				_detailList2=value;
			}
		
		}
		public List<Test022101DetailEntry3> DetailList3
		{
			get
			{
				return _detailList3;
			}
			set
			{
				_detailList3=value;
			}
		
		}
		public List<Test022101DetailEntry4> DetailList4
		{
			get
			{
				return _detailList4;
			}
			set
			{
				_detailList4=value;
			}
		
		}
		public Test022101Entry()
		{
			_detailList1 = new List<Test022101DetailEntry1>();
			_detailList2 = new List<Test022101DetailEntry2>();
			_detailList3 = new List<Test022101DetailEntry3>();
			_detailList4 = new List<Test022101DetailEntry4>();
		}
        /// <summary>
        /// Chains to the default constructor so the four lists exist before the handler is stored.
        /// </summary>
        public Test022101Entry(Test022101SetGridStyle setGridStyle)
            :this()
        {
            SetGridStyle = setGridStyle;
        }
		
		
		public void AddNewRow1()
		{
            if(DetailList1.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022101DetailEntry1 entry = new Test022101DetailEntry1();
            // Attached only when a handler was supplied; rows in lists 2 to 4 never receive it.
            if (null!= SetGridStyle)
            {
                entry.SetGridStyle += SetGridStyle;
            }
            DetailList1.Add(entry);
		}
		
		public void AddNewRow2()
		{
            if(DetailList2.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022101DetailEntry2 entry = new Test022101DetailEntry2();
            DetailList2.Add(entry);
		}
		
		public void AddNewRow3()
		{
            if(DetailList3.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022101DetailEntry3 entry = new Test022101DetailEntry3();
            DetailList3.Add(entry);
		}
		
		public void AddNewRow4()
		{           
            if(DetailList4.Count >= MAX_DETAIL)
            {
                return;
            }
            Test022101DetailEntry4 entry = new Test022101DetailEntry4();
            // Gives the row a route to this parent's OverProofInfo through SetMsg below.
            entry.SetMsg = SetMsg;
            DetailList4.Add(entry);          
		}

        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }
	}
}
