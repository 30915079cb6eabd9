/*
 * Declares a serializable entry that adds no members to TestGradDetailEntry_2.
 */
using System;
using Utlity;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050404DetailEntry2 : TestGradDetailEntry_2
    {

    }
}
