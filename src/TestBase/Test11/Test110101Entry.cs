/*
 * Holds a strand specification and two diameter/area pairs for a test entry, and keeps them
 * consistent with each other. The parameterless constructor builds a fixed table that maps each
 * specification and diameter to a nominal area. OnValueChangedCals drives the chain of updates. A
 * new specification clears both pairs and hands its diameters to the SetDItems callback. A chosen
 * diameter looks up its area, and each area is copied into three rows of DetailList before
 * RefreshData is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
namespace Entry.TestBase.Test11
{
    [Serializable]
    public class Test110101Entry : BaseEntry
    {
        /// <summary>
        /// Receives the diameters offered for the current specification, in table order;
        /// NonSerialized keeps the delegate out of the serialized entry.
        /// </summary>
        [NonSerialized]
        public Action<List<decimal>> SetDItems;

           private string _spcfmodel;

        public string SpcfModel
        {
            get { return _spcfmodel; }
            // Unlike the other setters here, this one calls OnValueChangedCals directly, so every
            // assignment, even of the same value, resets the diameters and areas.
            set { _spcfmodel = value;
            this.OnValueChangedCals("SpcfModel");
            }
        }
  
        /// <summary>
        /// D1 and Area1 form the first pair, which feeds detail rows 0–2; D2 and Area2 feed rows
        /// 3–5.
        /// </summary>
        private decimal? _d1;

        public decimal? D1
        {
            get { return _d1; }
            set { _d1 = value; 
            this.OnPropertyChanged("D1");
            }
        }
        private decimal? _area1;

        public decimal? Area1
        {
            get { return _area1; }
            set { _area1 = value;
            OnPropertyChanged("Area1");
            }
        }

        private decimal? _d2;

        public decimal? D2
        {
            get { return _d2; }
            set { _d2 = value;
            OnPropertyChanged("D2");
            }
        }
        private decimal? _area2;

        public decimal? Area2
        {
            get { return _area2; }
            set { _area2 = value;
            OnPropertyChanged("Area2");
            }
        }

        /// <summary>
        /// Filled once by the parameterless constructor; a specification has several rows, and 8.74
        /// appears under two specifications, so the area lookups filter by both specification and
        /// diameter.
        /// </summary>
        private List<SpcfModeleAndDArea> SpcfModeleAndDAreas;

        /// <summary>
        /// Null until assigned; must hold at least six rows before Area1 or Area2 is handled, since
        /// those branches index rows 0–5 directly.
        /// </summary>
        private List<Test110101DetailEntry> detailList;

        public List<Test110101DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        

        /// <summary>
        /// new decimal(double) turns each literal into its decimal value, e.g. 5.8 becomes 5.8m,
        /// the exact value D1 and D2 are later compared against.
        /// </summary>
        public Test110101Entry()
        {
            SpcfModeleAndDAreas = new List<SpcfModeleAndDArea>() {
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×2",D=new decimal(5),Area=new decimal(9.82)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×2",D=new decimal(5.8),Area=new decimal(13.2)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×2",D=new decimal(8),Area=new decimal(25.1)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×2",D=new decimal(10),Area=new decimal(39.3)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×2",D=new decimal(12),Area=new decimal(56.5)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3",D=new decimal(6.2),Area=new decimal(19.8)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3",D=new decimal(6.5),Area=new decimal(21.2)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3",D=new decimal(8.6),Area=new decimal(37.7)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3",D=new decimal(8.74),Area=new decimal(38.6)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3",D=new decimal(10.8),Area=new decimal(58.9)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3",D=new decimal(12.9),Area=new decimal(84.8)},
         new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×3Ⅰ",D=new decimal(8.74),Area=new decimal(38.6)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×7",D=new decimal(9.5),Area=new decimal(54.8)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×7",D=new decimal(11.1),Area=new decimal(74.2)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×7",D=new decimal(12.7),Area=new decimal(98.7)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×7",D=new decimal(15.2),Area=new decimal(140)},
       new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×7",D=new decimal(15.7),Area=new decimal(150)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 1×7",D=new decimal(17.8),Area=new decimal(191)},
    
         new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 (1×7) C",D=new decimal(12.7),Area=new decimal(112)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 (1×7) C",D=new decimal(15.2),Area=new decimal(165)},
        new SpcfModeleAndDArea{SpcfModel="预应力钢绞线 (1×7) C",D=new decimal(18),Area=new decimal(223)},
        };


        }
        /// <summary>
        /// 规格型号及直径
        /// </summary>
        /// <param name="refreshData"></param>
        public Test110101Entry(Action<List<decimal>> setDItems,Action refreshData)
            :this()
        {
            // The parameterless constructor has already built the table; either callback may be
            // null, and every use checks for that.
            this.SetDItems = setDItems;
            this.RefreshData = refreshData;
   
        }


        /// <summary>
        /// Specification, diameter, Area1 and Area2 changes are handled here; every call ends by
        /// refreshing the grid.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Base handling runs before this entry's own cascade.
                base.OnValueChangedCals(propertyName);
                if (propertyName=="SpcfModel")
                {
                    // The four values are cleared through their setters, so each raises its own
                    // change notification.
                    D1 = null;
                    D2 = null;
                    Area1 = null;
                    Area2 = null;
                    if (SetDItems!=null)
                    {
                        // Example: choosing the 1×2 specification passes 5, 5.8, 8, 10 and 12; a
                        // specification missing from the table yields an empty list, not null.
                        SetDItems(SpcfModeleAndDAreas.FindAll(o => o.SpcfModel == SpcfModel).Select(o => o.D).ToList());
                    }
                    
                }
                // A chosen diameter takes its nominal area from the table of the specification; a
                // diameter the table lacks clears the area.
                if (propertyName == "D1")
                {
                    // Example: with the 1×2 specification and D1 = 5.8, Area1 becomes 13.2; a null
                    // D1 matches no row, so Area1 becomes null.
                    Area1 = SpcfModeleAndDAreas.Find(o => o.SpcfModel == SpcfModel && o.D == D1)?.Area;
                }
                if (propertyName == "D2")
                {
                    Area2 = SpcfModeleAndDAreas.Find(o => o.SpcfModel == SpcfModel && o.D == D2)?.Area;
                }
                if (propertyName == "Area1")
                {
                    // Area1 is copied into detail rows 0, 1 and 2.
                    for (int i = 0; i < 3; i++)
                    {

                        this.DetailList[i].Area = Area1;

                    }
                }

                if (propertyName == "Area2")
                {
                    // Area2 is copied into detail rows 3, 4 and 5.
                    for (int i = 3; i < 6; i++)
                    {
                        this.DetailList[i].Area = Area2;
                    }
                }
                
                // Reached for every property name, handled or not, unless an earlier step threw.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {

                // The message and stack trace are logged, then the exception goes back to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

    }
}
