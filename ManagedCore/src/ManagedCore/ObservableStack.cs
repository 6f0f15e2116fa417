/*
 * Provides a bounded last-in-first-out stack over ObservableCollection, so bound views see every
 * push and pop. The top of the stack is the last element. Once the count reaches MaxNumElements,
 * each push drops the oldest entry at index 0, disposing it first if it implements IDisposable.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

namespace ManagedCore
{
    public class ObservableStack<TValue> : ObservableCollection<TValue>
    {
        private string _commandDisplayText;

        public string CommandDisplayText
        {
            get
            {
                return _commandDisplayText;
            }
            set
            {
                _commandDisplayText = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("CommandDisplayText")); // To refresh the visual content
            }
        }

        private int _maxNumElements = 20;

        public int MaxNumElements
        {
            get { return _maxNumElements; }
            set
            {
                // A capacity below one is rejected, so Push always has room for at least the new
                // item.
                if (value < 1)
                    throw new ArgumentException(String.Format("Must keep {0} <= {1}", 1, value));

                _maxNumElements = value;
            }
        }

        public void Push(TValue item)
        {
            // With the default capacity of 20, the 21st push removes the element at index 0 and
            // then appends, keeping the count at 20.
            if (this.Count == _maxNumElements)
            {
                TValue value = this[0];
                if (value is IDisposable)
                {
                    (value as IDisposable).Dispose();
                }
                this.RemoveAt(0);
            }

            this.Add(item);
        }

        public TValue Pop()
        {
            // On an empty stack, ElementAt(-1) throws ArgumentOutOfRangeException, so callers must
            // check Count before Pop or Peek.
            TValue last = this.ElementAt<TValue>(this.Count - 1);
            this.RemoveAt(this.Count - 1);
            return last;
        }

        public TValue Peek()
        {
            return this.ElementAt<TValue>(this.Count - 1);
        }
    }
}
