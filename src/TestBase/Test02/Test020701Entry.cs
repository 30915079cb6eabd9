/*
 * Records a two-specimen test and recalculates its derived results from the name of the property
 * that changed. OnValueChangedCals picks which group to recompute: water content w1/w2 with the
 * wet sample mass from three container masses, or sand equivalent SandEqui1/SandEqui2 from two
 * sediment heights. After the groups, wAvg and AvgSandEqui are rebuilt through GetAvg on every
 * call, whatever changed. Derived values are written straight to the backing fields, so their
 * setters and OnPropertyChanged calls are bypassed.
 */
using System;
using Utlity;


namespace Entry.TestBase.Test02
{
    [Serializable ]
    public  class Test020701Entry : BaseEntry 
    {
        public Test020701Entry() { }


        #region  property

        
            /// <summary>
            /// mContainer1, mSmplContainer1 and mDrySmplContainer1 are the inputs for specimen 1's
            /// water content; a change to any of them recomputes w1 and mWetSmpl1.
            /// </summary>
            public  decimal? mContainer1
            {
            get{ return _mcontainer1;}
            set{ _mcontainer1=value;OnPropertyChanged("mContainer1"); }
            }

                        
            public  decimal? mSmplContainer1
            {
            get{ return _msmplcontainer1;}
            set{ _msmplcontainer1=value;OnPropertyChanged("mSmplContainer1"); }
            }

                        
            public  decimal? mDrySmplContainer1
            {
            get{ return _mdrysmplcontainer1;}
            set{ _mdrysmplcontainer1=value;OnPropertyChanged("mDrySmplContainer1"); }
            }

                        
            /// <summary>
            /// Derived in OnValueChangedCals and rounded to one decimal place; it becomes null when
            /// any input is missing or the dry-minus-container mass is zero.
            /// </summary>
            public  decimal? w1
            {
            get{ return _w1;}
            set{ _w1=value;OnPropertyChanged("w1"); }
            }

                        
            public  decimal? mContainer2
            {
            get{ return _mcontainer2;}
            set{ _mcontainer2=value;OnPropertyChanged("mContainer2"); }
            }

                        
            public  decimal? mSmplContainer2
            {
            get{ return _msmplcontainer2;}
            set{ _msmplcontainer2=value;OnPropertyChanged("mSmplContainer2"); }
            }

                        
            public  decimal? mDrySmplContainer2
            {
            get{ return _mdrysmplcontainer2;}
            set{ _mdrysmplcontainer2=value;OnPropertyChanged("mDrySmplContainer2"); }
            }

                        
            public  decimal? w2
            {
            get{ return _w2;}
            set{ _w2=value;OnPropertyChanged("w2"); }
            }

                        
            public  decimal? wAvg
            {
            get{ return _wavg;}
            set{ _wavg=value;OnPropertyChanged("wAvg"); }
            }

                        
            /// <summary>
            /// OnValueChangedCals sets this together with w1, so after a mass change it is null
            /// exactly when w1 is null.
            /// </summary>
            public  decimal? mWetSmpl1
            {
            get{ return _mwetsmpl1;}
            set{ _mwetsmpl1=value;OnPropertyChanged("mWetSmpl1"); }
            }

                        
            public  decimal? Ttube1
            {
            get{ return _ttube1;}
            set{ _ttube1=value;OnPropertyChanged("Ttube1"); }
            }

                        
            /// <summary>
            /// hFlocSedi1 and hAggrSedi1 drive SandEqui1, with hFlocSedi1 as the divisor.
            /// </summary>
            public  decimal? hFlocSedi1
            {
            get{ return _hflocsedi1;}
            set{ _hflocsedi1=value;OnPropertyChanged("hFlocSedi1"); }
            }

                        
            public  decimal? hAggrSedi1
            {
            get{ return _haggrsedi1;}
            set{ _haggrsedi1=value;OnPropertyChanged("hAggrSedi1"); }
            }

                        
            public  decimal? SandEqui1
            {
            get{ return _sandequi1;}
            set{ _sandequi1=value;OnPropertyChanged("SandEqui1"); }
            }

                        
            public  decimal? mWetSmpl2
            {
            get{ return _mwetsmpl2;}
            set{ _mwetsmpl2=value;OnPropertyChanged("mWetSmpl2"); }
            }

                        
            public  decimal? Ttube2
            {
            get{ return _ttube2;}
            set{ _ttube2=value;OnPropertyChanged("Ttube2"); }
            }

                        
            public  decimal? hFlocSedi2
            {
            get{ return _hflocsedi2;}
            set{ _hflocsedi2=value;OnPropertyChanged("hFlocSedi2"); }
            }

                        
            public  decimal? hAggrSedi2
            {
            get{ return _haggrsedi2;}
            set{ _haggrsedi2=value;OnPropertyChanged("hAggrSedi2"); }
            }

                        
            public  decimal? SandEqui2
            {
            get{ return _sandequi2;}
            set{ _sandequi2=value;OnPropertyChanged("SandEqui2"); }
            }

                        
            /// <summary>
            /// Rebuilt on each OnValueChangedCals call from SandEqui1 and SandEqui2, rounded to a
            /// whole number when both are present.
            /// </summary>
            public  decimal? AvgSandEqui
            {
            get{ return _avgsandequi;}
            set{ _avgsandequi=value;OnPropertyChanged("AvgSandEqui"); }
            }

            #endregion


        #region  Event Fields

            /// <summary>
            /// OnValueChangedCals reads and writes these fields directly rather than going through
            /// the properties.
            /// </summary>
            private decimal? _mcontainer1;
            private decimal? _msmplcontainer1;
            private decimal? _mdrysmplcontainer1;
            private decimal? _w1;
            private decimal? _mcontainer2;
            private decimal? _msmplcontainer2;
            private decimal? _mdrysmplcontainer2;
            private decimal? _w2;
            private decimal? _wavg;
            private decimal? _mwetsmpl1;
            private decimal? _ttube1;
            private decimal? _hflocsedi1;
            private decimal? _haggrsedi1;
            private decimal? _sandequi1;
            private decimal? _mwetsmpl2;
            private decimal? _ttube2;
            private decimal? _hflocsedi2;
            private decimal? _haggrsedi2;
            private decimal? _sandequi2;
            private decimal? _avgsandequi;
            #endregion


        #region Calculate Methodss

            /// <summary>
            /// Receives the changed property's name; the base handling runs first, then the
            /// matching specimen group, then both averages.
            /// </summary>
            public  override  void OnValueChangedCals(string propertyName)
            {
                base.OnValueChangedCals(propertyName);
                #region mContainer1 ,mSmplContainer1,mDrySmplContainer1
                if(propertyName =="mContainer1" || propertyName=="mSmplContainer1"|| propertyName=="mDrySmplContainer1")
                {
                    // All three masses are required, and the dry-minus-container mass must be
                    // nonzero for the division; e.g. container 20, sample+container 145 and
                    // dry+container 120 give w1 = 25*100/100 = 25.0.
                    if (_mcontainer1 != null && _msmplcontainer1 != null && _mdrysmplcontainer1!= null && _mdrysmplcontainer1.Value -_mcontainer1.Value !=0)
                    {
                        _w1 = DataConvert.RoundNumeric((_msmplcontainer1.Value-_mdrysmplcontainer1.Value)*100 / (_mdrysmplcontainer1.Value-_mcontainer1.Value),1);

                        // Scales a fixed 120 by the water content; with w1 = 25.0 the wet mass is
                        // 120*125/100 = 150.0.
                        _mwetsmpl1 = DataConvert.RoundNumeric(120 * (100 + _w1.Value) / 100,1);
                    }
                    else
                    {
                        _w1 = null;

                        _mwetsmpl1 =null;
                    }
                }
                #endregion

                #region mContainer2 ,mSmplContainer2,mDrySmplContainer2
                if(propertyName =="mContainer2" || propertyName=="mSmplContainer2"|| propertyName=="mDrySmplContainer2")
                {
                    // Same rule and zero guard as specimen 1, applied to the second set of masses.
                    if (_mcontainer2 != null && _msmplcontainer2 != null && _mdrysmplcontainer2!= null &&_mdrysmplcontainer2.Value -_mcontainer2.Value !=0)
                    {
                        _w2 = DataConvert.RoundNumeric((_msmplcontainer2.Value-_mdrysmplcontainer2.Value)*100 / (_mdrysmplcontainer2.Value-_mcontainer2.Value),1);

                        _mwetsmpl2 = DataConvert.RoundNumeric(120 * (100 + _w2.Value) / 100,1);
                    }
                    else
                    {
                        _w2 = null;

                        _mwetsmpl2 = null;
                    }
                }
                #endregion
                // Recomputed on every call, not only for mass changes, so the average reflects the
                // current w1 and w2 fields.
                _wavg = GetAvg(_w1,_w2,1);


                #region hFlocSedi1 ,hAggrSedi1
                if(propertyName =="hFlocSedi1" || propertyName=="hAggrSedi1")
                {

                    // Needs both heights and a nonzero floc height; e.g. aggregate 8.5 over floc
                    // 10.0 gives 85, rounded to a whole number.
                    if(_haggrsedi1 != null &&  _hflocsedi1 != null && _hflocsedi1.Value != 0)
                    {
                        _sandequi1 = DataConvert.RoundNumeric(_haggrsedi1.Value *100/ _hflocsedi1.Value,0);
                        
                    }
                    else
                    {
                        _sandequi1 = null ;
                        
                    }
                }
                #endregion

                #region hFlocSedi2 , hAggrSedi2
                if(propertyName =="hFlocSedi2" ||propertyName=="hAggrSedi2")
                {

                    // Second specimen, using the same formula and zero guard as SandEqui1.
                    if(_haggrsedi2 !=  null &&  _hflocsedi2 != null && _hflocsedi2.Value !=0)
                    {
                        _sandequi2 =  DataConvert.RoundNumeric(_haggrsedi2.Value *100/ _hflocsedi2.Value,0);
                        
                    }
                    else
                    {
                        _sandequi2 =  null ;
                    }
                }
                #endregion

                    // Like wAvg this is rebuilt on every call, but with zero decimals to match the
                    // sand equivalents.
                    _avgsandequi = GetAvg(_sandequi1,_sandequi2,0);
            }


            /// <summary>
            /// Averages two optional values, rounded to l decimal places. If only one is present it
            /// is returned as it is, without rounding, and if neither is, the result is null. For
            /// example, 25.0 and 26.2 give 25.6.
            /// </summary>
            private decimal? GetAvg(decimal? obj1,decimal? obj2,int l)
            {
                decimal? result = null;
                if(obj1 !=null )
                {
                    if(obj2 !=null)
                    {
                        result = DataConvert.RoundNumeric((obj1.Value + obj2.Value)/2,l);
                    }
                    else
                    {
                        result = obj1;
                    }
                }
                else
                {
                    if(obj2 !=null)
                    {
                        result = obj2;
                    }
                    else
                    {
                        result = null;
                    }
                }

                return result;
                
            }


            #endregion

    }
}
