using System.Linq;
using System.Windows;

namespace QC_Management_SendProduction
{
    /// <summary>
    /// The model's drawings as check boxes; once closed with OK, ViewTools.drawingsChecked holds
    /// the checked ones, otherwise none.
    /// </summary>
    public partial class ViewSelectSheets : Window
    {
        public ViewSelectSheets()
        {
            InitializeComponent();
            ViewTools.drawingsChecked = null;
            listSheets.ItemsSource = TeklaTools.DrawingsModel;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            ViewTools.drawingsChecked = TeklaTools.DrawingsModel?.Where(x => x.IsChecked == true).Select(x => x.drawing).ToList();
            Close();
        }
    }
}
