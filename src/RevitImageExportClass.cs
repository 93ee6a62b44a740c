/*
 * Builds Revit image export settings that write PNG images at a chosen pixel size to a given file
 * path.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System.Net.Http;
using ImageMagick;
using SectionBoxAnimator;

namespace SectionBoxAnimator
{
    class RevitImageExportClass
    {
        public static ImageExportOptions ImageExportOption(int gifPxSize, string FilePath, int rangeEnum)
        {
            ImageExportOptions option = new ImageExportOptions();
            // The integer is cast directly to ExportRange without a range check, so callers must
            // pass a defined member's value.
            option.ExportRange = (ExportRange)rangeEnum;
            option.FitDirection = FitDirectionType.Horizontal;
            option.HLRandWFViewsFileType = ImageFileType.PNG;
            option.ShadowViewsFileType = ImageFileType.PNG;

            // With FitToPage and a horizontal fit direction, PixelSize sets the exported image's
            // width.
            option.ZoomType = ZoomFitType.FitToPage;
            option.PixelSize = gifPxSize;
            option.FilePath = FilePath;
            return option;
        }
    }
}
