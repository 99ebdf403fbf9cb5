/*
 * Lazily creates a resource dictionary whose Source points at the packaged common.xaml theme file,
 * keeps it in a static field, and returns that instance on later requests.
 */
#region using System
using System;
#endregion

#region using Microsoft.UI.Xaml
using Microsoft.UI.Xaml;
#endregion

namespace Syncfusion.UI.Xaml.Sliders
{
    internal static class SliderDictionaries
    {
        #region SfSlider

        private static ResourceDictionary? genericCommonDictionary;

        internal static ResourceDictionary GenericCommonDictionary
        {
            get
            {
                // The dictionary is built on the first read and cached, so later reads reuse it
                // instead of creating a new one each time.
                if (genericCommonDictionary == null)
                {
                    genericCommonDictionary = new ResourceDictionary
                    {
                        Source = new System.Uri("ms-appx:///Syncfusion.Sliders.WinUI/Themes/common.xaml", UriKind.RelativeOrAbsolute)
                    };
                }

                return genericCommonDictionary;
            }
        }

        #endregion
    }
}
