/*
 * Exercises TeklaTools and SendProduction against the in-memory Tekla model. Each test inserts
 * bars that carry QC user properties, then checks how those bars are read into QCRebar rows,
 * grouped, selected, filtered by sheet, named and stamped. The calls read static settings on
 * ViewTools and TeklaTools, so each test sets the ones it relies on before calling. The model's
 * objects, the selection and the drawing list are static and never cleared, so objects pile up
 * from test to test; tests that count results give their sheet or drawing a fresh Guid name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QCLibraryTekla;
using Tekla.Structures.Drawing;
using Tekla.Structures.Model;
using Xunit;

// The model, ViewTools and TeklaTools are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QC_Management_SendProduction.Tests
{
    public class JobsTests
    {
        /// <summary>
        /// Inserts a bar into the shared model; its stored values feed both user and report reads.
        /// The defaults are sheet S-01, diameter 12.95, NUMBER 10, QC_LENGTH 5000 and LENGTH 6000,
        /// and the expected values below are traced from these.
        /// </summary>
        static Reinforcement Bar(string sheet = "S-01", double diameter = 12.95)
        {
            Reinforcement bar = new Reinforcement();
            bar.SetUserProperty("QC_UBICATION", "Losa");
            bar.SetUserProperty("QC_SHEET", sheet);
            bar.SetUserProperty("QC_DIM_A", 1234.5);
            bar.SetUserProperty("QC_ANG_S", 89.6);
            bar.SetUserProperty("NUMBER", 10);
            bar.SetUserProperty("DIAMETER_NOMINAL", diameter);
            bar.SetUserProperty("LENGTH", 6000.0);
            bar.SetUserProperty("QC_LENGTH", 5000.0);
            bar.SetUserProperty("QC_TOTALWEIGHT", 40.1234);
            bar.Insert();
            return bar;
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The in-memory model counts as connected only while ModelPath is non-empty, so an empty
        /// path acts as a closed model.
        /// </summary>
        static void OpenModel(string path) { new Model().GetInfo().ModelPath = path; }

        [Fact]
        public void ReadsBarInMetresWithDiameterNameAndWeightFromLength()
        {
            ViewTools.lengthIsNotFehab = false;
            Reinforcement bar = Bar();

            QCRebar qcRebar = TeklaTools.ReturQCRebar(bar);

            Assert.Equal("Losa", qcRebar.Ubication);
            // Dimensions come out as metre strings: 1234.5 gives 1.23 and the 89.6 angle gives 90.
            // A dimension with no property, such as QC_DIM_B, gives an empty string.
            Assert.Equal(1.23.ToString(), qcRebar.QCDimA);
            Assert.Equal("90", qcRebar.QCDimAlfa);
            Assert.Equal(string.Empty, qcRebar.QCDimB);
            Assert.Equal(10, qcRebar.Count);
            Assert.Equal(10, qcRebar.Total);
            Assert.Equal("12mm", qcRebar.DiameterString);
            // With the flag false, Length comes from QC_LENGTH (5000 to 5.0) and LengthFh from
            // LENGTH (6000 to 6.0). Diameter 12.95 reads as 12mm, and the weight follows the 6 m
            // length of ten bars, not QC_TOTALWEIGHT.
            Assert.Equal(5.0, qcRebar.Length);
            Assert.Equal(6.0, qcRebar.LengthFh);
            Assert.Equal(53.28, qcRebar.Weigth);
            Assert.Equal(bar.Identifier.GUID.ToString(), qcRebar.Id);
            Assert.Same(bar, qcRebar.rebar);
        }

        [Fact]
        public void ReadsWeightFromTotalWeightWhenLengthIsNotFehabAndNoneForUnknownDiameter()
        {
            // With the flag set, LengthFh also takes QC_LENGTH (5.0), and the weight is
            // QC_TOTALWEIGHT rounded from 40.1234 to 40.123. The flag is cleared again so that the
            // second read differs only in diameter.
            ViewTools.lengthIsNotFehab = true;
            QCRebar notFehab = TeklaTools.ReturQCRebar(Bar());
            ViewTools.lengthIsNotFehab = false;
            QCRebar unknown = TeklaTools.ReturQCRebar(Bar(diameter: 15));

            Assert.Equal(5.0, notFehab.LengthFh);
            Assert.Equal(40.123, notFehab.Weigth);
            Assert.Equal(string.Empty, unknown.DiameterString);
            // A diameter of 15 gets no name, and with it no weight.
            Assert.Equal(0, unknown.Weigth);
        }

        [Fact]
        public void GroupsEqualBarsSummedAndOthersApart()
        {
            ViewTools.lengthIsNotFehab = false;
            ViewTools.qcRebars = new List<QCRebar> { TeklaTools.ReturQCRebar(Bar()), TeklaTools.ReturQCRebar(Bar()), TeklaTools.ReturQCRebar(Bar("S-02")) };

            List<QCRebar> groups = TeklaTools.GetGroupRebar();

            Assert.Equal(2, groups.Count);
            // The two equal S-01 rows merge: counts add (10 + 10) and weights add (53.28 × 2 =
            // 106.56). Their Ids are joined with "/" in list order and their bars are kept in
            // rebarGroup, while the S-02 row stays apart.
            Assert.Equal(20, groups[0].Count);
            Assert.Equal(20, groups[0].Total);
            Assert.Equal(106.56, groups[0].Weigth, 6);
            Assert.Equal(ViewTools.qcRebars[0].Id + "/" + ViewTools.qcRebars[1].Id, groups[0].IdsGroup);
            Assert.Equal(new[] { ViewTools.qcRebars[0].rebar, ViewTools.qcRebars[1].rebar }, groups[0].rebarGroup);
            Assert.Equal(10, groups[1].Count);

            ViewTools.qcRebars = new List<QCRebar>();
            // An empty list of rows gives null rather than an empty list.
            Assert.Null(TeklaTools.GetGroupRebar());
        }

        [Fact]
        public void SelectsEveryBarOfTheGroupsInModel()
        {
            Reinforcement first = Bar(), second = Bar();
            // Every bar of every group goes into the model selection, which is read back below
            // through the static UI selector.
            TeklaTools.SelectRebarsInModel(new List<QCRebar> { new QCRebar { rebarGroup = new List<Reinforcement> { first, second } } });

            ModelObjectEnumerator selected = new Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects();
            List<ModelObject> objects = new List<ModelObject>();
            while (selected.MoveNext()) { objects.Add(selected.Current); }
            Assert.Equal(new ModelObject[] { first, second }, objects);
        }

        [Fact]
        public void ReadsOnlyTheBarsOfTheSheet()
        {
            // The Guid sheet name keeps out S-01 and S-02 bars left in the shared model by other
            // tests. The part on this sheet must not be returned.
            string sheet = Guid.NewGuid().ToString();
            Reinforcement first = Bar(sheet), second = Bar(sheet);
            Bar("S-other");
            Part part = new Part();
            part.SetUserProperty("QC_SHEET", sheet);
            part.Insert();

            // The method is private and is found by name, so renaming it or changing its
            // parameters breaks this test only at run time.
            MethodInfo read = typeof(TeklaTools).GetMethod("GetRebarsInViewThisSheet", BindingFlags.NonPublic | BindingFlags.Static);
            List<ModelObject> bars = (List<ModelObject>)read.Invoke(null, new object[] { new Model(), new Drawing { Name = sheet } });

            Assert.Equal(new ModelObject[] { first, second }, bars);
        }

        [Fact]
        public void NamesTheFileAndTheFolderFromDatePrefixAndDescription()
        {
            ViewTools.date = new DateTime(2024, 3, 7);
            ViewTools.prefix = "P1";
            ViewTools.description = " Losa N2 ";

            // The name starts with the yyMMdd date, the prefix and the untrimmed description, each
            // followed by an underscore. The call also stores the name in TeklaTools.NameFile.
            string nameFile = TeklaTools.ReturnNameFile();

            Assert.StartsWith("240307_P1_ Losa N2 _", nameFile);
            Assert.Equal(nameFile, TeklaTools.NameFile);
            // The folder name is the date, then the trimmed description with its spaces turned to
            // underscores. An empty description gives an empty name, not the date alone.
            Assert.Equal("240307_Losa_N2", TeklaTools.ReturnNameFolder());
            ViewTools.description = string.Empty;
            Assert.Equal(string.Empty, TeklaTools.ReturnNameFolder());
        }

        [Fact]
        public void PublishFolderOnlyBesideTheTepOfAChosenFolder()
        {
            string folder = NewFolder();
            string tep = Path.Combine(folder, "project.tep");
            File.WriteAllText(tep, string.Empty);
            ViewTools.date = new DateTime(2024, 3, 7);
            ViewTools.description = "Losa N2";
            ViewTools.path = folder;

            ViewTools.selectUserPath = true;
            // With the user's folder chosen, the .tep is looked up there, and the publish path is
            // that folder, then 03-Publicado, then the folder name. No description means no folder
            // name and so no path.
            Assert.Equal(tep, TeklaTools.ReturnPathTep());
            Assert.Equal(folder + @"\03-Publicado\240307_Losa_N2", TeklaTools.ReturPathPublic());
            ViewTools.description = string.Empty;
            Assert.Equal(string.Empty, TeklaTools.ReturPathPublic());

            ViewTools.description = "Losa N2";
            ViewTools.selectUserPath = false;
            // With selectUserPath off, both reads give empty even though ViewTools.path holds a
            // .tep.
            Assert.Equal(string.Empty, TeklaTools.ReturnPathTep());
            Assert.Equal(string.Empty, TeklaTools.ReturPathPublic());
        }

        [Fact]
        public void CreatesTheLogFolderOnlyForAModelWithAPath()
        {
            string folder = NewFolder();
            TeklaTools.MyModel = new Model();
            OpenModel(folder);

            // A .qc folder is created inside the model's folder and ModelPath takes that folder;
            // with no model path the call returns false.
            Assert.True(TeklaTools.CreateLogFolder());
            Assert.True(Directory.Exists(Path.Combine(folder, ".qc")));
            Assert.Equal(folder, TeklaTools.ModelPath);

            OpenModel(string.Empty);
            Assert.False(TeklaTools.CreateLogFolder());
        }

        [Fact]
        public void StampsThePublishedFileNameOnEachBar()
        {
            Reinforcement bar = Bar();
            // The second row has no bar, so stamping has to pass over rows without a
            // Reinforcement; an exception there would fail this test.
            ViewTools.qcRebars = new List<QCRebar> { TeklaTools.ReturQCRebar(bar), new QCRebar() };
            TeklaTools.NameFile = "240307_P1_Losa_95";

            SendProduction.ChangeParemeterPublishCode();

            Hashtable properties = new Hashtable();
            bar.GetAllUserProperties(ref properties);
            Assert.Equal("240307_P1_Losa_95", properties["QC_PUBLISH"]);
        }

        [Fact]
        public void ListsTheSheetsAndProjectCodeOfTheOpenModel()
        {
            OpenModel(NewFolder());
            new Model().GetProjectInfo().ProjectNumber = "P-100";
            Drawing drawing = new Drawing { Name = Guid.NewGuid().ToString() };
            drawing.Insert();

            // Only the drawing inserted here is picked, because the drawing list keeps every
            // drawing that any test inserted.
            ViewModel.EntityDrawing sheet = TeklaTools.GetSheetsModel().Single(x => x.drawing == drawing);

            Assert.Equal(drawing.Name, sheet.Name);
            // Sheets start unchecked; once the model is closed, the list is null rather than
            // empty.
            Assert.False(sheet.IsChecked);
            Assert.Equal("P-100", TeklaTools.GetProjectCode());
            OpenModel(string.Empty);
            Assert.Null(TeklaTools.GetSheetsModel());
        }
    }
}
