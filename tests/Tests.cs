// Runs each test as the host runs the add-in, prints what failed, and ends with "N passed, N failed".
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RCAddInPointCSVFileCS;
using RootPro.RootProCAD;

static class Tests
{
    const string Load = "座標をCSVファイルから読み込む";
    const string Save = "座標をCSVファイルに書き込む";
    /// <summary>
    /// The test CSV files are written and read back in this encoding.
    /// </summary>
    static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
    /// <summary>
    /// Test updates these counts, and Main returns 1 when any test failed so the process exit code
    /// shows it.
    /// </summary>
    static int passed, failed;

    [STAThread]
    static int Main()
    {
        Test("start-up registers both commands, shut-down removes them", StartupAndShutdown);
        Test("read makes a point marker a line", Read);
        Test("read of a line that does not parse ends the undo unit", ReadBadLine);
        Test("read cancelled adds nothing", ReadCancelled);
        Test("write writes each point marker", Write);
        Console.WriteLine(passed + " passed, " + failed + " failed");
        return failed == 0 ? 0 : 1;
    }

    /// <summary>
    /// Any exception counts as a failure, and its message is what gets printed. Later tests still
    /// run after one fails.
    /// </summary>
    static void Test(string name, Action test)
    {
        try { test(); passed++; }
        catch (Exception e) { failed++; Console.WriteLine("FAILED " + name + ": " + e.Message); }
    }

    static void Check(bool condition, string what)
    {
        if (!condition) throw new Exception(what);
    }

    /// <summary>
    /// Each test gets a new application with its commands registered through the load step and its
    /// own empty drawing and undo count.
    /// </summary>
    static RootProCADApplication Start()
    {
        RootProCADApplication app = new RootProCADApplication();
        ((IEntryPoint)app).FinishInitialization();
        return app;
    }

    static string TempCsv()
    {
        // A new GUID name keeps each test's file apart from the others.
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
    }

    // Runs a registered command, answers its file dialog with the path (null cancels it),
    // closes its message box and returns the message.
    static string Run(RootProCADApplication app, string command, string path)
    {
        string message = null;
        bool answered = false;
        // The command's dialogs are modal and block the call below. A Windows Forms timer still
        // ticks inside their message loop on this thread, so it is the timer that answers them.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // A form with a private instance field named msgbox_text counts as the message
                // box. Its text is read before the form is closed.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    message = (string)text.GetValue(form);
                    form.Close();
                }
                else if (!answered && form.AcceptButton != null)
                {
                    // Setting this first means the file dialog is answered once, even if it is
                    // still open on a later tick.
                    answered = true;
                    if (path == null)
                    {
                        form.CancelButton.PerformClick();
                        continue;
                    }
                    // The path is typed into the second ComboBox among the form's direct controls,
                    // then the accept button confirms it.
                    form.Controls.Cast<Control>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
                    form.AcceptButton.PerformClick();
                }
            }
        };
        timer.Start();
        // The finally stops the timer even when the command throws, as the bad-line read does.
        try { app.CommandManager.MacroCommands[command](); }
        finally { timer.Stop(); }
        // The result stays null when no message box appeared.
        return message;
    }

    // The X,Y of each point marker in the drawing, in drawing order.
    static string Markers(RootProCADApplication app)
    {
        Shapes shapes = app.ActiveDocument.CurrentDrawing.Shapes;
        string markers = "";
        // GetNextShape(null) gives the first shape and returns null after the last one, which ends
        // the loop. Every shape is cast to a point marker.
        for (Shape shape = shapes.GetNextShape(null); shape != null; shape = shapes.GetNextShape(shape))
        {
            markers += ((PointMarkerShape)shape).Point.X + "," + ((PointMarkerShape)shape).Point.Y + " ";
        }
        return markers;
    }

    static void StartupAndShutdown()
    {
        RootProCADApplication app = Start();
        var commands = app.CommandManager.MacroCommands;
        Check(commands.Count == 2 && commands.ContainsKey(Load) && commands.ContainsKey(Save), "commands not registered");
        ((IEntryPoint)app).OnShutdown();
        Check(commands.Count == 0, "commands not removed");
    }

    static void Read()
    {
        string path = TempCsv();
        // This input has a blank line and the one-field line "7". Expecting three markers and a
        // count of 3 means both lines are skipped.
        File.WriteAllText(path, "1,2\r\n\r\n-3.5,4\r\n7\r\n5,6.25\r\n", ShiftJis);
        RootProCADApplication app = Start();
        string message = Run(app, Load, path);
        Check(Markers(app) == "1,2 -3.5,4 5,6.25 ", "markers: " + Markers(app));
        Check(message == "3 個の点図形を作成しました", "message: " + message);
    }

    static void ReadBadLine()
    {
        string path = TempCsv();
        File.WriteAllText(path, "1,2\r\nx,y\r\n", ShiftJis);
        RootProCADApplication app = Start();
        // The "x,y" line ends the read with a FormatException. OpenUnits back at 0 shows that the
        // undo unit begun for the read was still ended.
        try { Run(app, Load, path); } catch (FormatException) { }
        Check(app.ActiveDocument.UndoManager.OpenUnits == 0, "undo unit left open");
    }

    static void ReadCancelled()
    {
        RootProCADApplication app = Start();
        // A null path clicks Cancel.
        string message = Run(app, Load, null);
        Check(Markers(app) == "" && message == null, "cancel made markers or a message");
    }

    static void Write()
    {
        RootProCADApplication app = Start();
        Shapes shapes = app.ActiveDocument.CurrentDrawing.Shapes;
        shapes.AddPointMarker(app.Geometry.CreatePoint(1, 2));
        shapes.AddPointMarker(app.Geometry.CreatePoint(-3.5, 4.25));
        string path = TempCsv();
        string message = Run(app, Save, path);
        // Each point becomes one X,Y line ending in CRLF, and -3.5 and 4.25 keep their shortest
        // form.
        Check(File.ReadAllText(path, ShiftJis) == "1,2\r\n-3.5,4.25\r\n", "file: " + File.ReadAllText(path));
        Check(message == "2 個の点座標を書き込みしました", "message: " + message);
    }
}
