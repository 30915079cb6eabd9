/*
 * Serializable entity deriving from BaseEntry that adds only an empty constructor.
 */
using System;

namespace Entry.DeviceManage
{
    [Serializable]
    public class DeviceUseCondition : BaseEntry
    {
        public DeviceUseCondition()
        {

        }
    }
}
