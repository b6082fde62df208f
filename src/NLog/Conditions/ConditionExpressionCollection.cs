namespace NLog.Conditions
{
    using System.Collections;

    /// <summary>
    /// A typed wrapper over CollectionBase. Null elements are allowed everywhere.
    /// </summary>
    internal class ConditionExpressionCollection : System.Collections.CollectionBase
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionExpressionCollection"/> class that is empty and has the default initial capacity.
        /// </summary>
        public ConditionExpressionCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionExpressionCollection"/> class that contains elements copied from the specified <see cref="ConditionExpression"/> array.
        /// </summary>
        /// <param name="items">The <see cref="ConditionExpression"/> array whose elements are copied to the new collection.</param>
        public ConditionExpressionCollection(ConditionExpression[] items)
        {
            // A null array throws when AddRange enumerates it.
            this.AddRange(items);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionExpressionCollection"/> class that contains elements copied from the specified <paramref name="items"/> collection.
        /// </summary>
        /// <param name="items">The <see cref="ConditionExpressionCollection"/> whose elements are copied to the new collection.</param>
        public ConditionExpressionCollection(ConditionExpressionCollection items)
        {
            // Passing the collection to itself throws, because adding to it while it is being
            // enumerated invalidates the enumerator.
            this.AddRange(items);
        }
        #endregion

        #region Methods



        /// <summary>
        /// Copies the elements of a <paramref name="items"/> to the end of the <see cref="ConditionExpressionCollection"/>.
        /// </summary>
        /// <param name="items">
        /// An array of type <see cref="ConditionExpression"/> containing the objects to add to the collection; 
        /// the array itself can not be <see langword="null"/>, but it can contain elements that are <see langword="null"/>.
        /// </param>
        public virtual void AddRange(ConditionExpression[] items)
        {
            // Elements are appended in array order, nulls included.
            foreach (ConditionExpression v in items)
            {
                List.Add(v);
            }
        }

        /// <summary>
        /// Copies the elements of a <paramref name="items"/> to the end of the <see cref="ConditionExpressionCollection"/>.
        /// </summary>
        /// <param name="items">
        /// A <see cref="ConditionExpressionCollection"/> containing the objects to add to the collection; 
        /// the collection itself can not be <see langword="null"/>, but it can contain elements that are <see langword="null"/>.
        /// </param>
        public virtual void AddRange(ConditionExpressionCollection items)
        {
            // items must not be this collection. Adding during its own enumeration throws
            // InvalidOperationException.
            foreach (ConditionExpression v in items)
            {
                List.Add(v);
            }
        }

        #endregion
        /// <summary>
        /// Adds an object to the end of the <see cref="ConditionExpressionCollection"/>.
        /// </summary>
        /// <param name="value">The <see cref="ConditionExpression"/> to be added to the end of the <see cref="ConditionExpressionCollection"/>. The value can be <see langword="null"/></param>
        public virtual void Add(ConditionExpression value)
        {
            List.Add(value);
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ConditionExpressionCollection"/> contains the specified <paramref name="value"/>.
        /// </summary>
        /// <param name="value">The <see cref="ConditionExpression"/> to locate in the <see cref="ConditionExpressionCollection"/>. The value can be <see langword="null"/>.</param>
        /// <returns><see langword="true"/> if the <see cref="ConditionExpressionCollection"/> contains the specified <paramref name="value"/>; otherwise, <see langword="false"/>.</returns>
        public virtual bool Contains(ConditionExpression value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Searches the <see cref="ConditionExpressionCollection"/> for the specified <paramref name="value"/> 
        /// and returns the zero-based index of the first occurrence within the entire <see cref="ConditionExpressionCollection"/>.
        /// </summary>
        /// <param name="value">The <see cref="ConditionExpression"/> to locate in the <see cref="ConditionExpressionCollection"/>.
        ///  The value can be <see langword="null"/>.</param>
        /// <returns>The zero-based index of the first occurrence of <paramref name="value"/> 
        /// within the entire <see cref="ConditionExpressionCollection"/>, if found; otherwise, -1.</returns>
        public virtual int IndexOf(ConditionExpression value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Inserts an element into the <see cref="ConditionExpressionCollection"/> at the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="value"/> should be inserted.</param>
        /// <param name="value">The <see cref="ConditionExpression"/> to insert into the <see cref="ConditionExpressionCollection"/>.
        /// The value can be <see langword="null"/>.</param>
        public virtual void Insert(int index, ConditionExpression value)
        {
            // index may equal Count to append. Outside 0..Count it throws
            // ArgumentOutOfRangeException.
            List.Insert(index, value);
        }

        /// <summary>
        /// Gets or sets the element at the specified index. 
        /// </summary>
        public virtual ConditionExpression this[int index]
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
            get
            {
                return  (ConditionExpression)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Removes the first occurrence of <paramref name="value"/> from the <see cref="ConditionExpressionCollection"/>.
        /// </summary>
        /// <param name="value">The <see cref="ConditionExpression"/> to remove from the <see cref="ConditionExpressionCollection"/>.
        /// The value can be null.</param>
        public virtual void Remove(ConditionExpression value)
        {
            // CollectionBase throws ArgumentException when value is not present. Only the first
            // match by Equals is removed.
            List.Remove(value);
        }

        /// <summary>
        /// Hides the base GetEnumerator, so foreach over this type gets a typed Current. Code that
        /// goes through IEnumerable still gets the base enumerator.
        /// </summary>
        public virtual new Enumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Delegates to the base list enumerator and only adds the cast to ConditionExpression.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator
        {
            public Enumerator(ConditionExpressionCollection collection)
            {
                // The cast to CollectionBase calls the base GetEnumerator. Without it the hidden
                // method here would be chosen and recurse into itself.
                this.wrapped = ((CollectionBase)collection).GetEnumerator();
            }

            public ConditionExpression Current
            {
                get
                {
                    // Null elements come back as null. An element that is not a
                    // ConditionExpression, added through the base list, would fail this cast.
                    return (ConditionExpression)this.wrapped.Current;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    // Returns the same element as the typed Current.
                    return (ConditionExpression)this.wrapped.Current;
                }
            }

            public bool MoveNext()
            {
                return this.wrapped.MoveNext();
            }

            public void Reset()
            {
                this.wrapped.Reset();
            }

            private IEnumerator wrapped;
        }
    }
}
