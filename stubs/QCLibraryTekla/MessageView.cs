// Replacement for the QC library's message window: a title, a message and an OK button.
using System.Windows;
using System.Windows.Controls;

namespace QCLibraryTekla
{
    public class MessageView : Window
    {
        public MessageView(string title, string message)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Button ok = new Button { Content = "OK", Width = 80, Margin = new Thickness(10), IsDefault = true };
            ok.Click += (sender, e) => Close();
            Content = new StackPanel { Children = { new TextBlock { Text = message, Margin = new Thickness(10) }, ok } };
        }
    }
}
