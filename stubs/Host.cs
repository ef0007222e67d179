// Plain stand-in for the host CAD program's add-in API: only the members that the add-in uses.
using System.Collections.Generic;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RootPro.RootProCAD.Command;
using RootPro.RootProCAD.Geometry;

namespace RootPro.RootProCAD
{
    public abstract class ApplicationEntryPoint : IEntryPoint
    {
        public Document ActiveDocument { get; } = new Document();

        public CommandManager CommandManager { get; } = new CommandManager();

        public GeometryFactory Geometry { get; } = new GeometryFactory();

        protected abstract string PrimaryCookie { get; }

        protected virtual void FinishInitialization() { }

        protected virtual void OnShutdown() { }

        void IEntryPoint.FinishInitialization() { FinishInitialization(); }

        void IEntryPoint.OnShutdown() { OnShutdown(); }
    }

    public class GeometryFactory
    {
        public Point2d CreatePoint(double x, double y) { return new Point2d { X = x, Y = y }; }
    }

    public class Document
    {
        public Drawing CurrentDrawing { get; } = new Drawing();

        public UndoManager UndoManager { get; } = new UndoManager();
    }

    public class UndoManager
    {
        // How many undo units are begun and not yet ended; the tests check it.
        public int OpenUnits { get; private set; }

        public void BeginUndoUnit() { OpenUnits++; }

        public void EndUndoUnit() { OpenUnits--; }
    }

    public class Drawing
    {
        public Shapes Shapes { get; } = new Shapes();
    }

    public class Shapes
    {
        private readonly List<Shape> shapes = new List<Shape>();

        public PointMarkerShape AddPointMarker(Point2d point)
        {
            PointMarkerShape marker = new PointMarkerShapeClass { Point = point };
            shapes.Add(marker);
            return marker;
        }

        // The shape after the given one in drawing order; the first one for null, null after the last.
        public Shape GetNextShape(Shape shape)
        {
            int next = shape == null ? 0 : shapes.IndexOf(shape) + 1;
            return next < shapes.Count ? shapes[next] : null;
        }
    }

    public interface Shape { }

    public interface PointMarkerShape : Shape
    {
        Point2d Point { get; }
    }

    public class PointMarkerShapeClass : PointMarkerShape
    {
        public Point2d Point { get; set; }
    }
}

namespace RootPro.RootProCAD.Command
{
    public delegate void MacroCommandCallback();

    public class CommandManager
    {
        // The registered macro commands by name, where the host lists and runs them.
        public Dictionary<string, MacroCommandCallback> MacroCommands { get; } = new Dictionary<string, MacroCommandCallback>();

        public void AddMacroCommand(string name, MacroCommandCallback callback) { MacroCommands[name] = callback; }

        public void RemoveMacroCommand(MacroCommandCallback callback)
        {
            foreach (string name in new List<string>(MacroCommands.Keys))
            {
                if (MacroCommands[name].Equals(callback)) MacroCommands.Remove(name);
            }
        }
    }
}

namespace RootPro.RootProCAD.Geometry
{
    public class Point2d
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
