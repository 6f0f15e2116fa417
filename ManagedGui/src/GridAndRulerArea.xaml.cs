/*
 * Holds the settings for drawing a grid line: spacing, zoom, count shift, length, a min/max mode
 * flag and a unit. Each value is a plain read/write property over a private field, with no
 * validation, derivation or change notification. Keeping the values consistent is left to whoever
 * sets them.
 */
using System.Windows;
using System.Windows.Controls;
using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Holds the settings of a grid line.
    /// </summary>
    public class GridLine
    {
        private double mGridLineSpacing;
        private double mZoom;
        private double mCountShift;
        private double mLength;
        private bool mMinMaxMode;
        private Unit mUnit;

        /// <summary>
        /// GridLineSpacing
        /// </summary>
        public double GridLineSpacing
        {
            get { return mGridLineSpacing; }
            // Any double is stored as given, including zero, negative or NaN.
            set { mGridLineSpacing = value; }
        }

        /// <summary>
        /// Zoom
        /// </summary>
        public double Zoom
        {
            get { return mZoom; }
            // Stored as given; zoom is not applied to GridLineSpacing or Length here.
            set { mZoom = value; }
        }
        
        /// <summary>
        /// CountShift
        /// </summary>
        public double CountShift
        {
            get { return mCountShift; }
            set { mCountShift = value; }
        }

        /// <summary>
        /// Length
        /// </summary>
        public double Length
        {
            get { return mLength; }
            set { mLength = value; }
        }

        /// <summary>
        /// MinMaxMode
        /// </summary>
        public bool MinMaxMode
        {
            get { return mMinMaxMode; }
            set { mMinMaxMode = value; }
        }

        /// <summary>
        /// Unit
        /// </summary>
        public Unit Unit
        {
            get { return mUnit; }
            set { mUnit = value; }
        }
    }
}
