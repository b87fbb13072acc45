/*
 * Data-bound view model for the selection window. Its constructor makes sure TeklaTools.MyModel
 * exists. If no model is open, it shows a warning and leaves every list null. Otherwise it fills
 * the fixed option lists, the drawing list and the project code.
 */
using QC_Management_SendProduction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Controls;
using Tekla.Structures.Drawing;

namespace QC_Management_SendProduction
{
    public class ViewModel
    {
        public ViewModel()
        {
            // Creates the model handle only once, and TeklaTools reuses it afterwards.
            if (TeklaTools.MyModel == null) { TeklaTools.MyModel = new Tekla.Structures.Model.Model(); }

            if (! TeklaTools.MyModel.GetConnectionStatus())
            {
                QCLibraryTekla.MessageView message = new QCLibraryTekla.MessageView("Warning message", "No open tekla model was found");
                message.ShowDialog();
            }
            else
            {
                // Runs only when a model is connected. The lists stay null when it is not.
                FillListsSelection();

                SheetDetails = TeklaTools.GetSheetsModel();
                CodeProject = TeklaTools.GetProjectCode();
            }
        }

        /// <summary>
        /// One row in the sheet list, wrapping a drawing and whether the user checked it.
        /// </summary>
        public class EntityDrawing
        {
            public int Id { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Nullable, so a bound checkbox can also hold an undecided state. GetSheetsModel
            /// always starts it at false.
            /// </summary>
            public Boolean? IsChecked { get; set; }
            public Drawing drawing { get; set; }
        }

        private List<EntityDrawing> _SheetDetails;
        public List<EntityDrawing> SheetDetails
        {
            get { return _SheetDetails; }
            set
            {
                _SheetDetails = value;
            }
        }

        private List<String> _OptionSelection;
        public List<String> OptionSelection{
            get { return _OptionSelection; }
            set
            {
                _OptionSelection = value;
            }
        }

        private List<String> _OptionCategories;
        public List<String> OptionCategories{
            get { return _OptionCategories; }
            set
            {
                _OptionCategories = value;
            }
        }

        private List<String> _CreateUsers;
        public List<String> CreateUsers
        {
            get { return _CreateUsers; }
            set
            {
                _CreateUsers = value;
            }
        }

        private string _CodeProject;
        public String CodeProject
        {
            get { return _CodeProject; }
            set
            {
                _CodeProject = value;
            }
        }

        private void FillListsSelection()
        {
            // The order matters. The fourth entry, "By Sheet", matches the value 3 that
            // TeklaTools.GetRebarSelection treats as sheet selection.
            _OptionSelection = new List<string>();
            _OptionSelection.Add("By Concrete");
            _OptionSelection.Add("By Rebars");
            _OptionSelection.Add("All in Document");
            _OptionSelection.Add("By Sheet");

            _OptionCategories = new List<string>();
            _OptionCategories.Add("Cimentación");
            _OptionCategories.Add("Verticales");
            _OptionCategories.Add("Horizontales");
            _OptionCategories.Add("Cisterna");
            _OptionCategories.Add("Varios");

            _CreateUsers = new List<string>();
            // Replaces the list created just above with the values of the user entries the library
            // returns.
            _CreateUsers = QCLibraryTekla.LicenseLocal.ReturnUsersQC().Select(x => x.Value).ToList();
        }
    }
}
