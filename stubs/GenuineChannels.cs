// Stands in for the third-party remoting library Belikov.GenuineChannels (its global event only):
// EntryServer subscribes to the event; with the plain tcp channel of .NET Remoting nothing raises it.
using System;

namespace Belikov.GenuineChannels.DotNetRemotingLayer
{
    public delegate void GenuineChannelsGlobalEventHandler(object sender, GenuineEventArgs e);

    public class GenuineEventArgs : EventArgs
    {
    }

    public class GenuineGlobalEventProvider
    {
        public static event GenuineChannelsGlobalEventHandler GenuineChannelsGlobalEvent;
    }
}
