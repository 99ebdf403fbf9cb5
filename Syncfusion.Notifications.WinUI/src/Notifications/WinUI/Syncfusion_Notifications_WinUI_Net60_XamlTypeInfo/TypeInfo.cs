/*
 * Declares delegate shapes that create instances, convert strings, read and write members, and
 * fill collections, dictionaries and boxes while every value travels as object, so one set of
 * callbacks can serve any type.
 */
namespace Syncfusion.Notifications.WinUI.Syncfusion_Notifications_WinUI_Net60_XamlTypeInfo
{
    using System;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Markup;
    using Microsoft.UI.Xaml.Data;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Shapes;
    using Microsoft.UI.Xaml.Media;
    using Microsoft.UI.Xaml.Media.Animation;
    using Microsoft.UI.Xaml.Media.Imaging;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Interop;

    internal delegate object Activator();
    /// <summary>
    /// Builds an instance from its string form.
    /// </summary>
    internal delegate object CreateFromStringMethod(string args);
    internal delegate object Getter(object instance);
    internal delegate void Setter(object instance, object value);
    internal delegate void AddToCollection(object instance, object item);
    /// <summary>
    /// Key and item are both untyped; the target instance decides how to store them.
    /// </summary>
    internal delegate void AddToDictionary(object instance, object key, object item);
    internal delegate object BoxInstanceMethod(object instance);
}
