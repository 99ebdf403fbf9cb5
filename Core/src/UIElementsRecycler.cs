using System.Collections;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Syncfusion.Core.Helpers
{
    /// <summary>
    /// Keeps a number of elements of one type in a panel, reusing the ones it made before.
    /// </summary>
    /// <typeparam name="T">The type of the elements.</typeparam>
    public class UIElementsRecycler<T> : IEnumerable<T> where T : UIElement, new()
    {
        #region Fields

        private readonly Panel owner;

        private readonly List<T> generatedElements = new List<T>();

        private readonly Stack<T> recycledElements = new Stack<T>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UIElementsRecycler{T}"/> class.
        /// </summary>
        /// <param name="owner">The panel that holds the elements.</param>
        public UIElementsRecycler(Panel owner)
        {
            this.owner = owner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the elements in the panel, in the order they were generated.
        /// </summary>
        public IList<T> GeneratedElements
        {
            get { return this.generatedElements; }
        }

        /// <summary>
        /// Gets the number of elements in the panel.
        /// </summary>
        public int Count
        {
            get { return this.generatedElements.Count; }
        }

        /// <summary>
        /// Gets the element at the index.
        /// </summary>
        public T this[int index]
        {
            get { return this.generatedElements[index]; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the panel hold exactly <paramref name="count"/> elements: the first ones are kept, missing ones are
        /// taken from the recycled ones or created, and surplus ones are removed and kept for reuse.
        /// </summary>
        /// <param name="count">The number of elements wanted.</param>
        public void GenerateElements(int count)
        {
            while (this.generatedElements.Count > count)
            {
                T element = this.generatedElements[this.generatedElements.Count - 1];
                this.generatedElements.RemoveAt(this.generatedElements.Count - 1);
                this.owner.Children.Remove(element);
                this.recycledElements.Push(element);
            }

            while (this.generatedElements.Count < count)
            {
                T element = this.recycledElements.Count > 0 ? this.recycledElements.Pop() : new T();
                this.owner.Children.Add(element);
                this.generatedElements.Add(element);
            }
        }

        /// <summary>
        /// Removes all the elements from the panel and keeps them for reuse.
        /// </summary>
        public void Clear()
        {
            this.GenerateElements(0);
        }

        /// <inheritdoc/>
        public IEnumerator<T> GetEnumerator()
        {
            return this.generatedElements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
