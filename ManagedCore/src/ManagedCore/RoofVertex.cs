namespace ManagedCore
{
  using System;
  using System.Windows;

  /// <summary>
  /// Represents the vertex of a roof.
  /// </summary>
  [Serializable]
  public class RoofVertex : PropertyChangeNotifier<RoofVertex>
  {
    /// <summary>
    /// The underlying point.
    /// </summary>
    private System.Windows.Point vertex;

    /// <summary>
    /// The previous vertex in the roof
    /// </summary>
    private RoofVertex previousVertex;

    /// <summary>
    /// The next vertex in the roof.
    /// </summary>
    private RoofVertex nextVertex;

    /// <summary>
    /// An arbitrary object a client may associate with the instance.
    /// </summary>
    private object viewModel;

    /// <summary>
    /// Initializes a new instance of the RoofVertex class.
    /// </summary>
    public RoofVertex()
    {
    }

    /// <summary>
    /// Initializes a new instance of the RoofVertex class.
    /// </summary>
    public RoofVertex(Point vertex)
    {
      this.vertex = vertex;
    }
    
    /// <summary>
    /// Gets or sets the vertex.
    /// </summary>
    public System.Windows.Point Vertex 
    {
      get
      {
        return this.vertex;
      }

      set
      {
        // The vertex setter is not recorded in a transaction, unlike the neighbour links, so
        // moving a point cannot be undone here.
        this.vertex = value;
        this.Notify(x => x.Vertex);
      }

    }

    /// <summary>
    /// Gets or sets the previous vertex.  Internal use only.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public RoofVertex PreviousVertex
    {
      get
      {
        return this.previousVertex;
      }

      set
      {
        // The old value is recorded before it is overwritten so undo can restore it through
        // ReverseablePreviousVertex.
        Reversible.Transaction.AddPropertyChange(ReverseablePreviousVertex, this.previousVertex, value);
        this.previousVertex = value;
      }
    }

    /// <summary>
    /// Gets or sets the next vertex.  Internal use only.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public RoofVertex NextVertex
    {
      get
      {
        return this.nextVertex;
      }

      set
      {
        // The old value is recorded before it is overwritten so undo can restore it through
        // ReverseableNextVertex.
        Reversible.Transaction.AddPropertyChange(ReverseableNextVertex, this.nextVertex, value);
        this.nextVertex = value;
      }
    }

    /// <summary>
    /// Gets or sets an arbitary object a client may associate with this instance.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public object ViewModel
    {
      get
      {
        return this.viewModel;
      }

      set
      {
        this.viewModel = value;
      }
    }

    /// <summary>
    /// Update the vertex orders
    /// </summary>
    /// <param name="roofVertices">The roof vertices to update.</param>
    public static void UpdateVertexOrders(System.Collections.ObjectModel.Collection<RoofVertex> roofVertices)
    {
      if (roofVertices.Count == 0)
      {
        return;
      }

      // The loop starts with the last vertex as the previous one, so the first vertex links back
      // to the end and the outline is closed.
      RoofVertex previousRoofVertex = roofVertices[roofVertices.Count - 1];
      // Every assignment goes through the link setters, so each relink is recorded in the current
      // transaction; a single vertex ends up linked to itself both ways.
      for (int i = 0; i < roofVertices.Count; i++)
      {
        var roofVertex = roofVertices[i];
        roofVertex.PreviousVertex = previousRoofVertex;
        previousRoofVertex = roofVertex;
        if (i + 1 < roofVertices.Count)
        {
          roofVertex.NextVertex = roofVertices[i + 1];
        }
        else
        {
          // The last vertex wraps round to the first, so following NextVertex never reaches null.
          roofVertex.NextVertex = roofVertices[0];
        }
      }
    }
    
    private void ReverseablePreviousVertex(RoofVertex previousVertex)
    {
      // Going through the setter means an undo is itself recorded, which lets it be redone.
      this.PreviousVertex = previousVertex;
    }
    
    private void ReverseableNextVertex(RoofVertex nextVertex)
    {
      this.NextVertex = nextVertex;
    }
  }
}
