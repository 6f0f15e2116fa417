using System;
using System.Linq;
using System.Windows;

using ManagedCore;
using Reversible;

namespace ManagedGui
{
    /// <summary>
    /// Skyline controller class that provides direct access on actual shading volume parameters of the selected skyline.
    /// </summary>
    public class PvSkylineShadingController : PropertyChangeNotifier<PvSkylineShadingController>
    {
        #region Members

        private bool isDisposed = false;
        private PvSkylineShading pvSkylineShading;
        private PvSkylineShading3dModel pvSkylineShading3DModel = null;
        private ShadingUiTransform uiTransform = null;
        private bool isSelected = false;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The flag is set first, so repeated Dispose calls neither clear the fields again nor
            // reach base.Dispose twice.
            if (!isDisposed)
            {
                isDisposed = true;

                if (disposing)
                {
                    pvSkylineShading = null;
                    pvSkylineShading3DModel = null;
                    uiTransform = null;
                }

                base.Dispose(disposing);
            }
        }

        public PvSkylineShading PvSkylineShading
        {
            get { return pvSkylineShading; }
        }

        /// <summary>
        /// Constructor that creates a new PvSkylineController instance including its 3D model and ui transformation.
        /// </summary>
        public PvSkylineShadingController(PvSkylineShading pvs)
        {
            // The 3D model and its transform are built here and kept for the controller's
            // lifetime; Dispose drops all three references.
            pvSkylineShading = pvs;
            pvSkylineShading3DModel = new PvSkylineShading3dModel(pvs);
            uiTransform = new ShadingUiTransform(pvSkylineShading3DModel);
        }

        /// <summary>
        /// Gets the actual constraining layout plane of this skyline.
        /// </summary>
        public PvLayoutPlane PvLayoutPlane
        {
            get { return pvSkylineShading.PvLayoutPlane; }
        }

        /// <summary>
        /// Gets the skylines 3D model.
        /// </summary>
        public PvSkylineShading3dModel PvSkylineShading3DModel
        {
            get { return pvSkylineShading3DModel; }
        }
        
        /// <summary>
        /// Gets or sets the skylines selection status.
        /// </summary>
        /// <remarks>
        /// A skyline shading 3D model gets selected when its bounding box is hit by user's mouse.
        /// </remarks>
        public bool IsSelected
        {
            get { return isSelected; }
            // This setter does no equality check, so every assignment raises the notification.
            set { isSelected = value; Notify(m => m.IsSelected); }
        }

        /// <summary>
        /// Gets the skylines volume ui transform.
        /// </summary>
        public ShadingUiTransform UiTransform
        { 
            get { return uiTransform; }
        }

        /// <summary>
        /// Gets or sets the skylines location within 2D layout plane.
        /// </summary>
        public Point Location
        {
            get { return pvSkylineShading.Location; }
            set
            {
                Point prevLoc = pvSkylineShading.Location;

                // The old value is recorded before assigning. Undo replays through this same
                // setter, so a reverted move also updates the 3D transform.
                Transaction.AddPropertyChange(n => Location = n, prevLoc, value); // reversible statement
                // The stored location takes the value as given; only the 3D transform below is
                // clamped to the plane.
                pvSkylineShading.Location = value;

                // Deltas are taken against prevLoc so LimitDeltaValues can bound the move relative
                // to the last position.
                double deltaX = pvSkylineShading.Location.X - prevLoc.X;
                double deltaY = pvSkylineShading.Location.Y - prevLoc.Y;

                LimitDeltaValues(ref deltaX, ref deltaY, prevLoc);
                // Location.Y moves the model along its Z axis.
                UiTransform.TranslateXZRelativeToOrigin(prevLoc.X + deltaX, prevLoc.Y + deltaY);
            }
        }

        /// <summary>
        /// Represents the individual, current session skyline name.
        /// </summary>
        /// <remarks>
        /// The session skyline name is used within GUI related skyline identification. In contrast to original
        /// skyline name mirrored by PvName object the session skyline name is changeable.
        /// </remarks>
        public string SessionSkylineName
        {
            get { return pvSkylineShading.SessionSkylineName; }
            set
            {
                pvSkylineShading.SessionSkylineName = value;
                Notify(m => m.SessionSkylineName);
            }
        }

        /// <summary>
        /// Limits the deltax / deltay values so that shading 3d model does not collide with borders framed by layout plane size.
        /// </summary>
        /// <param name="deltaX">
        /// A <see cref="System.Double"/>
        /// </param>
        /// <param name="deltaY">
        /// A <see cref="System.Double"/>
        /// </param>
        public void LimitDeltaValues(ref double deltaX, ref double deltaY, Point prevLoc)
        {
            // Keeps prevLoc + delta within [0, Size.X] on X and within [0, Size.Z] on Y, since Y
            // maps to the plane's Z. E.g. prevLoc.X = 2 and Size.X = 5: a delta of 4 becomes 3 and
            // ends at 5, and a delta of -3 becomes -2 and ends at 0.
            PvLayoutPlane lPlane = pvSkylineShading.PvLayoutPlane;

            deltaX = Math.Max(-prevLoc.X, deltaX);
            // Only the reference point is bounded; the model's own extent is not subtracted from
            // Size.
            deltaX = Math.Min(lPlane.Size.X - prevLoc.X, deltaX);

            deltaY = Math.Max(-prevLoc.Y, deltaY);
            deltaY = Math.Min(lPlane.Size.Z - prevLoc.Y, deltaY);
        }

        /// <summary>
        /// Determines whether this controller contains the specified PvSkylineShading instance or not.
        /// </summary>
        /// <remarks>
        /// The method compares the inner PvSkylineShading instance with the specified one.
        /// </remarks>
        public bool ContainsSkylineShading(PvSkylineShading shading)
        {
            return pvSkylineShading == shading;
        }
    }
}
