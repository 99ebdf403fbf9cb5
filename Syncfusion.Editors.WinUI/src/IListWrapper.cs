namespace Syncfusion.UI.Xaml.Editors
{
    using System.Collections.Generic;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Windows.Foundation.Collections;

    /// <summary>
    /// The list that a <see cref="DropDownListBase"/> shows in its drop-down (<see cref="SfListView"/>).
    /// </summary>
    internal interface IListWrapper
    {
        /// <summary>
        /// Occurs when the selection of the list changes.
        /// </summary>
        event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Gets the items of the list.
        /// </summary>
        IList<object> Items { get; }

        /// <summary>
        /// Gets or sets the path of the displayed value.
        /// </summary>
        string DisplayMemberPath { get; set; }

        /// <summary>
        /// Gets or sets the source of the items.
        /// </summary>
        object ItemsSource { get; set; }

        /// <summary>
        /// Gets or sets the template of the items.
        /// </summary>
        DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// Gets or sets the style of the item containers.
        /// </summary>
        Style ItemContainerStyle { get; set; }

        /// <summary>
        /// Gets or sets the selector of the item templates.
        /// </summary>
        DataTemplateSelector ItemTemplateSelector { get; set; }

        /// <summary>
        /// Gets or sets the selector of the item container styles.
        /// </summary>
        StyleSelector ItemContainerStyleSelector { get; set; }

        /// <summary>
        /// Gets the group styles.
        /// </summary>
        IObservableVector<GroupStyle> GroupStyle { get; }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        object SelectedValue { get; set; }

        /// <summary>
        /// Gets or sets the path of the selected value.
        /// </summary>
        string SelectedValuePath { get; set; }

        /// <summary>
        /// Gets or sets the selection mode.
        /// </summary>
        ListViewSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        object SelectedItem { get; set; }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        IList<object> SelectedItems { get; }

        /// <summary>
        /// Gets or sets the index of the selected item.
        /// </summary>
        int SelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether multiple selection shows check boxes.
        /// </summary>
        bool IsMultiSelectCheckBoxEnabled { get; set; }

        /// <summary>
        /// Scrolls the item into view.
        /// </summary>
        /// <param name="item">The item.</param>
        void ScrollIntoView(object item);

        /// <summary>
        /// Gets the container of an item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The container, or null.</returns>
        DependencyObject ContainerFromItem(object item);

        /// <summary>
        /// Gets the item of a container.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>The item, or null.</returns>
        object ItemFromContainer(DependencyObject container);

        /// <summary>
        /// Gets the container at an index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The container, or null.</returns>
        DependencyObject ContainerFromIndex(int index);
    }
}
