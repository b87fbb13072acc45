// Stand-in for the Tekla Structures Open API (the CAD host, not on these machines): one
// in-memory model per process, like the host's one open model. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Filtering;

namespace Tekla.Structures
{
    public enum TeklaStructuresDatabaseTypeEnum { PART, REBAR }

    public class Identifier
    {
        public Guid GUID { get; } = Guid.NewGuid();
    }
}

namespace Tekla.Structures.Model
{
    public class Model
    {
        internal static readonly List<ModelObject> Objects = new List<ModelObject>();
        static readonly ModelInfo Info = new ModelInfo();
        static readonly ProjectInfo Project = new ProjectInfo();

        /// <summary>
        /// Here connection means only that a model path is set; Tekla reports whether a running
        /// Tekla Structures could be reached.
        /// </summary>
        public bool GetConnectionStatus() { return !string.IsNullOrEmpty(Info.ModelPath); }
        public ModelInfo GetInfo() { return Info; }
        public ProjectInfo GetProjectInfo() { return Project; }
        public ModelObjectSelector GetModelObjectSelector() { return new ModelObjectSelector(); }
    }

    public class ModelInfo
    {
        public string ModelPath { get; set; }
    }

    public class ProjectInfo
    {
        public string ProjectNumber { get; set; }
    }

    public class ModelObjectSelector
    {
        public ModelObjectEnumerator GetObjectsByFilter(FilterExpression filter)
        {
            return new ModelObjectEnumerator(Model.Objects.Where(filter.Matches));
        }
    }

    public class ModelObjectEnumerator
    {
        readonly IEnumerator<ModelObject> items;

        internal ModelObjectEnumerator(IEnumerable<ModelObject> objects) { items = objects.ToList().GetEnumerator(); }

        /// <summary>
        /// Setting AutoFetch has no effect in this stub; in Tekla it decides whether enumerated
        /// objects arrive with their data fetched.
        /// </summary>
        public static bool AutoFetch { get; set; }
        public ModelObject Current { get { return items.Current; } }
        public bool MoveNext() { return items.MoveNext(); }
    }

    /// <summary>
    /// One property store serves user and report properties alike.
    /// </summary>
    public abstract class ModelObject
    {
        readonly Hashtable properties = new Hashtable();

        public Identifier Identifier { get; } = new Identifier();

        public bool Insert()
        {
            Model.Objects.Add(this);
            return true;
        }

        public bool SetUserProperty(string name, object value)
        {
            properties[name] = value;
            return true;
        }

        internal object GetProperty(string name) { return properties[name]; }

        public bool GetAllUserProperties(ref Hashtable values)
        {
            foreach (DictionaryEntry property in properties) { values[property.Key] = property.Value; }
            return true;
        }

        /// <summary>
        /// Report values here are only those stored with SetUserProperty under the same name, and
        /// names with none are left out; Tekla works them out from the object itself.
        /// </summary>
        public bool GetAllReportProperties(ArrayList stringNames, ArrayList doubleNames, ArrayList integerNames, ref Hashtable values)
        {
            foreach (string name in stringNames.Cast<string>().Concat(doubleNames.Cast<string>()).Concat(integerNames.Cast<string>()))
            {
                if (properties.ContainsKey(name)) { values[name] = properties[name]; }
            }
            return true;
        }
    }

    public class Reinforcement : ModelObject
    {
        public ModelObject Father { get; set; }
    }

    public class Part : ModelObject
    {
        public ModelObjectEnumerator GetReinforcements()
        {
            return new ModelObjectEnumerator(Model.Objects.OfType<Reinforcement>().Where(r => r.Father == this));
        }
    }
}

namespace Tekla.Structures.Model.UI
{
    /// <summary>
    /// The host's one selection in the model.
    /// </summary>
    public class ModelObjectSelector
    {
        static ArrayList selected = new ArrayList();

        public bool Select(ArrayList objects)
        {
            selected = new ArrayList(objects);
            return true;
        }

        public ModelObjectEnumerator GetSelectedObjects() { return new ModelObjectEnumerator(selected.Cast<ModelObject>()); }
    }
}
