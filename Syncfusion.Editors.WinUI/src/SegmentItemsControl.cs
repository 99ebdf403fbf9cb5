using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Syncfusion.UI.Xaml.Editors
{
  /// <summary>
  /// This class represents the ItemsControl for the SfSegmentedControl control.
  /// </summary>
  [Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
  public class SegmentItemsControl : ItemsControl
  {
    /// <summary>
    /// Creates element for SfSegmentedItem when this method is invoked.
    /// </summary>
    /// <returns>Returns SfSegmentedItem as DependencyObject.</returns>
    protected override Microsoft.UI.Xaml.DependencyObject GetContainerForItemOverride()
    {
      SfSegmentedControl sfSegmentControl = null;
      // The walk goes through visual ancestors until it finds an SfSegmentedControl.
      sfSegmentControl = this.GetParent(this) as SfSegmentedControl;
      return new SfSegmentedItem() { ParentControl = sfSegmentControl };
    }

    /// <summary>
    ///  Gets the parent SfSegmentedControl object.
    /// </summary>
    /// <param name="dependencyObject">SegmentItemsControl dependency object.</param>
    /// <returns>Returns the parent object of SfSegmentedControl.</returns>
    private DependencyObject GetParent(DependencyObject dependencyObject)
    {
      // If no ancestor is an SfSegmentedControl, the walk reaches a null parent and passes it back
      // to VisualTreeHelper.GetParent.
      dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
      if (!(dependencyObject is SfSegmentedControl))
        dependencyObject = GetParent(dependencyObject);
      return dependencyObject;
    }
  }
}
