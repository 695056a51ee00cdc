/*
 * Routes log text from the shared Data.Show object into a WPF TextBox. Constructing an EventUser
 * installs a fresh Data instance and subscribes to its NewInfo event; removeDataHandler
 * unsubscribes from whatever Data.Show holds at that time.
 */
using System.Windows.Controls;

namespace ControlModule.Lib
{

    public class DataInfoEventArgs : System.EventArgs
    {
        public DataInfoEventArgs(string data)
        {
            Data = data;
        }
        public string Data { get; private set; }
    }
    public class EventUser
    {
        private TextBox textbox;
        public EventUser(TextBox textbox)
        {
            this.textbox = textbox;
            initEvent();
        }
        private void initEvent()
        {
            if (Data.Show == null)
            {
                Data.Show = new Data();
                Data.initFlag = true;
            }
            else
            {
                Data.Show = new Data();
                Data.initFlag = true;
            }
            Data.Show.NewInfo += NewDataHandler;
        }
        /// <summary>
        /// Appends through the TextBox's Dispatcher so the event can be raised from a non-UI
        /// thread; any failure is swallowed, so lost text goes unreported.
        /// </summary>
        private async void NewDataHandler(object sender, DataInfoEventArgs e)
        {
            try
            {
                await textbox.Dispatcher.InvokeAsync(() =>
                {
                    textbox.AppendText(e.Data);
                });
            }
            catch { }
            return;
        }
        public void removeDataHandler()
        {
            Data.Show.NewInfo -= NewDataHandler;
        }
    }
}
