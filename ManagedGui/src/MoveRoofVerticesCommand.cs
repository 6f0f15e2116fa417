using System.Collections.Generic;
using System.Linq;
using ManagedCore;
using System.Windows;
using ManagedLocale;

namespace ManagedGui
{
    /// <summary>
    /// Command for moving roof vertices on gui.
    /// </summary>
    public class MoveRoofVerticesCommand : ScenarioDoCommand
    {
        /// <summary>
        /// Private class holding the new and old points.
        /// </summary>
        private class NewOldPtPair
        {
            /// <summary>
            /// old point.
            /// </summary>
            public readonly Point mOldPt;

            /// <summary>
            /// new point.
            /// </summary>
            public Point mNewPt;

            /// <summary>
            /// new and old point constructor.
            /// </summary>
            /// <param name="newPt">New point</param>
            /// <param name="oldPt">Old point</param>
            public NewOldPtPair(Point newPt, Point oldPt)
            {
                mNewPt = newPt;
                mOldPt = oldPt;
            }
        }

        /// <summary>
        /// List of roof vertices which moved.
        /// </summary>
        private readonly List<RoofVertex> mVertices;

        /// <summary>
        /// dictionary of old and new locations of the points being moved.
        /// </summary>
        private readonly Dictionary<RoofVertex, NewOldPtPair> mPointDict;

        /// <summary>
        /// Creates a command to move the roof vertices on GUI.
        /// </summary>
        /// <param name="vertices">The roof vertices to move.</param>
        /// <param name="newLocs">The new locations of the roof vertices.</param>
        /// <param name="s">Scenario</param>
        public MoveRoofVerticesCommand(List<RoofVertex> vertices, List<Point> newLocs, Scenario s)
            : base(s)
        {
            mPointDict = new Dictionary<RoofVertex, NewOldPtPair>();
            // The new locations are matched to the vertices by index, so newLocs needs at least as
            // many entries as vertices. A vertex listed twice makes Dictionary.Add throw.
            for (int i = 0; i < vertices.Count; i++)
                mPointDict.Add(vertices[i], new NewOldPtPair(newLocs[i], vertices[i].Vertex));

            // The list keeps the original order and is used only to decide whether a later command
            // can be merged. Moving the points uses the dictionary.
            mVertices = vertices;
            
            Title = Locale.LoadString("LOC_GUI_ROOF_VERTICES_MOVE_CMD");
        }

       
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">true if the execution is for redo; false for do.</param>
        /// <param name="canUndo">true if the action taken will be undo-able.</param>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // Every vertex is set to its absolute target point rather than moved by an offset, so
            // applying the command again gives the same result.
            foreach (RoofVertex key in mPointDict.Keys)
                key.Vertex = mPointDict[key].mNewPt;

            base.OnPerformDo(isRedo, canUndo);
        }

        /// <summary>
        /// Undoes execution of the command.
        /// </summary>
        protected override void OnPerformUndo()
        {
            foreach (RoofVertex key in mPointDict.Keys)
                key.Vertex = mPointDict[key].mOldPt;

            base.OnPerformUndo();
        }

        /// <summary>
        /// Combines the latest command to the existing command stack's consecutive
        /// command (if the commands are of the same type).
        /// </summary>
        /// <param name="existingStackCommand">Existing stack command.</param>
        /// <returns>true if combining is done; false otherwise.</returns>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            MoveRoofVerticesCommand previousCommand = existingStackCommand as MoveRoofVerticesCommand;

            //Check if is the same command of same objects
            bool same = true;
            //Can't combine commands if roof vertices are different
            if (previousCommand.mVertices.Count != mVertices.Count) same = false;
            else if (previousCommand.mVertices.Count == mVertices.Count)
            {
                // Merging needs the same vertices in the same order, because the vertices are
                // compared one index at a time. The same set given in a different order is not
                // merged.
                for (int i = 0; i < previousCommand.mVertices.Count; i++)
                    if (previousCommand.mVertices[i] != mVertices[i])
                    {
                        same = false;
                        break;
                    }
            }

            if (same)
            {
                // Only the new points are copied. Each vertex keeps its old point from the first
                // command, so undo goes back to the position before the whole drag.
                foreach (RoofVertex key in previousCommand.mPointDict.Keys)
                    previousCommand.mPointDict[key].mNewPt = mPointDict[key].mNewPt;

                return true;
            }

            return false;
        }
    }
}
