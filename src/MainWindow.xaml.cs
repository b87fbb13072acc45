/*
 * Collects the user's choices from the window into ViewTools' static fields and runs the rebar
 * actions with them. Getting rebars reads the fields, loads the selection and its groups through
 * TeklaTools, and shows each group as a table row numbered from 1. Selecting in the model turns
 * the chosen rows back into groups by that number. Sending to production reads the fields again,
 * may replace the path with a public one, then runs SendProduction.
 */
using QCLibraryTekla;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace QC_Management_SendProduction
{
    /// <summary>
    /// The fields are handed to ViewTools when a button is pressed, then TeklaTools and
    /// SendProduction read them from there.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            DataContext = new ViewModel();
            InitializeComponent();
            Title += " " + CommonAssemblyInfo.Number;
            datePicker.SelectedDate = DateTime.Today;
            textPath.Text = TeklaTools.MyModel.GetInfo().ModelPath;
            // Hooked after the model's folder is shown, so only the user's own change counts.
            textPath.TextChanged += (sender, e) => ViewTools.selectUserPath = true;
        }

        private void ReadFields()
        {
            // SelectedIndex is -1 when no option is chosen.
            ViewTools.optionSelection = comboSelection.SelectedIndex;
            ViewTools.description = comboDescription.Text;
            ViewTools.prefix = textPrefix.Text;
            ViewTools.user = comboUser.Text;
            // With no date picked, today is used.
            ViewTools.date = datePicker.SelectedDate.GetValueOrDefault(DateTime.Today);
            ViewTools.path = textPath.Text;
            // IsChecked is a nullable bool, so an unset box counts as false.
            ViewTools.lengthIsNotFehab = checkLengthIsNotFehab.IsChecked == true;
        }

        private void ButtonGetRebars_Click(object sender, RoutedEventArgs e)
        {
            ReadFields();
            // Both lists are filled, or emptied, together: SendProduction checks one and writes
            // the other.
            ViewTools.qcRebars = TeklaTools.GetRebarSelection();
            ViewTools.qcRebarsGroup = TeklaTools.GetGroupRebar();

            DataTable dataTable = TeklaTools.CreateDataTable();
            // Numbering from 1 matches the index lookup in ButtonSelectInModel_Click: the third
            // group gets id 3 and is read back from index 2.
            int id = 1;
            // A null group list leaves the table empty.
            foreach (QCRebar r in ViewTools.qcRebarsGroup ?? new List<QCRebar>())
            {
                // Rows.Add fills columns by position, so this order must follow the columns
                // CreateDataTable defines; Ho and Do become true for any nonzero value.
                dataTable.Rows.Add(r.Ubication, r.Level, r.Aplication, r.Type, r.Number_Element, r.Code, r.Shape,
                    r.QCDimRE, r.QCDimRD, r.QCDimA, r.QCDimB, r.QCDimC, r.QCDimD, r.QCDimE, r.QCDimF, r.QCDimG, r.QCDimH, r.QCDimI,
                    r.QCDimAlfa, r.QCDimBeta, r.QCDimGamma, r.Count, r.DiameterString, r.Diameter.ToString(),
                    r.Length, r.LengthFh, r.Weigth, r.Sheet, r.Public_Code, r.Op, r.Ho != 0, r.Do != 0, id++, r.IdsGroup);
            }
            dataGridRebars.ItemsSource = dataTable.DefaultView;
        }

        private void ButtonSelectInModel_Click(object sender, RoutedEventArgs e)
        {
            // The id column is the row's number in qcRebarsGroup, from 1.
            List<QCRebar> groups = dataGridRebars.SelectedItems.Cast<DataRowView>()
                .Select(row => ViewTools.qcRebarsGroup[(int)row["id"] - 1]).ToList();
            TeklaTools.SelectRebarsInModel(groups);
        }

        private void ButtonSendProduction_Click(object sender, RoutedEventArgs e)
        {
            ReadFields();
            TeklaTools.ReturnPathTep();
            string pathPublic = TeklaTools.ReturPathPublic();
            // An empty result keeps the path typed in the window, which ReadFields has just
            // stored.
            if (pathPublic != string.Empty)
            {
                ViewTools.path = pathPublic;
            }
            SendProduction.Execute();
        }
    }
}
