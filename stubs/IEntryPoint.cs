// Stand-in for the add-in runtime's entry point interface: what the host calls on an add-in.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IEntryPoint
    {
        // Called when the host loads the add-in.
        void FinishInitialization();

        // Called when the host unloads the add-in.
        void OnShutdown();
    }
}
