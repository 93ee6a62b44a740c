/*
 * Resizes a list of image files to a common size, overwriting each file, then builds and writes an
 * animated image with ImageMagick. The first image fixes the target size, capping its longer side
 * at 1920 while keeping its proportions, and every image is stretched to that size. Each resized
 * file is reloaded into the collection with the given delay, then the frames are reduced to 256
 * colors and optimized before being written to OutputPath.
 */
using ImageMagick;
using System.Collections.Generic;

namespace SectionBoxAnimator.MyGifEncoder
{
    class myGifCreator
    {
        public static void Create(List<string> imageFilePaths, string HelperPath, string OutputPath, int Delay)
        {

            using (MagickImageCollection collection = new MagickImageCollection())
            {
                double WIDTH = 0; // 期待する最大横の長さ
                double HEIGHT = 0;

                var count = 0;
                foreach (var item in imageFilePaths)
                {
                    using var image = new MagickImage(item);

                    if (count == 0)
                    {
                        double MagicWidthD = image.Width;
                        double MagicHeightD = image.Height;

                        // Ties take this branch, so a square image over 1920 also becomes 1920
                        // wide. For example, 3840x2160 becomes 1920x1080, while 1080x2400 goes to
                        // the next branch and becomes 864x1920.
                        if (MagicWidthD >= MagicHeightD && MagicWidthD > 1920)
                        {
                            WIDTH = 1920;
                            HEIGHT = MagicHeightD * (1920 / MagicWidthD);
                        }
                        else if (MagicHeightD > MagicWidthD && MagicHeightD > 1920)
                        {
                            HEIGHT = 1920;
                            WIDTH = MagicWidthD * (1920 / MagicHeightD);
                        }

                        else
                        {
                            WIDTH = MagicWidthD;
                            HEIGHT = MagicHeightD;
                        }
                    }

                    // The cast truncates fractional sizes; IgnoreAspectRatio forces images of
                    // other shapes to exactly this size.
                    var geometry = new MagickGeometry((uint)WIDTH, (uint)HEIGHT);
                    geometry.IgnoreAspectRatio = true;
                    image.Resize(geometry);
                    // Overwrites the source file, and the resized file is then reloaded into the
                    // collection.
                    image.Write(item);

                    collection.Add(item);
                    // count equals the index of the frame just added, so the delay goes to that
                    // frame unchanged.
                    collection[count].AnimationDelay = (uint)Delay;

                    count++;
                }

                QuantizeSettings settings = new QuantizeSettings();
                // 256 is the most colors a GIF palette can hold.
                settings.Colors = 256;
                collection.Quantize(settings);

                collection.Optimize();

                collection.Write(OutputPath);
            }

        }
    }
}
