// Stand-in for the Revit UI API (Autodesk.Revit.UI, Autodesk.Revit.UI.Events): external
// application and command interfaces, UIApplication, UIDocument, UIControlledApplication with its
// Idling event and ribbon. Revit is a CAD host that is not rebuilt here; a host program drives it
// (UIApplication.OpenAndActivateDocument, UIControlledApplication.RaiseIdling).
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs { }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        /// <summary>Stand-in only: the host builds the data it passes to a command.</summary>
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }

        /// <summary>The document shown to the user; null while none is open.</summary>
        public UIDocument ActiveUIDocument { get; private set; }

        /// <summary>No window here.</summary>
        public IntPtr MainWindowHandle => IntPtr.Zero;

        public UIDocument OpenAndActivateDocument(string fileName)
            => ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));
    }

    /// <summary>What an external application gets at startup: the session, its events and its ribbon.</summary>
    public class UIControlledApplication
    {
        private readonly UIApplication mUIApplication;
        private readonly Dictionary<string, List<RibbonPanel>> mTabs = new Dictionary<string, List<RibbonPanel>>();

        /// <summary>Stand-in only: the host wraps its UIApplication.</summary>
        public UIControlledApplication(UIApplication uiApplication)
        {
            mUIApplication = uiApplication;
            ControlledApplication = new ControlledApplication(uiApplication.Application);
        }

        public ControlledApplication ControlledApplication { get; }

        /// <summary>Raised when the host is idle, with the UIApplication as sender.</summary>
        public event EventHandler<IdlingEventArgs> Idling;

        /// <summary>Stand-in only: the host's idle point.</summary>
        public void RaiseIdling() => Idling?.Invoke(mUIApplication, new IdlingEventArgs());

        /// <summary>Stand-in only: lets the host list what an add-in built.</summary>
        public IEnumerable<string> TabNames => mTabs.Keys;

        public List<RibbonPanel> GetRibbonPanels(string tabName) => mTabs[tabName];

        public void CreateRibbonTab(string tabName)
        {
            if (mTabs.ContainsKey(tabName)) throw new ArgumentException("The tab \"" + tabName + "\" already exists.", nameof(tabName));
            mTabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!mTabs.TryGetValue(tabName, out List<RibbonPanel> panels)) throw new ArgumentException("No tab \"" + tabName + "\".", nameof(tabName));
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }
    }

    /// <summary>Nothing is drawn here: a panel and its buttons are only checked and built.</summary>
    public class RibbonPanel
    {
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        private readonly List<RibbonItem> mItems = new List<RibbonItem>();
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = itemData.CreateItem();
            mItems.Add(item);
            return item;
        }
        public IList<RibbonItem> GetItems() => mItems;
    }

    public abstract class RibbonItemData
    {
        internal RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
        internal abstract RibbonItem CreateItem();
    }

    public abstract class ButtonData : RibbonItemData
    {
        internal ButtonData(string name, string text) : base(name) { Text = text; }
        public string Text { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    /// <summary>A button that runs the IExternalCommand class ClassName of the assembly file AssemblyName.</summary>
    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName; ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        /// <summary>The IExternalCommandAvailability class that enables the button.</summary>
        public string AvailabilityClassName { get; set; }
        internal override RibbonItem CreateItem() => new PushButton(this);
    }

    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
        internal override RibbonItem CreateItem() => new PulldownButton(this);
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data) { Name = data.Name; }
        public string Name { get; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data) { }
    }

    public class PulldownButton : RibbonItem
    {
        internal PulldownButton(PulldownButtonData data) : base(data) { }
        public PushButton AddPushButton(PushButtonData buttonData) => new PushButton(buttonData);
    }
}
