/*
 * Computes a sequence of section box positions by sweeping one face of the view's current section
 * box across it in a straight line. Two corner helpers read Min and Max from the live view and
 * return the corners of the min-Y and max-Y faces. Each AnimationPositions method picks two of
 * those corners to set a direction and a distance. It then returns boxes taken from GetSectionBox
 * in which only Min or only Max has been moved, in equal steps. Coordinates are those of the box
 * itself, since each returned box is the object GetSectionBox gave.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System;

namespace SectionBoxAnimator
{
    class SectionBox
    {
        public View3D view;

        public SectionBox(View3D v)
        {
            view = v;
        }

        /// <summary>
        /// Maps a point out of the transform's local coordinates by summing the basis vectors, each
        /// weighted by one coordinate, and adding the origin. For example, with an identity basis
        /// and origin (1,2,3), the point (1,0,0) becomes (2,2,3).
        /// </summary>
        public static XYZ TransformPoint(XYZ point, Transform transform)
        {
            double x = point.X, y = point.Y, z = point.Z;
            XYZ b0 = transform.get_Basis(0);
            XYZ b1 = transform.get_Basis(1);
            XYZ b2 = transform.get_Basis(2);
            XYZ origin = transform.Origin;

            double x_new = x * b0.X + y * b1.X + z * b2.X + origin.X;
            double y_new = x * b0.Y + y * b1.Y + z * b2.Y + origin.Y;
            double z_new = x * b0.Z + y * b1.Z + z * b2.Z + origin.Z;

            return new XYZ(x_new, y_new, z_new);
        }


        /// <summary>
        /// Returns the four corners on the min-Y face: [0] Min, [1] Min with Z raised to max, [2]
        /// Min with X raised to max, [3] max X and max Z at min Y. Each call reads the view afresh.
        /// </summary>
        private List<XYZ> BoxPointsMin()
        {

            XYZ min = this.view.GetSectionBox().Min;
            XYZ max = this.view.GetSectionBox().Max;

            XYZ min1 = new XYZ(min.X, min.Y, max.Z);
            XYZ min2 = new XYZ(max.X, min.Y, min.Z);
            XYZ min3 = new XYZ(max.X, min.Y, max.Z);


            List<XYZ> boxCorners = new List<XYZ>();
            boxCorners.Add(min);
            boxCorners.Add(min1);
            boxCorners.Add(min2);
            boxCorners.Add(min3);
            return boxCorners;
        }

        /// <summary>
        /// Mirrors BoxPointsMin on the max-Y face: [0] Max, [1] Max with Z lowered to min, [2] Max
        /// with X lowered to min, [3] min X and min Z at max Y.
        /// </summary>
        private List<XYZ> BoxPointsMax()
        {

            XYZ min = this.view.GetSectionBox().Min;
            XYZ max = this.view.GetSectionBox().Max;

            XYZ max1 = new XYZ(max.X, max.Y, min.Z);
            XYZ max2 = new XYZ(min.X, max.Y, max.Z);
            XYZ max3 = new XYZ(min.X, max.Y, min.Z);


            List<XYZ> boxCorners = new List<XYZ>();
            boxCorners.Add(max);
            boxCorners.Add(max1);
            boxCorners.Add(max2);
            boxCorners.Add(max3);
            return boxCorners;
        }

        /// <summary>
        /// min3 and max0 differ only in Y, so Min slides along +Y from the box's min Y to its max
        /// Y, collapsing the box toward its max-Y face. For example, Y from 0 to 10 with step 5
        /// moves Min.Y through 0, 2, 4, 6, 8 and 10, giving six boxes.
        /// </summary>
        public List<BoundingBoxXYZ> AnimationPositionsMin3toMax0(int step)
        {
            XYZ max0 = BoxPointsMax()[0];
            XYZ min3 = BoxPointsMin()[3];


            double DistanceTo = max0.DistanceTo(min3);
            XYZ Normalized = (max0 - min3).Normalize();

            double stepDistance = DistanceTo / step;
            double steppingLength = 0;

            List<BoundingBoxXYZ> BBoxes = new List<BoundingBoxXYZ>();

            // Offsets accumulate, so rounding can push the last one past DistanceTo and drop it;
            // the list then holds step boxes instead of step+1. Offset 0, the unchanged box, is
            // always first, and step 0 gives only that box.
            while (steppingLength <= DistanceTo)
            {
                XYZ moveToBox = Normalized * steppingLength;
                XYZ steppingBoxMin = BoxPointsMin()[0] + moveToBox;


                // Each pass calls GetSectionBox again and sets only Min on the result. Nothing
                // here calls SetSectionBox, so the view is unchanged until MainCommand applies a
                // box.
                BoundingBoxXYZ original = view.GetSectionBox();
                original.Min = steppingBoxMin;

                BBoxes.Add(original);

                steppingLength = steppingLength + stepDistance;

            }

            return BBoxes;
        }

        /// <summary>
        /// The reverse of the sweep above: Max slides along -Y from max Y to min Y, so the box
        /// shrinks toward its min-Y face.
        /// </summary>
        public List<BoundingBoxXYZ> AnimationPositionsMax0toMin3(int step)
        {
            XYZ max0 = BoxPointsMax()[0];
            XYZ min3 = BoxPointsMin()[3];



            double DistanceTo = min3.DistanceTo(max0);
            XYZ Normalized = (min3 - max0).Normalize();

            double stepDistance = DistanceTo / step;
            double steppingLength = 0;
            List<BoundingBoxXYZ> BBoxes = new List<BoundingBoxXYZ>();

            while (steppingLength <= DistanceTo)
            {
                XYZ moveToBox = Normalized * steppingLength;
                XYZ steppingBoxMax = max0 + moveToBox;

                BoundingBoxXYZ original = view.GetSectionBox();
                original.Max = steppingBoxMax;

                BBoxes.Add(original);

                steppingLength = steppingLength + stepDistance;
            }
            return BBoxes;
        }



        /// <summary>
        /// min2 - min0 points along +X, so Min.X moves from min X to max X.
        /// </summary>
        public List<BoundingBoxXYZ> AnimationPositionsMin0toMin2(int step)
        {
            XYZ min0 = BoxPointsMin()[0];
            XYZ min2 = BoxPointsMin()[2];


            double DistanceTo = min0.DistanceTo(min2);
            XYZ Normalized = (min2 - min0).Normalize();

            double stepDistance = DistanceTo / step;
            double steppingLength = 0;

            List<BoundingBoxXYZ> BBoxes = new List<BoundingBoxXYZ>();

            while (steppingLength <= DistanceTo)
            {
                XYZ moveToBox = Normalized * steppingLength;
                XYZ steppingBoxMin = min0 + moveToBox;


                BoundingBoxXYZ original = view.GetSectionBox();
                original.Min = steppingBoxMin;

                BBoxes.Add(original);

                steppingLength = steppingLength + stepDistance;

            }

            return BBoxes;
        }

        /// <summary>
        /// max2 - max0 points along -X, so Max.X moves from max X down to min X.
        /// </summary>
        public List<BoundingBoxXYZ> AnimationPositionsMax0toMax2(int step)
        {
            XYZ max0 = BoxPointsMax()[0];
            XYZ max2 = BoxPointsMax()[2];



            double DistanceTo = max0.DistanceTo(max2);
            XYZ Normalized = (max2 - max0).Normalize();

            double stepDistance = DistanceTo / step;
            double steppingLength = 0;
            List<BoundingBoxXYZ> BBoxes = new List<BoundingBoxXYZ>();

            while (steppingLength <= DistanceTo)
            {
                XYZ moveToBox = Normalized * steppingLength;
                XYZ steppingBoxMax = max0 + moveToBox;

                BoundingBoxXYZ original = view.GetSectionBox();
                original.Max = steppingBoxMax;

                BBoxes.Add(original);

                steppingLength = steppingLength + stepDistance;
            }
            return BBoxes;
        }

        /// <summary>
        /// max1 - max0 points along -Z, so Max.Z descends from max Z to min Z.
        /// </summary>
        public List<BoundingBoxXYZ> AnimationPositionsMax0toMax1(int step)
        {
            XYZ max0 = BoxPointsMax()[0];
            XYZ max1 = BoxPointsMax()[1];



            double DistanceTo = max0.DistanceTo(max1);
            XYZ Normalized = (max1 - max0).Normalize();

            double stepDistance = DistanceTo / step;
            double steppingLength = 0;
            List<BoundingBoxXYZ> BBoxes = new List<BoundingBoxXYZ>();

            while (steppingLength <= DistanceTo)
            {
                XYZ moveToBox = Normalized * steppingLength;
                XYZ steppingBoxMax = max0 + moveToBox;

                BoundingBoxXYZ original = view.GetSectionBox();
                original.Max = steppingBoxMax;

                BBoxes.Add(original);

                steppingLength = steppingLength + stepDistance;
            }
            return BBoxes;
        }
        /// <summary>
        /// min1 - min0 points along +Z, so Min.Z rises from min Z to max Z.
        /// </summary>
        public List<BoundingBoxXYZ> AnimationPositionsMin0toMin1(int step)
        {
            XYZ min0 = BoxPointsMin()[0];
            XYZ min1 = BoxPointsMin()[1];


            double DistanceTo = min0.DistanceTo(min1);
            XYZ Normalized = (min1 - min0).Normalize();

            double stepDistance = DistanceTo / step;
            double steppingLength = 0;

            List<BoundingBoxXYZ> BBoxes = new List<BoundingBoxXYZ>();

            while (steppingLength <= DistanceTo)
            {
                XYZ moveToBox = Normalized * steppingLength;
                XYZ steppingBoxMin = min0 + moveToBox;


                BoundingBoxXYZ original = view.GetSectionBox();
                original.Min = steppingBoxMin;

                BBoxes.Add(original);

                steppingLength = steppingLength + stepDistance;

            }

            return BBoxes;
        }

    }

}
