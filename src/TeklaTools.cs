/*
 * Reads reinforcing bars from the open Tekla model, turns each bar's user and report properties
 * into a QCRebar, and merges identical bars into grouped rows for publishing. It also builds the
 * output file and folder names, the path for publishing, and a hidden ".qc" folder in the model
 * directory. Most of its inputs come from the static settings in ViewTools. Call order matters in
 * two places: GetRebarSelection stores its result in ViewTools.qcRebars before GetGroupRebar can
 * group it, and ReturnPathTep sets FileTep before ReturPathPublic can build a path from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using Tekla.Structures.Drawing;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using ModelObject = Tekla.Structures.Model.ModelObject;
using ModelObjectSelector = Tekla.Structures.Model.UI.ModelObjectSelector;

namespace QC_Management_SendProduction
{
    class TeklaTools
    {
        /// <summary>
        /// Created once when the class is first used and shared by all drawing calls, such as
        /// GetSheetsModel.
        /// </summary>
        static DrawingHandler DrawingHandler = new DrawingHandler();

        /// <summary>
        /// MODEL TEKLA  ACTIVE
        /// </summary>
        public static Model MyModel { get; set; }
        /// <summary>
        /// Rebuilt from scratch by each call to GetSheetsModel.
        /// </summary>
        public static List<ViewModel.EntityDrawing> DrawingsModel { get; set; }
        /// <summary>
        /// Written only by ReturnPathTep and read by ReturPathPublic, so ReturnPathTep must run
        /// first.
        /// </summary>
        public static string FileTep { get; set; }
        public static string ModelPath { get; set; }
        public static string PrefixFile { get; set; }
        public static string NameFile { get; set; }

        public static String ReturnNameFile()
        {

            // The date is the one held in ViewTools.date, formatted as two-digit year, month and
            // day with no separators. The time suffix comes from the current clock.
            string datePrefix = ViewTools.date.ToString("yyMMdd");
            // Hour and minute take two digits each, so 1:15 gives "0115" and 11:05 gives "1105".
            NameFile = datePrefix + "_" + ViewTools.prefix + "_" + ViewTools.description + "_" + DateTime.Now.ToString("HHmm");
            return NameFile;
        }

        /// <summary>
        /// Returns an empty string when the description is empty. Otherwise the date prefix is
        /// joined to the description with an underscore.
        /// </summary>
        public static String ReturnNameFolder()
        {
            string NameFolder = ViewTools.description;
            if (NameFolder == string.Empty)
            {
                return string.Empty;
            }
            string datePrefix = ViewTools.date.ToString("yyMMdd");
            // Trims the ends and turns each remaining space into an underscore, so " Losa 2 "
            // becomes "Losa_2".
            NameFolder = NameFolder.Trim().Replace(' ', '_');
            return datePrefix + "_" + NameFolder;
        }

        /// <summary>
        /// The result is empty unless the user chose their own path. It is also stored in FileTep,
        /// which decides whether ReturPathPublic returns anything.
        /// </summary>
        public static String ReturnPathTep()
        {
            String pathTep = string.Empty;
            if (ViewTools.selectUserPath)
            {
                pathTep = QCLibraryTekla.Paths.StandardPath.ReturnPathTep(ViewTools.path);
            }

            FileTep = pathTep;
            return pathTep;
        }

        /// <summary>
        /// Builds the publishing folder as a "03-Publicado" subfolder next to the file in FileTep,
        /// with the dated folder name from ReturnNameFolder. It returns an empty string when either
        /// part is missing.
        /// </summary>
        public static String ReturPathPublic()
        {
            if(string.IsNullOrEmpty(FileTep)) { return string.Empty; }

            string NameFolder = ReturnNameFolder();
            if (NameFolder == string.Empty)
            {
                return string.Empty;
            }

            string pathFolderPublic = Path.GetDirectoryName (FileTep) + @"\03-Publicado\" + NameFolder;
            return pathFolderPublic;
        }

        /// <summary>
        /// MyModel must already be set. The method returns false only when the model reports no
        /// path. It returns true both when the folder already exists and when it has just been
        /// created.
        /// </summary>
        public static bool CreateLogFolder()
        {
            ModelPath = MyModel.GetInfo().ModelPath;

            if (string.IsNullOrEmpty(ModelPath)) { return false; }

            if (Directory.Exists(ModelPath + "/.qc"))
            {
                return true;
            }

            Directory.CreateDirectory(ModelPath + "/.qc");
            // Marks the new folder as hidden. The attribute is set only when the folder is created
            // here, not on later calls.
            File.SetAttributes(ModelPath + "/.qc", FileAttributes.Hidden);
            return true;
        }

        /// <summary>
        /// GROUP REBARS ENTITY INTERN
        /// </summary>
        /// <returns></returns>
        public static List <QCLibraryTekla.QCRebar> GetGroupRebar()
        {
            // Returns null, not an empty list, when GetRebarSelection has not stored any bars yet.
            if (ViewTools.qcRebars == null || !ViewTools.qcRebars.Any()) { return null; }

            // Bars fall into one group only when every listed field matches. In each group, Count,
            // Total and Weigth are summed, the ids are joined with "/", and distinct publish codes
            // are joined with ",". For example, two matching bars with counts 3 and 5 become one
            // row with Count 8 and IdsGroup "id1/id2". rebarGroup keeps the model objects so that
            // SelectRebarsInModel can select them again.
            List<QCLibraryTekla.QCRebar> rebarsGroup = ViewTools.qcRebars.GroupBy(c => new
            {
                c.Ubication,
                c.Level,
                c.Aplication,
                c.Type,
                c.Number_Element,
                c.Code,
                c.Shape,
                c.QCDimRE,
                c.QCDimRD,
                c.QCDimA,
                c.QCDimB,
                c.QCDimC,
                c.QCDimD,
                c.QCDimE,
                c.QCDimF,
                c.QCDimG,
                c.QCDimH,
                c.QCDimI,
                c.QCDimAlfa,
                c.QCDimBeta,
                c.QCDimGamma,
                c.Diameter,
                c.DiameterString,
                c.LengthFh,
                c.Sheet,
            }).Select(grs => new QCLibraryTekla.QCRebar
            {
                Ubication = grs.Key.Ubication,
                Level = grs.Key.Level,
                Aplication = grs.Key.Aplication,
                Type = grs.Key.Type,
                Number_Element = grs.Key.Number_Element,
                Code = grs.Key.Code,
                Shape = grs.Key.Shape,
                QCDimRE = grs.Key.QCDimRE,
                QCDimRD = grs.Key.QCDimRD,
                QCDimA = grs.Key.QCDimA,
                QCDimB = grs.Key.QCDimB,
                QCDimC = grs.Key.QCDimC,
                QCDimD = grs.Key.QCDimD,
                QCDimE = grs.Key.QCDimE,
                QCDimF = grs.Key.QCDimF,
                QCDimG = grs.Key.QCDimG,
                QCDimH = grs.Key.QCDimH,
                QCDimI = grs.Key.QCDimI,
                QCDimAlfa = grs.Key.QCDimAlfa,
                QCDimBeta = grs.Key.QCDimBeta,
                QCDimGamma = grs.Key.QCDimGamma,
                Count = grs.Sum(x => x.Count),
                Total = grs.Sum(x => x.Total),
                Diameter = grs.Key.Diameter,
                DiameterString = grs.Key.DiameterString,
                LengthFh = grs.Key.LengthFh,
                Weigth = grs.Sum(x => x.Weigth),
                IdsGroup = string.Join("/", grs.Select(i => i.Id)),
                Sheet = grs.Key.Sheet,
                Public_Code = string.Join(",", grs.Select(i => i.Public_Code).Distinct()),
                rebarGroup = grs.Select(x => x.rebar).ToList(),
            }).ToList();

            return rebarsGroup;
        }

        /// <summary>
        /// GET REBAR SELECTION
        /// </summary>
        /// <returns></returns>
        public static List<QCLibraryTekla.QCRebar> GetRebarSelection()
        {
            List<QCLibraryTekla.QCRebar> rebars = new List<QCLibraryTekla.QCRebar>();
            List<ModelObject> rebarsModel = new List<ModelObject>();

            // Value 3 means selection by sheet, which is the fourth entry "By Sheet" in
            // ViewModel.OptionSelection. Every other value is passed to the library selector
            // unchanged.
            if (ViewTools.optionSelection != 3)
            {
                rebarsModel = QCLibraryTekla.SelectionElements.ReturRebarSelection(MyModel, ViewTools.optionSelection);

            }
            else {
                // ShowDialog blocks until the window closes. The checked sheets are then read from
                // ViewTools.drawingsChecked.
                ViewSelectSheets selectionSheets = new ViewSelectSheets();
                selectionSheets.ShowDialog();
                if (ViewTools.drawingsChecked == null || !ViewTools.drawingsChecked.Any()) {
                    QCLibraryTekla.MessageView message = new QCLibraryTekla.MessageView("Warning message", "No sheet has been selected, please select one or more sheets.");
                    message.ShowDialog();
                    return null;
                }

                foreach (Drawing d in ViewTools.drawingsChecked) {
                    List<ModelObject> sheet = GetRebarsInViewThisSheet(MyModel, d);
                    // Union merges the bars found for each sheet and drops any bar equal, by
                    // default equality, to one already collected.
                    rebarsModel =  rebarsModel.Union(sheet).ToList();
                }

            }

            // Returns null both when nothing was found and when the sheet query returned null.
            if ((rebarsModel == null) || !rebarsModel.Any()) { return null; }

            // Each selected object is cast to Reinforcement as the loop reads it.
            foreach (Tekla.Structures.Model.Reinforcement r in rebarsModel)
            {
                QCLibraryTekla.QCRebar qcRb = ReturQCRebar(r);
                rebars.Add(qcRb);
            }

            // Replaces the shared list that GetGroupRebar reads.
            ViewTools.qcRebars = rebars;

            return rebars;
        }

        /// <summary>
        /// Finds the bars whose type is rebar and whose custom QC_SHEET property equals the
        /// drawing's name. A bar whose QC_SHEET differs from the sheet name, even in spelling, is
        /// not returned.
        /// </summary>
        private static System.Collections.Generic.List<ModelObject> GetRebarsInViewThisSheet(Model MyModel, Drawing drawing)
        {
            //get reinfocement in this view
            string sheet = drawing.Name;

            Tekla.Structures.Filtering.BinaryFilterExpressionCollection filters = new Tekla.Structures.Filtering.BinaryFilterExpressionCollection();

            Tekla.Structures.Filtering.BinaryFilterExpression typeFilter = new BinaryFilterExpression(
                new ObjectFilterExpressions.Type(),
                NumericOperatorType.IS_EQUAL,
                new NumericConstantFilterExpression(Tekla.Structures.TeklaStructuresDatabaseTypeEnum.REBAR));

            Tekla.Structures.Filtering.BinaryFilterExpression sheetFilter = new BinaryFilterExpression(
                new ReinforcingBarFilterExpressions.CustomString("QC_SHEET"),
                StringOperatorType.IS_EQUAL,
                new StringConstantFilterExpression(sheet));

            // The first item carries the AND operator that joins it to the second, so both
            // conditions must hold.
            filters.Add(new BinaryFilterExpressionItem(typeFilter, BinaryFilterOperatorType.BOOLEAN_AND));
            filters.Add(new BinaryFilterExpressionItem(sheetFilter));

            // This is a static switch, so it also applies to every enumerator created after this
            // call.
            ModelObjectEnumerator.AutoFetch = true;
            ModelObjectEnumerator itemsEnumerator = MyModel.GetModelObjectSelector().GetObjectsByFilter(filters);


            // A null enumerator yields null, not an empty list. GetRebarSelection treats both the
            // same way.
            if (itemsEnumerator == null) { return null; }

            List<ModelObject> lstReinforcingBar = new List<ModelObject>();

            while (itemsEnumerator.MoveNext())
            {
                // Objects that are not Reinforcement are skipped.
                Tekla.Structures.Model.Reinforcement R = itemsEnumerator.Current as Tekla.Structures.Model.Reinforcement;
                if (R == null)
                    continue;
                lstReinforcingBar.Add(R);

            }
            return lstReinforcingBar;
        }

        /// <summary>
        /// Divides by the multiplier and rounds. It returns 0 for null or for a value that cannot
        /// be converted, because the exception is swallowed.
        /// </summary>
        private static double DoubleValueToDouble(object doubleValue,int decimals, double multiplier)
        {
            double result = 0;
            if (doubleValue == null) { return result; }
            try
            {
                result = Math.Round(Convert.ToDouble(doubleValue) / multiplier, decimals);
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Same conversion as DoubleValueToDouble, but it returns text, with an empty string for
        /// null or bad input. ToString uses the current culture, so the decimal separator depends
        /// on the machine.
        /// </summary>
        private static string DoubleValueToString(object doubleValue,int decimals, double multiplier)
        {
            string doubleString = string.Empty;

            if (doubleValue == null){ return doubleString; }
            try
            {
                doubleString = Math.Round(Convert.ToDouble(doubleValue) / multiplier, decimals).ToString();
            }
            catch
            {
            }

            return doubleString;
        }

        /// <summary>
        /// Rounds without scaling. With 0 decimals, 89.6 becomes "90".
        /// </summary>
        private static string AngleValueToString(object angleValue, int decimals)
        {
            string doubleString = string.Empty;

            if (angleValue == null) { return doubleString; }
            try
            {
                doubleString = Math.Round(Convert.ToDouble(angleValue), decimals).ToString();
            }
            catch
            {
            }

            return doubleString;
        }

        /// <summary>
        /// Returns an empty string for a missing key, because a Hashtable lookup of a missing key
        /// gives null.
        /// </summary>
        private static string StringValueToString(object stringValue)
        {
            string stringString = string.Empty;

            if (stringValue == null) { return stringString; }
            try
            {
                stringString = stringValue.ToString();
            }
            catch
            {
            }

            return stringString;
        }

        /// <summary>
        /// METODOS AUXILIARES PARA QC REBAR
        /// </summary>
        /// <param name="R"></param>
        /// <returns></returns>
        public static QCLibraryTekla.QCRebar ReturQCRebar(Tekla.Structures.Model.Reinforcement R)
        {
            QCLibraryTekla.QCRebar qcRebar = new QCLibraryTekla.QCRebar();
            Hashtable userProperties = new Hashtable();
            // The hashtable is filled first with user properties. The report-property call then
            // adds the names listed in Attributes to the same table, so one lookup table serves
            // all later reads.
            R.GetAllUserProperties(ref userProperties);

            QCLibraryTekla.Attributes attributes = new QCLibraryTekla.Attributes();
            R.GetAllReportProperties(attributes.ArrayString, attributes.ArrayDouble, attributes.ArrayInteger, ref userProperties);

            //Report description
            qcRebar.Ubication = StringValueToString(userProperties["QC_UBICATION"]);
            qcRebar.Level = StringValueToString(userProperties["QC_LEVEL"]);
            qcRebar.Aplication = StringValueToString(userProperties["QC_APPLICATION"]);
            qcRebar.Type = StringValueToString(userProperties["QC_TYPE"]);
            // Each bar counts as one element, so Total below equals Count.
            qcRebar.Number_Element = 1;
            qcRebar.Code = StringValueToString(userProperties["QC_MARK"]);

            //informacion
            qcRebar.Shape = StringValueToString(userProperties["QC_SHAPE"]);
            // Lengths are divided by 1000. The two radius values keep 3 decimals and the lettered
            // dimensions keep 2, so a QC_DIM_A of 1234.5 becomes "1.23".
            qcRebar.QCDimRE = DoubleValueToString(userProperties["QC_DIM_TD"], 3, 1000);
            qcRebar.QCDimRD = DoubleValueToString(userProperties["QC_DIM_R"], 3, 1000);
            qcRebar.QCDimA = DoubleValueToString(userProperties["QC_DIM_A"], 2, 1000);
            qcRebar.QCDimB = DoubleValueToString(userProperties["QC_DIM_B"], 2, 1000);
            qcRebar.QCDimC = DoubleValueToString(userProperties["QC_DIM_C"], 2, 1000);
            qcRebar.QCDimD = DoubleValueToString(userProperties["QC_DIM_D"], 2, 1000);
            qcRebar.QCDimE = DoubleValueToString(userProperties["QC_DIM_E"], 2, 1000);
            qcRebar.QCDimF = DoubleValueToString(userProperties["QC_DIM_F"], 2, 1000);
            qcRebar.QCDimG = DoubleValueToString(userProperties["QC_DIM_G"], 2, 1000);
            qcRebar.QCDimH = DoubleValueToString(userProperties["QC_DIM_H1"], 2, 1000);
            qcRebar.QCDimI = DoubleValueToString(userProperties["QC_DIM_I"], 2, 1000);
            qcRebar.QCDimAlfa = AngleValueToString(userProperties["QC_ANG_S"],0);
            qcRebar.QCDimBeta = AngleValueToString(userProperties["QC_ANG_T"], 0);
            qcRebar.QCDimGamma = AngleValueToString(userProperties["QC_ANG_U"], 0);

            //cantidad
            qcRebar.Count = Convert.ToInt32(userProperties["NUMBER"]);
            // A missing property converts to 0. A diameter of 0 then gives an empty diameter label
            // and a unit weight of 0.
            qcRebar.Diameter = Convert.ToDouble(userProperties["DIAMETER_NOMINAL"]);
            qcRebar.DiameterString = ReturnValueDiameterForNomimal(qcRebar.Diameter);
            qcRebar.Length = DoubleValueToDouble(userProperties["QC_LENGTH"], 2, 1000);

            // When the flag is set, the two lengths match and the weight is read from
            // QC_TOTALWEIGHT. Otherwise the weight is worked out from the model's LENGTH and the
            // unit weight table.
            if (ViewTools.lengthIsNotFehab)
            {
                qcRebar.LengthFh = qcRebar.Length;
                qcRebar.Weigth = DoubleValueToDouble(userProperties["QC_TOTALWEIGHT"],3,1);
            }
            else
            {
                double weigthUnit = ReturnValueUnitWeigthForNomimal(qcRebar.Diameter);
                qcRebar.LengthFh = DoubleValueToDouble(userProperties["LENGTH"], 2, 1000);
                // For example, Count 4, LengthFh 2.5 and a diameter that rounds to 0.013 (unit
                // 0.888) give 1 × 4 × 2.5 × 0.888 = 8.88. A diameter not in the table makes the
                // weight 0.
                qcRebar.Weigth = Math.Round(qcRebar.Number_Element * qcRebar.Count * qcRebar.LengthFh * weigthUnit, 3);
            }

            qcRebar.Sheet = StringValueToString(userProperties["QC_SHEET"]);
            qcRebar.Op = StringValueToString(userProperties["QC_OP"]);

            //auxiliar _temp
            qcRebar.Id = R.Identifier.GUID.ToString();
            qcRebar.GuidRb = R.Identifier.GUID;
            // These flags are stored as integers here, while the "ho" and "dob" columns in
            // CreateDataTable are bool.
            qcRebar.Do = Convert.ToInt32(userProperties["QC_DOBLADO"]);
            qcRebar.Ho = Convert.ToInt32(userProperties["QC_HABILITADO"]);
            qcRebar.rebar = R;
            qcRebar.Total = qcRebar.Number_Element * qcRebar.Count;
            qcRebar.Public_Code = StringValueToString(userProperties["QC_PUBLISH"]);

            return qcRebar;
        }

        /// <summary>
        /// Builds an empty table with fixed column names and types. Callers that fill it must use
        /// these exact names and value types, for example int for "count" and double for "weight".
        /// </summary>
        public static DataTable CreateDataTable()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ubication", typeof(string));
            dataTable.Columns.Add("level", typeof(string));
            dataTable.Columns.Add("aplication", typeof(string));
            dataTable.Columns.Add("type", typeof(string));
            dataTable.Columns.Add("number_element", typeof(int));
            dataTable.Columns.Add("Code", typeof(string));
            dataTable.Columns.Add("shape", typeof(string));
            dataTable.Columns.Add("special_radio", typeof(string));
            dataTable.Columns.Add("radio", typeof(string));
            dataTable.Columns.Add("a", typeof(string));
            dataTable.Columns.Add("b", typeof(string));
            dataTable.Columns.Add("c", typeof(string));
            dataTable.Columns.Add("d", typeof(string));
            dataTable.Columns.Add("e", typeof(string));
            dataTable.Columns.Add("f", typeof(string));
            dataTable.Columns.Add("g", typeof(string));
            dataTable.Columns.Add("h", typeof(string));
            dataTable.Columns.Add("i", typeof(string));
            dataTable.Columns.Add("alfa", typeof(string));
            dataTable.Columns.Add("beta", typeof(string));
            dataTable.Columns.Add("gamma", typeof(string));
            dataTable.Columns.Add("count", typeof(int));
            dataTable.Columns.Add("diameterString", typeof(string));
            dataTable.Columns.Add("diameter", typeof(string));
            dataTable.Columns.Add("Long SL", typeof(double));
            dataTable.Columns.Add("Long FH", typeof(double));
            dataTable.Columns.Add("weight", typeof(double));
            dataTable.Columns.Add("sheet", typeof(string));
            dataTable.Columns.Add("public", typeof(string));
            dataTable.Columns.Add("order", typeof(string));
            dataTable.Columns.Add("ho", typeof(bool));
            dataTable.Columns.Add("dob", typeof(bool));
            dataTable.Columns.Add("id", typeof(int));
            dataTable.Columns.Add("guid", typeof(string));
            return dataTable;
        }

        private static String ReturnValueDiameterForNomimal(double diameterNominal)
        {
            // Divides by 1000 and rounds to 4 decimals so the exact double cases can match. A
            // nominal value of 6.5 becomes 0.0065 and gives "6mm". Any value not listed gives an
            // empty string.
            diameterNominal = Math.Round(diameterNominal / 1000, 4);
            switch (diameterNominal)
            {
                case 0.0065: return "6mm";
                case 0.0086: return "8mm";
                case 0.0103: return "3/8\"";
                case 0.013: return "12mm";
                case 0.0137: return "1/2\"";
                case 0.0173: return "5/8\"";
                case 0.021: return "3/4\"";
                case 0.0279: return "1\"";
                case 0.0394: return "1 3/8\"";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same rounding and case keys as ReturnValueDiameterForNomimal. A new diameter
        /// must be added to both tables, or its weight will be 0.
        /// </summary>
        private static double ReturnValueUnitWeigthForNomimal(double diameterNominal)
        {
            diameterNominal = Math.Round(diameterNominal / 1000, 4);
            switch (diameterNominal)
            {
                case 0.0065: return 0.222;
                case 0.0086: return 0.395;
                case 0.0103: return 0.560;
                case 0.013: return 0.888;
                case 0.0137: return 0.994;
                case 0.0173: return 1.552;
                case 0.021: return 2.235;
                case 0.0279: return 3.973;
                case 0.0394: return 7.907;
                default: return 0;
            }
        }
        public static List<ViewModel.EntityDrawing> GetSheetsModel()
        {
            // Returns null when the drawing side is not connected, so callers must expect null as
            // well as a list.
            if (! DrawingHandler.GetConnectionStatus()) { return null; }

            DrawingEnumerator drawings = DrawingHandler.GetDrawings();
            DrawingsModel = new List<ViewModel.EntityDrawing>();

            while (drawings.MoveNext())
            {
                Drawing item = drawings.Current;

                if (item == null)
                    continue;

                ViewModel.EntityDrawing entity = new ViewModel.EntityDrawing();
                entity.Name = item.Name;
                // Every sheet starts unchecked.
                entity.IsChecked = false;
                entity.drawing = item;
                DrawingsModel.Add(entity);
            }

            return DrawingsModel;
        }

        /// <summary>
        /// GET PROJECT INFO CODE PROJECT
        /// </summary>
        public static string GetProjectCode()
        {
            // Opens a new model handle on each call instead of using MyModel.
            Model model = new Model();
            if (model == null)
            {
                return string.Empty;
            }

            return model.GetProjectInfo().ProjectNumber;
        }

        /// <summary>
        /// Expects grouped rows from GetGroupRebar, because it walks each row's rebarGroup. Rows
        /// built one at a time by ReturQCRebar set rebar, not rebarGroup.
        /// </summary>
        public static void SelectRebarsInModel(List<QCLibraryTekla.QCRebar> rebars)
        {
            ArrayList selectObject = new ArrayList();

            foreach (QCLibraryTekla.QCRebar item in rebars)
            {
                foreach (Reinforcement r in item.rebarGroup)
                {
                    selectObject.Add(r);
                }
            }

            // Gathers the bars of all rows into one list and selects them in a single call.
            ModelObjectSelector selection = new ModelObjectSelector();
            selection.Select(selectObject);
        }
    }
}
