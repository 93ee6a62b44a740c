// Stand-in for the CAD host's database API (Autodesk.Revit.DB): only the members that the add-in
// and the host example call. Document.ExportImage stands in for the host's renderer.
using System;
using ImageMagick;
using ImageMagick.Drawing;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);

        public double DistanceTo(XYZ source) => (this - source).GetLength();

        public XYZ Normalize() => this * (1 / GetLength());

        public static XYZ operator +(XYZ left, XYZ right) => new XYZ(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public static XYZ operator -(XYZ left, XYZ right) => new XYZ(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        public static XYZ operator *(XYZ point, double value) => new XYZ(point.X * value, point.Y * value, point.Z * value);
    }

    public class Transform
    {
        private readonly XYZ[] basis = { new XYZ(1, 0, 0), new XYZ(0, 1, 0), new XYZ(0, 0, 1) };

        public XYZ Origin { get; set; } = new XYZ(0, 0, 0);

        public XYZ get_Basis(int index) => basis[index];
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public class ElementSet
    {
    }

    public class View
    {
        public bool CropBoxActive { get; set; }
    }

    public class View3D : View
    {
        private BoundingBoxXYZ sectionBox;

        public bool IsSectionBoxActive { get; set; }

        // Like the host, each call hands out a new copy of the box.
        public BoundingBoxXYZ GetSectionBox() => new BoundingBoxXYZ { Min = sectionBox.Min, Max = sectionBox.Max };

        public void SetSectionBox(BoundingBoxXYZ box) => sectionBox = new BoundingBoxXYZ { Min = box.Min, Max = box.Max };
    }

    public class Document
    {
        public View ActiveView { get; set; }

        // What the stand-in renderer draws the section box within.
        public BoundingBoxXYZ ModelExtents { get; set; }

        // The renderer's stand-in: a PNG, PixelSize wide, with the plan (left) and the elevation
        // (right) of the model's extents and of where the active view's section box stands now.
        // It is written by native code, like the frames that the add-in reads back.
        public void ExportImage(ImageExportOptions options)
        {
            // Only PixelSize and FilePath are read: the range, zoom, fit and file-type options are
            // ignored and a PNG is always written, whereas Revit renders the view with those
            // options.
            int width = options.PixelSize;
            int half = width / 2;
            BoundingBoxXYZ box = ((View3D)ActiveView).GetSectionBox();
            using (var image = new MagickImage(MagickColors.White, (uint)width, (uint)half))
            {
                DrawView(image, 0, half, box, p => p.Y);
                DrawView(image, half, half, box, p => p.Z);
                image.Write(options.FilePath, MagickFormat.Png);
            }
        }

        private void DrawView(MagickImage image, double left, double size, BoundingBoxXYZ box, Func<XYZ, double> vertical)
        {
            double margin = size * 0.1;
            double scale = (size - 2 * margin) / Math.Max(ModelExtents.Max.X - ModelExtents.Min.X, vertical(ModelExtents.Max) - vertical(ModelExtents.Min));
            double x(double value) => left + margin + (value - ModelExtents.Min.X) * scale;
            double y(double value) => size - margin - (value - vertical(ModelExtents.Min)) * scale;
            new Drawables()
                .StrokeColor(MagickColors.Black).FillColor(MagickColors.LightGray)
                .Rectangle(x(ModelExtents.Min.X), y(vertical(ModelExtents.Max)), x(ModelExtents.Max.X), y(vertical(ModelExtents.Min)))
                .FillColor(MagickColors.SteelBlue)
                .Rectangle(x(box.Min.X), y(vertical(box.Max)), x(box.Max.X), y(vertical(box.Min)))
                .Draw(image);
        }
    }

    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name)
        {
        }

        /// <summary>
        /// Start and Commit do nothing in this stub, whereas in Revit a model change needs a
        /// started transaction and Commit applies it to the document.
        /// </summary>
        public void Start()
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class TransactionGroup : IDisposable
    {
        public TransactionGroup(Document document)
        {
        }

        public void Start(string name)
        {
        }

        /// <summary>
        /// Assimilate does nothing here; in Revit it merges the group's committed transactions into
        /// one undo entry.
        /// </summary>
        public void Assimilate()
        {
        }

        public void Dispose()
        {
        }
    }

    public enum ExportRange
    {
        CurrentView = 0,
        VisibleRegionOfCurrentView = 1,
        SetOfViews = 2
    }

    public enum FitDirectionType
    {
        Horizontal,
        Vertical
    }

    public enum ImageFileType
    {
        BMP,
        JPEGLossless,
        PNG,
        TIFF
    }

    public enum ZoomFitType
    {
        FitToPage,
        Zoom
    }

    public class ImageExportOptions
    {
        public ExportRange ExportRange { get; set; }
        public FitDirectionType FitDirection { get; set; }
        public ImageFileType HLRandWFViewsFileType { get; set; }
        public ImageFileType ShadowViewsFileType { get; set; }
        public ZoomFitType ZoomType { get; set; }
        public int PixelSize { get; set; }
        public string FilePath { get; set; }
    }
}
