using System.Windows;

namespace QC_Management_SendProduction
{
    public partial class App : Application
    {
    }
}
