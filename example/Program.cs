// Example host: does the host CAD program's part, loading the add-in and running its macro commands.
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RCAddInPointCSVFileCS;

/// <summary>
/// Application.Run blocks until the form is closed, so OnShutdown runs only after the window is
/// gone.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        // Calling FinishInitialization through IEntryPoint does what the host does on load; the
        // button loop below depends on it, because the commands are registered there.
        RootProCADApplication app = new RootProCADApplication();
        ((IEntryPoint)app).FinishInitialization();

        FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        foreach (var command in app.CommandManager.MacroCommands)
        {
            Button button = new Button { Text = command.Key, AutoSize = true };
            // Each iteration has its own command variable, so each button's lambda runs the
            // command whose name it shows.
            button.Click += (sender, e) => command.Value();
            panel.Controls.Add(button);
        }
        Form form = new Form { Text = "RCAddInPointCSVFileCS" };
        form.Controls.Add(panel);
        Application.Run(form);

        ((IEntryPoint)app).OnShutdown();
    }
}
