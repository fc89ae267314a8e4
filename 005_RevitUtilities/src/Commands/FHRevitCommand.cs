/*
 * Adapts Revit's external command interfaces to an abstract base. Execute and IsCommandAvailable
 * forward to FHExecute and FHIsCommandAvailable, which each subclass implements, and Execute adds
 * a user-workflow scope and exception logging. The string properties carry a command's identifier,
 * name, images, tooltip and help link, and FHRevitCommandGroup collects commands under a group
 * identity with its own images.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;

namespace RevitUtilities.Commands
{
    public abstract class FHRevitCommand : IExternalCommand, IExternalCommandAvailability
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The scope is named after CommandName, so a null name leaves only the fixed prefix in
            // the scope name.
            using (new FHUserWorlflow("RevitCommand.Execute : " + this.CommandName))
            {
                try
                {
                    Result cr = this.FHExecute(commandData.Application);
                    return cr;
                }
                catch (Exception ex)
                {
                    FHLog.LogException(ex);
                }
            }

            // Reached only when FHExecute threw; the message and elements arguments are never
            // filled in.
            return Result.Failed;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return this.FHIsCommandAvailable(applicationData, selectedCategories);
        }

        public abstract Result FHExecute(UIApplication inRvtUiApplication);
        public abstract bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories);

        public string CommandId { get; set; }
        public string CommandName { get; set; }

        public string CommandImageFileName { get; set; }
        public string CommandLargeImageFileName { get; set; }

        public string CommandTooltip { get; set; }
        public string CommandTooltipImageFileName { get; set; }
        public string CommandHelpURL { get; set; }
    }

    public class FHRevitCommandGroup
    {
        public FHRevitCommandGroup(string inGroupId, string inGroupName, string inImageFileName, string inLargeImageFileName)
        {
            this.GroupId = inGroupId;
            this.GroupName = inGroupName;
            this.GroupImageFileName = inImageFileName;
            this.GroupLargeImageFileName = inLargeImageFileName;

            // Created once here and exposed without a setter, so callers add to this same list
            // through AddCommand or the list itself.
            this.Commands = new List<FHRevitCommand>();
        }

        public void AddCommand(FHRevitCommand inCmd)
        {
            // Appends without any null or duplicate check, keeping insertion order.
            this.Commands.Add(inCmd);
        }

        public String GroupId { get; set; }
        public String GroupName { get; set; }
        public String GroupImageFileName { get; set; }
        public String GroupLargeImageFileName { get; set; }
        public List<FHRevitCommand> Commands { get; }
    }
}
