using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// Searches the visual tree above and below an element.
    /// </summary>
    public static class VisualTree
    {
        #region Ascendants

        /// <summary>
        /// Finds the nearest ascendant of type <typeparamref name="T"/>.
        /// </summary>
        public static T FindAscendant<T>(this DependencyObject obj) where T : class
        {
            foreach (DependencyObject parent in FindAscendants(obj))
            {
                if (parent is T match)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the element itself or its nearest ascendant that is an instance of <paramref name="type"/>.
        /// </summary>
        public static object FindAscendant(this DependencyObject obj, Type type)
        {
            for (DependencyObject current = obj; current != null; current = VisualTreeHelper.GetParent(current))
            {
                if (type.IsInstanceOfType(current))
                {
                    return current;
                }
            }

            return null;
        }

        /// <summary>
        /// Gives the ascendants of the element, nearest first, the element itself excluded.
        /// </summary>
        public static IEnumerable<DependencyObject> FindAscendants(this DependencyObject obj)
        {
            for (DependencyObject current = obj == null ? null : VisualTreeHelper.GetParent(obj); current != null; current = VisualTreeHelper.GetParent(current))
            {
                yield return current;
            }
        }

        /// <summary>
        /// Finds the nearest ascendant with the given name.
        /// </summary>
        public static FrameworkElement FindAscendantByName(this DependencyObject obj, string name)
        {
            foreach (DependencyObject parent in FindAscendants(obj))
            {
                if (parent is FrameworkElement element && element.Name == name)
                {
                    return element;
                }
            }

            return null;
        }

        #endregion

        #region Descendants

        /// <summary>
        /// Finds the first descendant of type <typeparamref name="T"/>, depth-first in template order.
        /// </summary>
        public static T FindDescendant<T>(this DependencyObject obj) where T : class
        {
            foreach (DependencyObject child in FindDescendants<DependencyObject>(obj))
            {
                if (child is T match)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first descendant that is an instance of <paramref name="type"/>.
        /// </summary>
        public static object FindDescendant(this DependencyObject obj, Type type)
        {
            foreach (DependencyObject child in FindDescendants<DependencyObject>(obj))
            {
                if (type.IsInstanceOfType(child))
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Gives the descendants of type <typeparamref name="T"/>, depth-first in template order.
        /// </summary>
        public static IEnumerable<T> FindDescendants<T>(this DependencyObject obj) where T : class
        {
            if (obj == null)
            {
                yield break;
            }

            int count = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is T match)
                {
                    yield return match;
                }

                foreach (T descendant in FindDescendants<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Finds the first descendant with the given name.
        /// </summary>
        public static FrameworkElement FindDescendantByName(this DependencyObject obj, string name)
        {
            return FindDescendantByName<FrameworkElement>(obj, name);
        }

        /// <summary>
        /// Finds the first descendant of type <typeparamref name="T"/> with the given name.
        /// </summary>
        public static T FindDescendantByName<T>(this DependencyObject obj, string name) where T : FrameworkElement
        {
            foreach (T child in FindDescendants<T>(obj))
            {
                if (child.Name == name)
                {
                    return child;
                }
            }

            return null;
        }

        #endregion
    }
}
