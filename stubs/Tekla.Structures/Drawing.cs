// Stand-in for the Tekla Structures Open API drawings (the CAD host, not on these machines): the
// drawings of the in-memory model.
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Drawing
{
    public class DrawingHandler
    {
        internal static readonly List<Drawing> Drawings = new List<Drawing>();

        public bool GetConnectionStatus() { return new Model.Model().GetConnectionStatus(); }
        public DrawingEnumerator GetDrawings() { return new DrawingEnumerator(Drawings.ToList()); }
    }

    public class Drawing
    {
        public string Name { get; set; }

        public bool Insert()
        {
            DrawingHandler.Drawings.Add(this);
            return true;
        }
    }

    public class DrawingEnumerator
    {
        readonly IEnumerator<Drawing> items;

        internal DrawingEnumerator(List<Drawing> drawings) { items = drawings.GetEnumerator(); }

        public Drawing Current { get { return items.Current; } }
        public bool MoveNext() { return items.MoveNext(); }
    }
}
