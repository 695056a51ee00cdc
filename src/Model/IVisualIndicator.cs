/*
 * Lists the status bar, text blocks, IP text box and label that DeviceEvent keeps as static fields
 * to show addresses, ports and sync state.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using static ControlModule.Lib.Data;
using ControlModule.Controller;

#endregion

namespace ControlModule.Model
{
    interface IVisualIndicator
    {      
      System.Windows.Controls.Primitives.StatusBarItem statBar { get; set; }
      TextBlock serverIPTextBlock { get; set; }
      TextBlock serverPortTextBlock { get; set; }
      TextBlock clientIPTextBlock { get; set; }
      TextBlock clientPortTextBlock { get; set; }
      TextBox ipTextBox { get; set; }
      /// <summary>
      /// DeviceEvent writes "Synchronized" or "Not Synchronized" to its matching label.
      /// </summary>
      Label SynchroStatus { get; set; }
      string clientIP { get; set; }
    }
}
