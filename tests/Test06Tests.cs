/*
 * Drives one Test060101Entry the way its form does: every detail collection gets a single row,
 * inputs are written through property setters, and derived ion, solids, CO2 and alkalinity values
 * are read back at once. Each assertion therefore relies on the entry and its rows recalculating
 * during the preceding setters. The titration rows are filled by property name through reflection,
 * which lets one helper serve every titration row whatever its class.
 */
using Entry.TestBase.Test06;
using Xunit;

namespace Entry.Tests
{
    public class Test06Tests
    {
        /// <summary>
        /// Attaches an empty PropertyChanged handler so the entry or row has a subscriber, and
        /// returns the same instance so it can wrap a constructor call inline.
        /// </summary>
        private static T Bind<T>(T e) where T : BaseEntry
        {
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        // Rows 3 to 11 share the titration inputs PV, PConc, PV1 and PV2, set in the form's order.
        private static void Titrate(BaseEntry row, decimal conc, decimal v1, decimal v2, decimal v)
        {
            Bind(row);
            foreach (var p in new[] { ("PV", v), ("PConc", conc), ("PV1", v1), ("PV2", v2) })
            {
                // The property is looked up by name on the row's runtime type. A name the row
                // lacks makes GetProperty return null, and the SetValue call then throws.
                row.GetType().GetProperty(p.Item1).SetValue(row, (decimal?)p.Item2);
            }
        }

        private static Test060101Entry NewEntry()
        {
            var entry = Bind(new Test060101Entry(b => { }, () => { }));
            // Eleven AddNewRow calls give DetailEntry1 to DetailEntry11 one row each, which the
            // tests reach as [0].
            entry.AddNewRow1();
            entry.AddNewRow2();
            entry.AddNewRow3();
            entry.AddNewRow4();
            entry.AddNewRow5();
            entry.AddNewRow6();
            entry.AddNewRow7();
            entry.AddNewRow8();
            entry.AddNewRow9();
            entry.AddNewRow10();
            entry.AddNewRow11();
            return entry;
        }

        [Fact]
        public void Test060101_IonBalanceFromTitrationRows()
        {
            var entry = NewEntry();
            // CO3: 0.05 * |12.40 - 12.00| * 2 * 1000 / 100 = 0.4, * 30 = 12.
            Titrate(entry.DetailEntry6[0], 0.05m, 12.40m, 12.00m, 100m);
            // HCO3: 0.05 * 2.25 * 1000 / 50 = 2.25, * 61 = 137.25.
            Titrate(entry.DetailEntry7[0], 0.05m, 12.40m, 10.15m, 50m);
            // Cl: 0.0141 * 9.25 * 1000 / 50 = 2.6085, * 35.5 = 92.60175 -> 92.6018.
            Titrate(entry.DetailEntry8[0], 0.0141m, 12.35m, 3.10m, 50m);
            // SO4: 0.01 * (5 + 1 - 4) * 1000 / 100 = 0.2, * 48.04 = 9.608 (Vcspt is an input here).
            var so4 = entry.DetailEntry9[0];
            // PVcspt is assigned before Titrate, so the subtracted 4 is already present when the
            // titration inputs arrive.
            so4.PVcspt = 4m;
            Titrate(so4, 0.01m, 5m, 1m, 100m);
            // Anions: 0.4 + 2.25 + 2.6085 + 0.2 = 5.4585 and 12 + 137.25 + 92.6018 + 9.608 = 251.4598.
            Assert.Equal(5.4585m, entry.PNegativeIonEqui);
            Assert.Equal(251.4598m, entry.PNegativeIon);
            // Hardness: 0.02 * 10 * 1000 / 50 = 4; Ca: 0.01 * 7.5 * 1000 / 50 = 1.5, * 20 = 30.
            Titrate(entry.DetailEntry10[0], 0.02m, 12.5m, 2.5m, 50m);
            Titrate(entry.DetailEntry11[0], 0.01m, 20.0m, 12.5m, 50m);
            // Mg = 4 - 1.5 = 2.5, * 12.16 = 30.4; cations 1.5 + 2.5 = 4.0 and 30 + 30.4 = 60.4.
            Assert.Equal(2.5m, entry.PMgEqui);
            Assert.Equal(30.4m, entry.PMg);
            Assert.Equal(4.0m, entry.PPositiveIonEqui);
            Assert.Equal(60.4m, entry.PPositiveIon);
            // Na+K = 5.4585 - 4.0 = 1.4585, * 23 = 33.5455.
            Assert.Equal(1.4585m, entry.PNaKEqui);
            Assert.Equal(33.5455m, entry.PNaK);
        }

        [Fact]
        public void Test060101_SolidsCO2AndAlkalinityRows()
        {
            var entry = NewEntry();
            // Solids in mg/L: 25.1907 - 25.1234 = 0.0673 g, * 10^6 / 200 = 336.5 -> 337.
            var s1 = Bind(entry.DetailEntry1[0]);
            s1.PV = 200m;
            s1.PmContainer = 25.1234m;
            s1.PmContainerSolid = 25.1907m;
            // 336.5 becomes 337, so halves round up here rather than to even.
            Assert.Equal(337m, s1.PSolidCont);
            // Without Na2CO3: 25.0100 - 25 = 0.01 -> 100; the flag pushed from the entry switches
            // to 25.0300 - 0.0150 - 25 = 0.015 -> 150 and tells the form to show the columns.
            bool? shown = null;
            // SetColumns is a settable delegate on the entry, and replacing it captures the bool
            // the entry sends.
            entry.SetColumns = b => shown = b;
            var s2 = Bind(entry.DetailEntry2[0]);
            s2.PV = 100m;
            s2.PmContainer = 25m;
            s2.PmContainerSolid = 25.0100m;
            s2.PmNaCO3 = 0.0150m;
            s2.PmContainerSolidNaCO3 = 25.0300m;
            Assert.Equal(100m, s2.PSolidCont);
            // Only the entry flag changes, yet the row's PSolidCont moves from 100 to 150, so
            // setting PIsContain recalculates existing solids rows.
            entry.PIsContain = true;
            Assert.True(shown);
            Assert.Equal(150m, s2.PSolidCont);
            // Free CO2: 0.01 * |1 - 3| * 44 * 1000 / 100 = 8.8; aggressive CO2 uses 22: 4.4.
            Titrate(entry.DetailEntry3[0], 0.01m, 1m, 3m, 100m);
            // V1 and V2 are swapped relative to row 3, and the absolute difference makes the order
            // irrelevant: 0.01 * 2 * 22 * 1000 / 100 = 4.4.
            Titrate(entry.DetailEntry4[0], 0.01m, 3m, 1m, 100m);
            Assert.Equal(8.8m, entry.DetailEntry3[0].PFreeCO2);
            Assert.Equal(4.4m, entry.DetailEntry4[0].PErosionCO2);
            // Alkalinity: 0.1 * 10.25 * 1000 / 50 = 20.5; a zero volume clears it.
            var alka = entry.DetailEntry5[0];
            Titrate(alka, 0.1m, 10.25m, 0m, 50m);
            Assert.Equal(20.5m, alka.PAlka);
            alka.PV = 0m;
            // A zero volume yields null rather than a division by zero.
            Assert.Null(alka.PAlka);
        }
    }
}
