namespace ControlModule.Lib
{
    /// <summary>
    /// The activity log's source: Msg raises NewInfo, which EventUser appends to the log box.
    /// Show stays null until an EventUser is created.
    /// </summary>
    public class Data
    {
        public static Data Show;
        public static bool initFlag;
        public event System.EventHandler<DataInfoEventArgs> NewInfo;

        public void Msg(string text)
        {
            NewInfo?.Invoke(this, new DataInfoEventArgs(text));
        }
    }
}
