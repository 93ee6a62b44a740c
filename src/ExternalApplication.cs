/*
 * Registers the add-in's ribbon entry when Revit starts. It locates image resources beside the
 * loaded assembly and builds one push button bound to the SectionBoxAnimator.MainCommand class in
 * that same assembly. The button goes on a panel named "Gif Animator" on the Add-Ins tab, reusing
 * the panel if one already exists and creating it otherwise. Shutdown does no work.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;

namespace SectionBoxAnimator
{
    class ExternalApplication : IExternalApplication
    {
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            
            // Every resource path is derived from the folder of the running assembly, so icon.png
            // and toolTip.png must sit in a Resources subfolder next to the DLL.
            string thisAssemblyPath = Assembly.GetExecutingAssembly().Location;
            DirectoryInfo parent = Directory.GetParent(thisAssemblyPath);
            string directory = parent.FullName;
            string iconSourcePath = directory + "\\Resources\\icon.png";
            string toolTipSourcePath = directory + "\\Resources\\toolTip.png";

            // The assembly path and the full class name tell Revit which IExternalCommand to
            // create when the button is clicked; the newline splits the label over two lines.
            PushButtonData SectionBoxAnimatorBtn = new PushButtonData("SBAnimator", "SectionBox" + Environment.NewLine + "Animator", thisAssemblyPath, "SectionBoxAnimator.MainCommand" );

            string message = "SectionBox Animator allows users to create instant gif animations via Revit SectionBox with the ability of specifying direction, speed and section count of the animation.";

            Uri uriImage = new Uri(iconSourcePath);
            BitmapImage largeImage = new BitmapImage(uriImage);

            Uri uriToolTipImage = new Uri(toolTipSourcePath);
            BitmapImage toolTipImage = new BitmapImage(uriToolTipImage);

            string helpURL = "https://www.addin-guides.example/sectionbox-animator-guide";
            ContextualHelp contextHelp = new ContextualHelp(ContextualHelpType.Url, helpURL);

            // Using the Add-Ins tab
            var tab = Tab.AddIns;

            // get all ribbon panels for specific tab
            var allRibbonPanels = application.GetRibbonPanels(tab);

            // Select a ribon panel by name if exists 
            var ribbonPanel = allRibbonPanels.FirstOrDefault(x => x.Name == "Gif Animator");

            // Matching by name lets several add-ins share one "Gif Animator" panel instead of each
            // creating its own; both branches set up the button identically.
            if (ribbonPanel == null)
            {

                // Add a new Ribbon Panel
                RibbonPanel mainPanel = application.CreateRibbonPanel("Gif Animator");

                // Add a new button
                var pushButton = mainPanel.AddItem(SectionBoxAnimatorBtn) as PushButton;

                pushButton.LargeImage = largeImage;
                pushButton.ToolTip = message;
                pushButton.ToolTipImage = toolTipImage;

                pushButton.SetContextualHelp(contextHelp);
            }
            else
            {
                // use existed ribbon panel
                // Add a new button
                var pushButton = ribbonPanel.AddItem(SectionBoxAnimatorBtn) as PushButton;
                pushButton.LargeImage = largeImage;
                pushButton.ToolTip = message;
                pushButton.ToolTipImage = toolTipImage;

                pushButton.SetContextualHelp(contextHelp);
            }

                return Result.Succeeded;
        }
    }
}
