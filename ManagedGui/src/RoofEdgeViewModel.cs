namespace ManagedGui
{
    /// <summary>
    /// One edge of the roof outline, between two neighbouring vertices; the editor draws it as a
    /// line bound to the two vertices' positions and inserts a vertex on it when it is clicked.
    /// </summary>
    public class RoofEdgeViewModel
    {
        private readonly RoofVertexViewModel mVertexOne;
        private readonly RoofVertexViewModel mVertexTwo;

        public RoofEdgeViewModel(RoofVertexViewModel vertexOne, RoofVertexViewModel vertexTwo)
        {
            mVertexOne = vertexOne;
            mVertexTwo = vertexTwo;
        }

        public RoofVertexViewModel VertexOne
        {
            get { return mVertexOne; }
        }

        public RoofVertexViewModel VertexTwo
        {
            get { return mVertexTwo; }
        }
    }
}
