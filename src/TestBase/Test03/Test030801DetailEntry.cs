/*
 * Callback type passing one string value to its handler.
 */
using Utlity;

namespace Entry.TestBase.Test03
{
    public delegate void SetRockProp(string rockProp);
}
