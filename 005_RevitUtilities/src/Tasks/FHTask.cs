using Autodesk.Revit.UI;

namespace RevitUtilities.Tasks
{
    /// <summary>
    /// A piece of work queued on FHRevitTaskProcessor, run later from Revit's Idling event, where
    /// the API may be called from outside a command.
    /// </summary>
    public abstract class FHTask
    {
        public abstract void Execute(UIApplication inRvtUIApplication);
        public abstract string Id();
        public abstract string Name();
    }
}
