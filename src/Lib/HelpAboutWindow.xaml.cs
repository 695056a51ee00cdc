/*
 * A small modeless window that shows a title and centred text; the constructor calls Show itself,
 * so creating the object is enough to display it. Errors while closing are shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ControlModule.Lib
{

    public partial class HelpAboutWindow : Window
    {

        public HelpAboutWindow(string t, string s)
        {
            InitializeComponent();

            Title = t;
            aboutBox.AppendText(s);
            aboutBox.HorizontalContentAlignment = HorizontalAlignment.Center;
            aboutBox.VerticalContentAlignment = VerticalAlignment.Center;

            Show();
        }
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                _ = MessageBox.Show(ex.Message);
            }
        }
    }
}
