using Autodesk.Revit.UI;
using ElmeBex.Datas;
using ElmeBex.IO;
using ElmeBex.Quality;
using RevitUtilities.App;
using RevitUtilities.Commands;
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RevitUtilities.UI
{
    /// <summary>
    /// A ribbon tab of the UIControlledApplication that FHRevitApplication keeps, so it can only be
    /// created after FHRevitApplication.OnStartup.
    /// </summary>
    public class FHRevitRibbonTab
    {
        public string TabName { get; private set; }

        private FHRevitRibbonTab(string inTabName)
        {
            this.TabName = inTabName;
        }

        /// <summary> Returns null (and logs why) when Revit refuses the tab, e.g. one of that name exists. </summary>
        public static FHRevitRibbonTab CreateRibbonTab(string inTabName)
        {
            try
            {
                FHRevitApplication.sRevitApplication.mRvtUIControlledApplication.CreateRibbonTab(inTabName);
                return new FHRevitRibbonTab(inTabName);
            }
            catch (Exception ex)
            {
                FHLog.LogException(ex);
                return null;
            }
        }

        /// <summary> Returns null (and logs why) when Revit refuses the panel. </summary>
        public FHRevitRibbonPanel CreatePanel(string inPanelName)
        {
            try
            {
                RibbonPanel panel = FHRevitApplication.sRevitApplication.mRvtUIControlledApplication.CreateRibbonPanel(this.TabName, inPanelName);
                return new FHRevitRibbonPanel(panel);
            }
            catch (Exception ex)
            {
                FHLog.LogException(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// A ribbon panel whose buttons are built from the metadata FHRevitCommand and
    /// FHRevitCommandGroup hold. Each button runs its command's class, which is also the class
    /// that tells Revit whether the button is available.
    /// </summary>
    public class FHRevitRibbonPanel
    {
        public RibbonPanel RvtRibbonPanel { get; private set; }

        public FHRevitRibbonPanel(RibbonPanel inRvtRibbonPanel)
        {
            this.RvtRibbonPanel = inRvtRibbonPanel;
        }

        public void AddButtonCommand(FHRevitCommand inCmd)
        {
            this.RvtRibbonPanel.AddItem(CreateButtonData(inCmd));
        }

        /// <summary> One pulldown button holding the group's commands, in the group's order. </summary>
        public void AddPulldownButtonGroup(FHRevitCommandGroup inGroup)
        {
            PulldownButtonData data = new PulldownButtonData(inGroup.GroupId, inGroup.GroupName);
            data.Image = LoadImage(inGroup.GroupImageFileName);
            data.LargeImage = LoadImage(inGroup.GroupLargeImageFileName);

            PulldownButton pulldown = this.RvtRibbonPanel.AddItem(data) as PulldownButton;
            foreach (FHRevitCommand cmd in inGroup.Commands)
                pulldown.AddPushButton(CreateButtonData(cmd));
        }

        private static PushButtonData CreateButtonData(FHRevitCommand inCmd)
        {
            Type cmdType = inCmd.GetType();
            PushButtonData data = new PushButtonData(inCmd.CommandId, inCmd.CommandName, cmdType.Assembly.Location, cmdType.FullName);
            data.AvailabilityClassName = cmdType.FullName;
            data.ToolTip = inCmd.CommandTooltip;
            data.Image = LoadImage(inCmd.CommandImageFileName);
            data.LargeImage = LoadImage(inCmd.CommandLargeImageFileName);
            return data;
        }

        /// <summary> The image at this path under the resources folder; null (logged) when there is none. </summary>
        private static ImageSource LoadImage(string inRelativePath)
        {
            if (string.IsNullOrEmpty(inRelativePath))
                return null;

            string path = Path.Combine(FHPath.ApplicationResourcesFolderPath(), inRelativePath);
            if (!File.Exists(path))
            {
                FHLog.LogWarning("FHRevitRibbonPanel : image not found", new FHParameter("Path", path));
                return null;
            }

            return new BitmapImage(new Uri(path));
        }
    }
}
