namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// The time of day at which the device can be explored from a PC by wifi: WindowWakeUpOnTime's
    /// choice of hour and minute, under its own title.
    /// </summary>
    public class WindowExploreFromPcByWifi : WindowWakeUpOnTime
    {
        public WindowExploreFromPcByWifi(string arg)
            : base(arg)
        {
            Title = Properties.Resources.ExploreFromPcByWifi;
        }
    }
}
