// Stand-in for the CAD host's command, application and ribbon API (Autodesk.Revit.Attributes,
// Autodesk.Revit.ApplicationServices, Autodesk.Revit.UI): only the members that the add-in and
// the host example call. TaskDialog.Show prints the dialog's title and text to the console.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual,
        ReadOnly
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
            Mode = mode;
        }

        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string CurrentUsersAddinsDataFolderPath { get; set; }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);

        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIApplication
    {
        public ApplicationServices.Application Application { get; set; }
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class UIDocument
    {
        public Document Document { get; set; }
    }

    public static class TaskDialog
    {
        /// <summary>
        /// Returns nothing and does not wait, unlike Revit, whose TaskDialog.Show opens a modal
        /// dialog and returns a TaskDialogResult.
        /// </summary>
        public static void Show(string title, string mainInstruction)
        {
            Console.WriteLine("[" + title + "] " + mainInstruction);
        }
    }

    public enum Tab
    {
        AddIns,
        Analyze
    }

    public class UIControlledApplication
    {
        private readonly Dictionary<Tab, List<RibbonPanel>> panels = new Dictionary<Tab, List<RibbonPanel>>();

        public List<RibbonPanel> GetRibbonPanels(Tab tab)
        {
            if (!panels.ContainsKey(tab))
            {
                panels[tab] = new List<RibbonPanel>();
            }
            return panels[tab];
        }

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            var panel = new RibbonPanel { Name = panelName };
            GetRibbonPanels(Tab.AddIns).Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        public string Name { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            var button = new PushButton { Name = itemData.Name };
            Items.Add(button);
            return button;
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class PushButtonData : RibbonItemData
    {
        /// <summary>
        /// The text, assembly name and class name are ignored here; in Revit they are kept on the
        /// button data and name the command that the button runs.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
        }
    }

    public class RibbonItem
    {
        public string Name { get; set; }
        public string ToolTip { get; set; }
        public ImageSource ToolTipImage { get; set; }
    }

    public class PushButton : RibbonItem
    {
        public ImageSource LargeImage { get; set; }
        public ContextualHelp ContextualHelp { get; private set; }

        public void SetContextualHelp(ContextualHelp contextualHelp)
        {
            ContextualHelp = contextualHelp;
        }
    }

    public enum ContextualHelpType
    {
        None,
        Url,
        ContextId,
        ChmFile,
        HelpFile
    }

    public class ContextualHelp
    {
        /// <summary>
        /// Both arguments are ignored in this stub; Revit's ContextualHelp keeps them as its
        /// HelpType and HelpPath.
        /// </summary>
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
        }
    }
}
