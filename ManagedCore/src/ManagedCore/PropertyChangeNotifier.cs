namespace ManagedCore
{
  using System;
  using System.ComponentModel;
  using System.Linq.Expressions;
  using System.Windows.Threading;

  /// <summary>
  /// A class that can notify when a property has changed.
  /// </summary>
  public abstract class PropertyChangeNotifier<T> : DispatcherObject, INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// A flag indicating whether the instance has been disposed.
    /// </summary>
    private bool isDisposed;

    #region INotifyPropertyChanged

    /// <summary>
    /// Occurs when a property has changed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region IDisposable

    /// <summary>
    /// Releases the resources used by the receiver.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
    }

    /// <summary>
    /// Gets a value indicating whether the receiver has been disposed.
    /// </summary>
    protected bool IsDisposed
    {
      get
      {
        return this.isDisposed;
      }
    }

    #endregion

    /// <summary>
    /// Test the property to determine if it matches the specified property.
    /// </summary>
    /// <param name="property">The name of the property to match.</param>
    /// <param name="selector">An expression for retrieving the property value.</param>
    /// <returns>True if the property is matched, otherwise false.</returns>
    public static bool IsProperty(string property, Expression<Func<T, object>> selector)
    {
      // A value-type property in an object-returning lambda is boxed, so the body arrives as a
      // Convert node wrapping the member access.
      MemberExpression memberExpression = selector.Body as MemberExpression;
      
      if (memberExpression == null)
      {
        UnaryExpression unaryExpression = selector.Body as UnaryExpression;
        if (unaryExpression != null)
        {
          memberExpression = unaryExpression.Operand as MemberExpression;
        }
      }

      // Anything other than a plain member access, such as a method call or a constant, is
      // rejected rather than matched.
      if (memberExpression == null)
      {
        throw new ArgumentException("Selector body must be a property.", "selector");
      }

      // Only the member name is compared, so a property of another type with the same name also
      // matches.
      return memberExpression.Member.Name == property;
    }

    /// <summary>
    /// Raises the PropertyChanged event for the property of the given name.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Raises the PropertyChanged event for the property named by the selector.
    /// </summary>
    /// <param name="selector">An expression for retrieving the property value.</param>
    protected void Notify(Expression<Func<T, object>> selector)
    {
      // With no subscribers the selector is never inspected, so a malformed selector throws only
      // once someone listens.
      if (this.PropertyChanged != null)
      {
        MemberExpression memberExpression = selector.Body as MemberExpression;
        if (memberExpression == null)
        {
          UnaryExpression unaryExpression = selector.Body as UnaryExpression;
          if (unaryExpression != null)
          {
            memberExpression = unaryExpression.Operand as MemberExpression;
          }
        }

        if (memberExpression == null)
        {
          throw new ArgumentException("Selector body must be a property.", "selector");
        }

        // The name comes from the expression tree rather than a string literal, so renaming the
        // property keeps notifications in step.
        this.PropertyChanged(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
      }
    }
    
    /// <summary>
    /// Releases the resources used by the receiver.
    /// </summary>
    /// <param name="disposing">True if managed resource should also be disposed, otherwise false.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!this.isDisposed)
      {
        // Set before cleanup so a second or re-entrant Dispose call does nothing.
        this.isDisposed = true;
        if (disposing)
        {
          if (this.PropertyChanged != null)
          {
            // The invocation list is a snapshot, so removing handlers one by one while looping
            // over it is allowed.
            foreach (PropertyChangedEventHandler p in this.PropertyChanged.GetInvocationList())
            {
              this.PropertyChanged -= p;
            }
          }        
        }  
      }
    }
  }
}
