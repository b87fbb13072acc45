// Replacement for the QC library's helpers: the report attributes read of a bar, the rebar
// selection, the .tep path and the licence's users.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;

namespace QCLibraryTekla
{
    /// <summary>
    /// The report properties read of each bar, by type.
    /// </summary>
    public class Attributes
    {
        public ArrayList ArrayString { get; } = new ArrayList();
        public ArrayList ArrayDouble { get; } = new ArrayList { "DIAMETER_NOMINAL", "LENGTH" };
        public ArrayList ArrayInteger { get; } = new ArrayList { "NUMBER" };
    }

    public static class SelectionElements
    {
        /// <summary>
        /// Only reinforcement: 0 the rebars of the parts selected in the model, 1 the selected
        /// rebars, 2 every rebar of the model; null when there is none.
        /// </summary>
        public static List<ModelObject> ReturRebarSelection(Model model, int option)
        {
            List<ModelObject> rebars = new List<ModelObject>();
            ModelObjectEnumerator objects = option == 2
                ? model.GetModelObjectSelector().GetObjectsByFilter(new BinaryFilterExpression(
                    new ObjectFilterExpressions.Type(),
                    NumericOperatorType.IS_EQUAL,
                    new NumericConstantFilterExpression(TeklaStructuresDatabaseTypeEnum.REBAR)))
                : new Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects();

            while (objects.MoveNext())
            {
                if (option == 0 && objects.Current is Part part)
                {
                    ModelObjectEnumerator partRebars = part.GetReinforcements();
                    while (partRebars.MoveNext()) { rebars.Add(partRebars.Current); }
                }
                else if (option != 0 && objects.Current is Reinforcement)
                {
                    rebars.Add(objects.Current);
                }
            }
            return rebars.Any() ? rebars : null;
        }
    }

    /// <summary>
    /// Stands in for the licence: it holds none and always refuses, so there are no users.
    /// </summary>
    public static class LicenseLocal
    {
        public static Dictionary<string, string> ReturnUsersQC() { return new Dictionary<string, string>(); }
    }
}

namespace QCLibraryTekla.Paths
{
    public static class StandardPath
    {
        /// <summary>
        /// The first .tep file in the folder, empty when there is none.
        /// </summary>
        public static string ReturnPathTep(string folder)
        {
            if (!Directory.Exists(folder)) { return string.Empty; }
            return Directory.GetFiles(folder, "*.tep").FirstOrDefault() ?? string.Empty;
        }
    }
}
