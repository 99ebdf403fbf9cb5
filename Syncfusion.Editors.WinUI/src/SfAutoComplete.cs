using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Syncfusion.Core.WinUI;
using Syncfusion.UI.Xaml.Automation.Peers;
using Syncfusion.UI.Xaml.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.System;
using Windows.UI;
using Microsoft.UI.Xaml.Documents;
using Windows.UI.Core;
using System.Threading.Tasks;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the control that provides the auto recommendation functionality for the text input. 
    /// </summary>
    [TemplatePart(Name = "PART_PopupHost", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_PopupGrid", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_ContentPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_WatermarkContentPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_WatermarkSingleSelectionSuggestionTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_WatermarkMultiSelectionSuggestionTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_ValidationSingleSelectionSuggestionTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_ValidationMultiSelectionSuggestionTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_SingleSelectionBox", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_SelectionUIElementsContainer", Type = typeof(Grid))]
    [TemplatePart(Name = HighlightIconPresenter, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = ClearIconPresenter, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_WatermarkTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_TokenContainerBorder", Type = typeof(Border))]
    [TemplatePart(Name = "PART_TokenItemContainerPresenter", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_TokenItems", Type = typeof(ListView))]
    [TemplatePart(Name = "PART_TokenEditableTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_DropdownPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_NoResultsPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(Button))]
    [TemplatePart(Name = ClearButton, Type = typeof(Button))]

    public class SfAutoComplete : DropDownListBase
    {
        private const string ClearButton = "ClearButton";
        private const string HighlightIconPresenter = "HighlightIconPresenter";
        private const string ClearIconPresenter = "ClearIconPresenter";
        private const string FocusedState = "Focused";
        private Button clearButton;
        // This field holds the token from RegisterPropertyChangedCallback for TextProperty; it is
        // not a property value.
        private long textProperty;
        private AutoCompleteFilterBehavior filterBehavior = new AutoCompleteFilterBehavior();
        // A mirror of ItemsSource kept in step with its collection changes. It is null after
        // Dispose.
        internal IList<object> ItemsSourceList = new List<object>();

        /// <summary>
        /// Identifies the <see cref="TextSearchModeProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The text search mode determines whether the query should begin with the character in the specified search string, 
        /// or simply to contain the search string. 
        /// </para>
        /// <para>
        /// You can set this in code using the <see cref="TextSearchMode"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-10)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete TextSearchMode="Contains"/> 
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty TextSearchModeProperty =
          DependencyProperty.Register("TextSearchMode", typeof(AutoCompleteTextSearchMode), typeof(SfAutoComplete), new PropertyMetadata(AutoCompleteTextSearchMode.StartsWith));

        /// <summary>
        /// Gets or sets a value that indicates the text search mode that determines whether the query should begin with the character in the specified searching string or whether it simply contains the searching string. 
        /// The default value is <see cref="AutoCompleteTextSearchMode.StartsWith"/>. 
        /// </summary>
        /// <value>
        /// It accepts value of type <see cref="AutoCompleteTextSearchMode"/> and its default value is <see cref="AutoCompleteTextSearchMode.StartsWith"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// You can customize the search behavior by setting <see cref="SearchBehavior"/> property.
        /// </para>
        /// </remarks>
        /// <seealso cref="SearchBehavior"/>
        /// <example>
        /// # [Xaml](#tab/tabid-1)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete TextSearchMode="Contains"/>
        /// ]]></code>
        /// 
        /// # [C#](#tab/tabid-2)
        /// <code><![CDATA[
        /// autoComplete.TextSearchMode = AutoCompleteTextSearchMode.Contains;
        /// ]]></code>
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_1.png)
        /// </example>
        public AutoCompleteTextSearchMode TextSearchMode
        {
            get { return (AutoCompleteTextSearchMode)GetValue(TextSearchModeProperty); }
            set { SetValue(TextSearchModeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="SelectionModeProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The SelectionMode is used to change the autocomplete selection behavior. 
        /// </para>
        /// <para>
        /// You can set this in code using the <see cref="SelectionMode"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-11)
        /// <code><![CDATA[
        ///<syncfusion:SfAutoComplete SelectionMode="Multiple"/>         
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty SelectionModeProperty =
         DependencyProperty.Register("SelectionMode", typeof(AutoCompleteSelectionMode), typeof(SfAutoComplete), new PropertyMetadata(AutoCompleteSelectionMode.Single, new PropertyChangedCallback(OnSelectionModeChanged)));

        /// <summary>
        /// Gets or sets a value that indicates whether the autocomplete should support the text suggestion in different selection approach types.
        /// Default value is <see cref="AutoCompleteSelectionMode.Single"/>.
        ///  The allowed type are
        ///  <list type="bullet">
        ///  <item><term><see cref="AutoCompleteSelectionMode.Single"/></term>
        ///  <description>The autocomplete allows one item to be selected.</description></item>
        ///  <item><term><see cref="AutoCompleteSelectionMode.Multiple"/></term>
        ///  <description>The autocomplete allows more than one item to be selected.</description></item>
        ///  </list>
        /// </summary>
        /// <value>
        /// It accepts the value that is of type <see cref="AutoCompleteSelectionMode"/> and its default value is <see cref="AutoCompleteSelectionMode.Single"/>. 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-4)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete SelectionMode="Multiple"/>
        /// ]]></code>
        /// 
        /// # [C#](#tab/tabid-5)
        /// <code><![CDATA[
        /// autoComplete.SelectionMode = AutoCompleteSelectionMode.Multiple;
        /// ]]></code>
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_2.png)
        /// </example>
        public AutoCompleteSelectionMode SelectionMode
        {
            get { return (AutoCompleteSelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="FilterBehaviorProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The filter behavior is used to filter the drop-down item based on the entered text. 
        /// </para>
        /// <para>
        /// You can set this in code using the <see cref="FilterBehavior"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-12)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete FilterBehavior="{Binding}"/>  
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty FilterBehaviorProperty =
           DependencyProperty.Register("FilterBehavior", typeof(IAutoCompleteFilterBehavior), typeof(SfAutoComplete), new PropertyMetadata(default(IAutoCompleteFilterBehavior)));

        /// <summary>
        /// Gets or sets a behavior that allows you to filter and return the matching items to the autocomplete.
        /// </summary>
        /// <value>
        /// It accepts value of type <see cref="IAutoCompleteFilterBehavior"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// The drop down list built in <see cref="SearchBehavior"/> will be used when <see cref="FilterBehavior"/> is <see langword="null" />.
        /// </para>
        /// </remarks>
        /// <seealso cref="IAutoCompleteFilterBehavior"/>
        /// <example>
        /// # [ViewModel.cs](#tab/tabid-6)
        /// <code><![CDATA[
        /// using System;
        /// using System.Collections.Generic;
        /// using System.ComponentModel;
        /// using System.Linq;
        /// using System.Text;
        /// using Syncfusion.UI.Xaml.Editors;
        /// using System.Threading.Tasks;
        /// 
        /// namespace AutoCompleteUWPDemo
        /// {
        ///     public class AutoCompleteViewModel
        ///     {
        ///         public List<Object> Cities { get; set; }
        ///         public CustomFilterBehavior FilterBehavior { get; set; }
        ///         public AutoCompleteViewModel()
        ///         {
        ///             Cities = new List<Object>();
        ///             Cities.Add(new City { Name = "Bangalore" });
        ///             Cities.Add(new City { Name = "Bhopal" });
        ///             Cities.Add(new City { Name = "Chennai" });
        ///             Cities.Add(new City { Name = "Cochin" });
        ///             Cities.Add(new City { Name = "Jammu" });
        ///             Cities.Add(new City { Name = "Jaipur" });
        ///             Cities.Add(new City { Name = "Kohima" });
        ///             Cities.Add(new City { Name = "Kolkata" });
        ///             Cities.Add(new City { Name = "Lanka" });
        ///             Cities.Add(new City { Name = "Ludhiana" });
        /// 
        ///             FilterBehavior=new CustomFilterBehavior(Cities);
        ///         }
        /// 
        ///          public class CustomFilterBehavior : IAutoCompleteFilterBehavior
        ///          {
        ///             IList<object> itemSource;
        /// 
        ///             public CustomFilterBehavior(IList<object> itemSuorce)
        ///             {
        ///                 this.itemSource = itemSuorce;
        ///             }
        ///             public async Task<object> GetMatchingItemsAsync(SfAutoComplete sender, AutoCompleteFilterInfo filterInfo)
        ///             {
        ///                 return await Task.FromResult(
        ///                      itemSource.Where(
        ///                                 (item) =>
        ///                                 {
        ///                                     if (item !=  null && item.ToString() != null)
        ///                                     {
        ///                                         return (item as City).Name.StartsWith(filterInfo.Text, StringComparison.CurrentCultureIgnoreCase);
        ///                                     }
        ///                                     else
        ///                                     return false;
        ///                                 }));
        ///             }
        ///         }
        ///     }
        /// 
        ///     public class City
        ///     {
        ///         public object Name { get; set; } = string.Empty;
        ///     }
        /// }
        /// ]]></code>
        /// 
        /// # [Xaml](#tab/tabid-7)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete ItemsSource="{Binding}"
        ///                            DisplayMemberPath="Name"
        ///                            FilterBehavior="{Binding FilterBehavior}"/>
        /// ]]></code>
        /// 
        /// # [MainPage.xaml.cs](#tab/tabid-8)
        /// <code><![CDATA[
        /// public sealed partial class MainPage : Page
        /// {
        ///     public MainPage()
        ///     {
        ///         this.InitializeComponent();
        ///         DataContext = new AutoCompleteViewModel();
        ///     }
        /// }
        /// ]]></code>
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_3.png)
        /// </example>
        public IAutoCompleteFilterBehavior FilterBehavior
        {
            get { return (IAutoCompleteFilterBehavior)GetValue(FilterBehaviorProperty); }
            set { SetValue(FilterBehaviorProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="SearchBehaviorProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The search behavior is used to notify search behavior properties and methods. 
        /// </para>
        /// <para>
        /// You can set this in code using the <see cref="SearchBehavior"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-13)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete SearchBehavior="{Binding}"/>   
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty SearchBehaviorProperty =
        DependencyProperty.Register("SearchBehavior", typeof(IAutoCompleteSearchBehavior), typeof(SfAutoComplete), new PropertyMetadata(default(IAutoCompleteSearchBehavior)));

        /// <summary>
        /// Gets or sets a behavior that specifies the highlight index in the autocomplete.
        /// </summary>
        /// <value>
        /// It accepts value of type <see cref="IAutoCompleteSearchBehavior"/>.
        /// </value>
        /// <seealso cref="IAutoCompleteSearchBehavior"/>
        /// <example>
        /// # [ViewModel.cs](#tab/tabid-9)
        /// <code><![CDATA[
        /// using System;
        /// using System.Collections.Generic;
        /// using System.ComponentModel;
        /// using System.Linq;
        /// using System.Text;
        /// using Syncfusion.UI.Xaml.Editors;
        /// using System.Threading.Tasks;
        /// 
        /// namespace AutoCompleteUWPDemo
        /// {
        ///     public class AutoCompleteViewModel
        ///     {
        ///         public List<Object> Cities { get; set; }
        ///         public CustomSearchBehavior SearchBehavior { get; set; }
        ///         public AutoCompleteViewModel()
        ///         {
        ///             Cities = new List<Object>();
        ///             Cities.Add(new City { Name = "Bangalore" });
        ///             Cities.Add(new City { Name = "Bhopal" });
        ///             Cities.Add(new City { Name = "Chennai" });
        ///             Cities.Add(new City { Name = "Cochin" });
        ///             Cities.Add(new City { Name = "Jammu" });
        ///             Cities.Add(new City { Name = "Jaipur" });
        ///             Cities.Add(new City { Name = "Kohima" });
        ///             Cities.Add(new City { Name = "Kolkata" });
        ///             Cities.Add(new City { Name = "Lanka" });
        ///             Cities.Add(new City { Name = "Ludhiana" });
        /// 
        ///             SearchBehavior=new CustomSearchBehavior();
        ///         }
        /// 
        ///         public class CustomSearchBehavior : IAutoCompleteSearchBehavior
        ///         {
        ///             public int GetHighlightIndex(SfAutoComplete sender, AutoCompleteSearchInfo searchInfo)
        ///             {
        ///                 var highlightIndex = 0;
        ///                 if (sender.IsKeyboardFocusWithInControl())
        ///                 {
        ///                     Popup PART_PopupHost = sender.Descendants().OfType<Popup>().FirstOrDefault();
        /// 
        ///                     if (PART_PopupHost != null)
        ///                     {
        ///                         ListView PART_DropDownListHost = PART_PopupHost.Descendants().OfType<ListView>().FirstOrDefault();
        /// 
        ///                         if (PART_DropDownListHost != null && PART_DropDownListHost.Items != null)
        ///                         {
        ///                             if (sender.SelectedItem != null && (sender.IsDropDownOpen))
        ///                                 highlightIndex = searchInfo.FilteredItems.IndexOf(PART_DropDownListHost.SelectedItem);
        ///                             else if (sender.IsDropDownOpen && highlightIndex + 1 < PART_DropDownListHost.Items.Count)
        ///                             {
        ///                                 if (sender.IsKeyboardFocusWithInControl() && (int)sender.SelectionMode == 0 && sender.FocusState != FocusState.Programmatic)
        ///                                     highlightIndex++;
        ///                             }
        ///                             else
        ///                                 highlightIndex = -1;
        ///                         }
        ///                         else
        ///                             highlightIndex = -1;
        ///                     }
        ///                     else if (sender.IsDropDownOpen)
        ///                     {
        ///                         highlightIndex = -1;
        ///                     }
        ///                 }
        /// 
        ///                 return highlightIndex;
        ///             }
        ///         }
        ///     }
        /// 
        ///     public class City
        ///     {
        ///         public object Name { get; set; } = string.Empty;
        ///     }
        /// }
        /// ]]></code>
        /// 
        /// # [Xaml](#tab/tabid-10)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete ItemsSource="{Binding}"
        ///                            DisplayMemberPath="Name"
        ///                            SearchBehavior="{Binding SearchBehavior}"/>  
        /// ]]></code>
        /// 
        /// # [MainPage.xaml.cs](#tab/tabid-11)
        /// <code><![CDATA[
        /// public sealed partial class MainPage : Page
        /// {
        ///     public MainPage()
        ///     {
        ///         this.InitializeComponent();
        ///         DataContext = new AutoCompleteViewModel();
        ///     }
        /// }
        /// ]]></code>
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_4.png)
        /// </example>
        public IAutoCompleteSearchBehavior SearchBehavior
        {
            get { return (IAutoCompleteSearchBehavior)GetValue(SearchBehaviorProperty); }
            set { SetValue(SearchBehaviorProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ShowClearButtonProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The show clear button is used to enable or disable the clear button visibility. 
        /// </para>
        /// <para>
        /// You can set this in code using the <see cref="ShowClearButton"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-14)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete ShowClearButton="True"/>
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty ShowClearButtonProperty =
         DependencyProperty.Register("ShowClearButton", typeof(bool), typeof(SfAutoComplete), new PropertyMetadata(true, new PropertyChangedCallback(OnShowClearButtonChanged)));

        /// <summary>
        /// Gets or sets a value indicating whether the clear button is to be displayed. Clears the editor when clicked.
        /// If it is <see langword="true"/>, the clear button will be displayed. Otherwise the clear button will not be displayed.
        /// The default value is <see langword="true"/>
        /// </summary>
        /// <value>
        /// It accepts value of type <see langword="bool"/> and its default value is <see langword="true"/>. 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-7)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete ShowClearButton="True"/>
        /// ]]></code>
        /// 
        /// # [C#](#tab/tabid-8)
        /// <code><![CDATA[
        /// autoComplete.ShowClearButton = true;
        /// ]]></code>
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_5.png)
        /// </example>
        public bool ShowClearButton
        {
            get { return (bool)GetValue(ShowClearButtonProperty); }
            set { SetValue(ShowClearButtonProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="TextHighlightModeProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The TextHighlightMode property is used to indicate whether the searched text has to be highlighted in the dropdown based
        ///  on the search performed.
        /// </para>
        /// <para>The default value of <see cref="TextHighlightMode"/> property is <see cref="AutoCompleteTextHighlightMode.None"/></para>
        /// <para>
        /// You can set this in code using the <see cref="TextHighlightMode"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        /// <example>
        ///  # [Xaml](#tab/tabid-16)
        ///  <code><![CDATA[
        /// <syncfusion:SfAutoComplete TextHighlightMode="Custom"/>   
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty TextHighlightModeProperty =
            DependencyProperty.Register("TextHighlightMode", typeof(AutoCompleteTextHighlightMode), typeof(SfAutoComplete), new PropertyMetadata(AutoCompleteTextHighlightMode.None));

        /// <summary>
        /// Gets or sets a value that indicates whether the search string should be highlighted in the dropdown, when the user enters text in autocomplete.
        /// Default value is <see cref="AutoCompleteTextHighlightMode.None"/>.
        ///  The allowed type are
        ///  <list type="bullet">
        ///  <item><term><see cref="AutoCompleteTextHighlightMode.None"/>Selected item matches the search string in autocomplete.</term>
        ///  <description>Supports user customization option for highlighting the searches text in the drop-down.</description></item>
        ///  <item><term><see cref="AutoCompleteTextHighlightMode.Custom"/></term>
        ///  <description>Highlights the searched text in the dropdown.</description></item>
        ///  </list>
        /// </summary>
        /// <value>
        /// It accepts the value that is of type <see cref="AutoCompleteTextHighlightMode"/> and its default value is <see cref="AutoCompleteTextHighlightMode.None"/>. 
        /// </value>
        ///  <example>
        ///  # [Xaml](#tab/tabid-2)
        ///  <code><![CDATA[
        /// <syncfusion:SfAutoComplete TextHighlightMode="Custom"/> 
        /// ]]></code>
        /// 
        ///  # [C#](#tab/tabid-3)
        ///  <code><![CDATA[
        /// autoComplete.TextHighlightMode = AutoCompleteTextHighlightMode.Custom;
        /// ]]></code>
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_6.png)
        /// </example>
        public AutoCompleteTextHighlightMode TextHighlightMode
        {
            get { return (AutoCompleteTextHighlightMode)GetValue(TextHighlightModeProperty); }
            set { SetValue(TextHighlightModeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="AppendTypeProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// <para>
        /// The AppendType is used to append or suggest text in the textbox and <see cref="SelectionMode"/> property is set to <see cref="AutoCompleteSelectionMode.Single"/> . 
        /// </para>
        /// <para>
        /// You can set this in code using the <see cref="AppendType"/> property or in XAML as shown below.
        /// </para> 
        /// </value>
        ///  <example>
        ///  # [Xaml](#tab/tabid-17)
        ///  <code><![CDATA[
        /// <syncfusion:SfAutoComplete SelectionMode="Single" AppendType="TextOnly"/>  
        /// ]]></code>
        /// </example>
        public static readonly DependencyProperty AppendTypeProperty =
          DependencyProperty.Register("AppendType", typeof(AutoCompleteAutoAppendType), typeof(SfAutoComplete), new PropertyMetadata(AutoCompleteAutoAppendType.TextWithSelection));

        /// <summary>
        /// Gets or sets a value that indicates whether the autocomplete should support text suggestion in different appended types.
        /// Default value is <see cref="AutoCompleteAutoAppendType.TextWithSelection"/>.
        /// The allowed type are
        /// <list type="bullet">
        /// <item><term><see cref="AutoCompleteAutoAppendType.TextWithSelection"/></term>
        /// <description>The autocomplete appends the text and suggest the text when the <see cref="SelectionMode"/> set to <see cref="AutoCompleteSelectionMode.Single"/>.</description>></item>
        /// <item><term><see cref="AutoCompleteAutoAppendType.TextOnly"/></term>
        /// <description>The autocomplete appends the text without suggestion when the <see cref="SelectionMode"/> set to <see cref="AutoCompleteSelectionMode.Single"/>.</description>></item>
        /// </list>
        /// </summary>
        /// <value>
        ///  It accepts the value that is of type <see cref="AutoCompleteAutoAppendType"/> and its default value is <see cref="AutoCompleteAutoAppendType.TextWithSelection"/>. 
        /// </value>
        /// <example>
        /// # [Xaml](#tab/tabid-18)
        /// <code><![CDATA[
        /// <syncfusion:SfAutoComplete SelectionMode="Single" AppendType="TextOnly"/>
        /// ]]></code> 
        /// ***
        /// >![AutoComplete](../Editors-images/Editors_AutoComplete_Intro_7.png)
        /// </example>
        public AutoCompleteAutoAppendType AppendType
        {
            get { return (AutoCompleteAutoAppendType)GetValue(AppendTypeProperty); }
            set { SetValue(AppendTypeProperty, value); }
        }

        /// <summary>
        /// Occurs when the text lose it's focus.
        /// </summary>
        /// <value>
        ///  The <see cref="InputSubmitted"/> event represents the method that called when the editor losses it's focus
        ///  when the text is not a part of the drop down item based on the entered text. 
        /// </value>
        public event EventHandler<AutoCompleteInputSubmittedEventArgs> InputSubmitted;

        /// <summary>
        /// Occurs when the selection collection get changed.
        /// </summary>
        /// <value>
        ///  The <see cref="SelectionChanged"/> event represents the method to be invoked whenever there is a change in selection during single or multiple selection.
        /// </value>
        public event EventHandler<AutoCompleteSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfAutoComplete"/> class.
        /// </summary>
        public SfAutoComplete()
        {
            this.DefaultStyleKey = typeof(SfAutoComplete);
            // Events are hooked and values initialized on Loaded, once the template parts exist.
            this.Loaded += OnLoaded;
        }

        /// <summary>
        /// Create the automation peer
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AutoCompleteAutomationPeer(this);
        }

        /// <inheritdoc/>
        protected override void OnApplyTemplate()
        {
            clearButton = GetTemplateChild(ClearButton) as Button;
            base.OnApplyTemplate();
        }

        /// <inheritdoc/>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            UpdateClearButtonVisibility();
            // Entering the Focused state after base.OnGotFocus keeps the visual state from being
            // left at the base class's choice.
            VisualStateManager.GoToState(this, FocusedState, true);
        }

        /// <inheritdoc/>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            UpdateClearButtonVisibility();
        }

        /// <inheritdoc/>
        protected override void OnPreviewKeyDown(KeyRoutedEventArgs e)
        {
            if (e == null)
                return;

            // The flag is reset for every key. It is set back to true only for keys that fall
            // through to the typing branch.
            IsFiltering = false;

            // Arrow keys are always handled, so only the list highlight moves, not the text caret.
            if (e.Key == VirtualKey.Up || e.Key == VirtualKey.Down)
            {
                HandleArrowKey(e);
                e.Handled = true;
            }
            else if (e.Key == VirtualKey.Home || e.Key == VirtualKey.End)
            {
                if (IsDropDownOpen && DropDownListHost?.Items != null)
                {
                    HandleHomeEndKey(e, DropDownListHost.Items);
                }
                // Home and End are handled only in Single mode. In Multiple mode they still reach
                // the token text box.
                if (SelectionMode == AutoCompleteSelectionMode.Single)
                    e.Handled = true;
            }
            else if (e.Key == VirtualKey.Enter || e.Key == VirtualKey.Tab)
            {
                // Enter and Tab are not marked handled, so Tab still moves focus after the entry
                // is committed.
                HandleEnterKey(true);
            }
            else if (e.Key == VirtualKey.Escape)
            {
                HandleEscapeKey();
            }
            else
            {
                // Backspace makes the suggestion overlay visible again, because arrow-key
                // navigation collapses it.
                if (e.Key == VirtualKey.Back)
                {
                    if (multiSelectionSuggestionTextBlock != null && SelectionMode == AutoCompleteSelectionMode.Multiple)
                        multiSelectionSuggestionTextBlock.Visibility = Visibility.Visible;
                    else if (singleSelectionSuggestionTextBlock != null)
                        singleSelectionSuggestionTextBlock.Visibility = Visibility.Visible;
                }
                IsFiltering = true;
            }
        }

        /// <inheritdoc/>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            if (e == null)
                return;

            // In Multiple mode with the drop-down closed, a click anywhere on the control moves
            // focus into the token container.
            if (SelectionMode == AutoCompleteSelectionMode.Multiple && !IsDropDownOpen)
            {
                this.TokenContainerFocus(FocusState.Pointer);
                e.Handled = true;
            }

            base.OnPointerReleased(e);
        }

        /// <inheritdoc/>
        public override void Dispose()
        {
            base.Dispose();
            UnhookEvents();
            this.Loaded -= OnLoaded;

            // The callback is unregistered here as well as in UnhookEvents, using the token stored
            // in HookEvents.
            this.UnregisterPropertyChangedCallback(TextProperty, textProperty);

            // This drops the subscription made in ItemsSourceChanged, so the source no longer
            // holds a reference to this control.
            if (ItemsSource != null && ItemsSource as INotifyCollectionChanged != null)
            {
                var collectionChanged = ItemsSource as INotifyCollectionChanged;
                collectionChanged.CollectionChanged -= OnItemsSourceCollectionChanged;
            }

            SelectionChanged = null;
            InputSubmitted = null;
            SearchBehavior = null;
            clearButton = null;
            ItemsSourceList = null;
            // The built-in behavior is disposed and nulled, which also stops UpdateHighlightedItem
            // from filtering.
            if (filterBehavior != null)
            {
                filterBehavior.Dispose();
                filterBehavior = null;
            }
            if (FilterBehavior != null)
            {
                // A user FilterBehavior is disposed only when it is an AutoCompleteFilterBehavior.
                // The property is cleared either way.
                var filterBehavior = FilterBehavior as AutoCompleteFilterBehavior;
                if(filterBehavior != null) 
                {
                    filterBehavior.Dispose();
                }
                FilterBehavior = null; 
            }
        }

        /// <inheritdoc/>
        internal override void HookEvents()
        {
            base.HookEvents();

            if (DropdownPopup != null)
            {
                DropdownPopup.Opened += OnPopupOpened;
                DropdownPopup.Closed += OnPopupClosed;
            }

            if (DropdownPopupGrid != null)
            {
                // The handler is added with handledEventsToo set to true. Pointer releases on
                // items inside the popup therefore still reach it after the list marks them
                // handled.
                DropdownPopupGrid.AddHandler(PointerReleasedEvent, new PointerEventHandler(OnPopupGridPointerReleased), true);
            }

            if (clearButton != null)
            {
                clearButton.Click += OnClearbuttonClick;
            }
            // The returned token is kept so the same callback can be unregistered in UnhookEvents
            // and Dispose.
            textProperty = this.RegisterPropertyChangedCallback(TextProperty, OnTextChanged);
        }

        /// <inheritdoc/>
        internal override void InitializeValues()
        {
            base.InitializeValues();
            // While assigning the addedItems to TokenContainer,the addedItems will be added as Selected Item ,not as Token Item, so need to convert to Token Item.
            if (SelectionMode == AutoCompleteSelectionMode.Multiple && 
                SelectedItems != null && SelectedItems.Any() && TokenContainer != null && !TokenContainer.Items.Any())
            {
                // One SelectionChanged is raised per preset item, each with a single added item,
                // so tokens are built from SelectedItems. The empty-TokenContainer condition keeps
                // a repeated Loaded from adding the same tokens twice.
                foreach (var item in SelectedItems)
                {
                    List<object> addedItems = new List<object>();
                    addedItems.Add(item);
                    // A new empty list is passed for the removed items, so the early-return check
                    // in InvokeSelectionChangedEvent sees no nulls.
                    this.InvokeSelectionChangedEvent(new List<object>(), addedItems);
                }
            }
           
            UpdateSelectionBoxUIElementVisibility();
        }

        /// <inheritdoc/>
        internal override void UnhookEvents()
        {
            base.UnhookEvents();

            if (DropdownPopup != null)
            {
                DropdownPopup.Opened -= OnPopupOpened;
                DropdownPopup.Closed -= OnPopupClosed;
            }

            if (DropdownPopupGrid != null)
            {
                // A new delegate instance removes the earlier one, because delegates compare equal
                // by target and method.
                DropdownPopupGrid.RemoveHandler(PointerReleasedEvent, new PointerEventHandler(OnPopupGridPointerReleased));
            }

            if (this.clearButton != null)
            {
                clearButton.Click -= OnClearbuttonClick;
            }

            this.UnregisterPropertyChangedCallback(TextProperty, textProperty);
        }

        /// <inheritdoc/>
        internal override void InvokeSelectionChangedEvent(List<object> removedItems, List<object> addedItems)
        {
            // Nothing is raised when both lists are null, or when both are empty.
            if ((addedItems == null && removedItems == null) || (addedItems != null && !addedItems.Any() && !removedItems.Any()))
                return;

            // Tokens are updated before handlers run, so SelectionChanged subscribers already see
            // the new token set.
            UpdateTokenContainerSourceOnSelectedItemsChanged(removedItems, addedItems);

            if (SelectionChanged != null)
                SelectionChanged(this, new AutoCompleteSelectionChangedEventArgs { RemovedItems = removedItems, AddedItems = addedItems });
        }

        /// <inheritdoc/>
        internal override object[] InvokeInputSubmittedEvent()
        {
            AutoCompleteInputSubmittedEventArgs inputSubmittedEventArgs = null;
            if (InputSubmitted != null)
            {
                inputSubmittedEventArgs = new AutoCompleteInputSubmittedEventArgs
                {
                    Text = Text,
                    Item = null,
                    Handled = false
                };

                InputSubmitted(this, inputSubmittedEventArgs);
            }

            // Returns null when no handler is attached. Otherwise it returns [Handled, Item] as
            // set by the handlers, with Item null unless a handler assigns it.
            return inputSubmittedEventArgs != null ? new object[] { inputSubmittedEventArgs.Handled, inputSubmittedEventArgs.Item } : null;
        }

        /// <inheritdoc/>
        internal override void UpdateSelectedItemText()
        {
            UpdateEditTextFromSelectedItem();
            UpdateClearButtonVisibility();
        }

        internal override TokenItem GetTokenItem(object item)
        {
            // Content holds the display text, while DataContext keeps the data item so a token can
            // be traced back to it.
            AutoCompleteTokenItem newItem = new AutoCompleteTokenItem
            {
                Content = GetMemberValue(item),
                DataContext = item
            };
            return newItem;
        }

        internal override string SearchMode
        {
            // Maps the public enum onto the base class's StartsWith and Contains search modes.
            get { return TextSearchMode == AutoCompleteTextSearchMode.StartsWith ? StartsWith : Contains; }
        }

        internal override object DropDownHighlightItem
        {
            // In this control the list's SelectedItem is the keyboard highlight, not the committed
            // selection.
            get { return DropDownListHost?.SelectedItem; }
        }

        internal override bool IsSingleSelectionMode
        {
            get { return SelectionMode == AutoCompleteSelectionMode.Single; }
        }

        internal override bool IsEditableMode
        {
            // Always editable and always token-capable. Single or Multiple mode decides which box
            // is visible.
            get { return true; }
        }

        internal override bool IsTokenMode
        {
            get { return true; }
        }

        internal override bool IsTextWithSelectionAppendMode
        {
            get { return AppendType == AutoCompleteAutoAppendType.TextWithSelection; }
        }

        internal override bool CanAcceptNullValue
        {
            get { return true; }
        }

        internal override void UpdateSelectionOnItemPointerClick(ListViewItem item)
        {
            // To raise the invoke event once item is selected and it is not updated in the selectedItems.
            if (SelectedItems != null && SelectionMode == AutoCompleteSelectionMode.Multiple && !SelectedItems.Contains(item.Content))
            {
                // In Multiple mode a clicked item is added only when it is not already in
                // SelectedItems, so one click never creates a duplicate.
                SelectedItems.Add(item.Content);
                if (!IsKeyboardFocusWithInControl() || SelectionMode == AutoCompleteSelectionMode.Multiple)
                {
                    // The automation peer is looked up and notified only when an automation client
                    // is listening for property changes.
                    if (Microsoft.UI.Xaml.Automation.Peers.AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
                    {
                        AutoCompleteAutomationPeer itemParent = (FrameworkElementAutomationPeer.FromElement(this) as AutoCompleteAutomationPeer);
                        if (itemParent != null)
                        {
                            itemParent.OnClickSelectedItemChangedEvent();
                        }
                    }
                }
            }
            // The base handling always runs, in both selection modes and for items already
            // selected.
            base.UpdateSelectionOnItemPointerClick(item);
        }

        /// <inheritdoc/>
        internal override void OpenDropDown()
        {
            base.OpenDropDown();
            VisualStateManager.GoToState(this, FocusedState, true);
        }

        #region Property Helper Methods

        private static void OnSelectionModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SfAutoComplete autoComplete = sender as SfAutoComplete;
            if (autoComplete != null)
            {
                // Before the template is applied there is no list host, and SelectedItem is left
                // unchanged.
                if (autoComplete.DropDownListHost != null)
                {
                    autoComplete.SelectedItem = null;

                    // When we change the SelectionMode to single, we need to update the Value of the editable textbox
                    //For this, we are raising the ValueChanged event
                    bool IsSelectedItemsNotEmpty = autoComplete.SelectedItems != null && autoComplete.SelectedItems.Any() && autoComplete.SelectionMode == AutoCompleteSelectionMode.Single;
                    // This is true only when switching to Single while several items are still
                    // selected. The value is then updated so the single edit box reflects the
                    // change.
                    if (IsSelectedItemsNotEmpty)
                        autoComplete.UpdateValueOnSelectedItemChanged(null);
                }
                // Called in every case, so the edit box and token container swap visibility when
                // the mode changes.
                autoComplete.UpdateSelectionBoxUIElementVisibility();
            }
        }

        private static void OnShowClearButtonChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SfAutoComplete)sender).UpdateClearButtonVisibility();
        }

        private void OnTextChanged(DependencyObject sender, DependencyProperty dp)
        {
            UpdateClearButtonVisibility();
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // ItemsSourceList is null only after Dispose, so collection events that arrive later
            // are ignored.
            if (ItemsSourceList == null)
                return;

            // Need to update the item sources list when the item sources are changed dynamically
            // while the filterBehavior method is executing.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null && e.NewItems.Count > 0)
                {
                    // The insert goes at the reported index when it falls inside the mirror;
                    // otherwise the item is appended at the end.
                    if (ItemsSourceList.Count > e.NewStartingIndex)
                        ItemsSourceList.Insert(e.NewStartingIndex, e.NewItems[0]);
                    else
                        ItemsSourceList.Add(e.NewItems[0] != null ? e.NewItems[0] : string.Empty);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Removal goes by index when one is reported, and falls back to removing by value
                // when the index is -1.
                if (e.OldStartingIndex != -1)
                    ItemsSourceList.RemoveAt(e.OldStartingIndex);
                else if (e.OldItems != null && e.OldItems.Count > 0)
                    ItemsSourceList.Remove(e.OldItems[0]);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset empties the mirror. It is rebuilt only when ItemsSource itself changes
                // again.
                ItemsSourceList.Clear();
            }
        }

        internal override void ItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            base.ItemsSourceChanged(sender, args);
            object oldItems = args.OldValue is CollectionViewSource ? (args.OldValue as CollectionViewSource).View : args.OldValue;
            if (oldItems != null && oldItems as INotifyCollectionChanged != null)
            {
                var collectionChanged = oldItems as INotifyCollectionChanged;
                collectionChanged.CollectionChanged -= OnItemsSourceCollectionChanged;
            }

            if (ItemsSource != null)
            {
                // A CollectionViewSource is unwrapped to its View, so both the change subscription
                // and the copied items come from the view.
                object items = ItemsSource is CollectionViewSource ? (ItemsSource as CollectionViewSource).View : ItemsSource;
                IEnumerable listSource = Enumerable.Empty<object>();

                if (items != null)
                {
                    var notifyCollection = items as INotifyCollectionChanged;
                    if (notifyCollection != null)
                    {
                        notifyCollection.CollectionChanged += OnItemsSourceCollectionChanged;
                    }

                    // A source that is not IEnumerable gives null here, and the copy below is
                    // skipped.
                    listSource = items as IEnumerable;
                }

                if (ItemsSourceList != null)
                {
                    // The mirror is cleared and refilled from the new source, so it starts as a
                    // snapshot of it.
                    ItemsSourceList.Clear();
                    if (listSource != null)
                    {
                        foreach (var item in listSource)
                        {
                            ItemsSourceList.Add(item);
                        }
                    }
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // This runs before HookEvents and InitializeValues on every Loaded.
            LicenseHelper.ValidateLicense(this.XamlRoot, false);
            this.HookEvents();
            this.InitializeValues();
        }

        private void UpdateTokenContainerVisibility()
        {
            if (TokenContainer == null)
                return;

            TokenContainer.Visibility = SelectionMode == AutoCompleteSelectionMode.Multiple ? Visibility.Visible : Visibility.Collapsed;
            if (TokenContainer.Visibility == Visibility.Visible)
            {
                TokenItem lastTokenItem = null;
                // The container has to end with a token whose editable text box is shown, because
                // typing in Multiple mode goes there.
                if (TokenContainer.Items.Count > 0)
                {
                    lastTokenItem = TokenContainer.Items[TokenContainer.Items.Count - 1] as TokenItem;
                }

                // A new editable token is appended only when the last token is missing or not
                // editable, so repeated calls add at most one.
                if (lastTokenItem == null || !lastTokenItem.ShowEditableTextBox)
                {
                    var tokenItem = new AutoCompleteTokenItem();
                    tokenItem.ShowEditableTextBox = true;
                    CreateTokenItem(tokenItem, true);
                }
            }
        }

        private void UpdateEditTextBoxVisibility()
        {
            if (EditTextBox != null)
                EditTextBox.Visibility = SelectionMode == AutoCompleteSelectionMode.Single ? Visibility.Visible : Visibility.Collapsed;
        }

        private void UpdateSelectionBoxUIElementVisibility()
        {
            // Visibility is switched before the selected-item text is refreshed, so the text goes
            // to the box that is now shown.
            UpdateEditTextBoxVisibility();
            UpdateTokenContainerVisibility();
            UpdateSelectedItemText();
        }

        internal string GetValueBasedOnSelectedItem()
        {
            // In Multiple mode the value is the selected items' text joined with ",".
            return SelectionMode == AutoCompleteSelectionMode.Single ? GetMemberValue(SelectedItem) : GetSelectedItemsText(",");
        }

        #endregion

        #region Automation Helper Method
        internal override async void UpdateHighlightedItem(string searchText, string previousSearchText)
        {
            var filterInfo = new AutoCompleteFilterInfo
            {
                Text = searchText
            };

            // The built-in filter behavior is null only after Dispose, so once disposed no
            // filtering runs, even if FilterBehavior is still set.
            if (filterBehavior != null)
            {
                // A user FilterBehavior takes precedence over the built-in one. Both return a
                // task, so the list is updated only after the filter completes.
                Task<object> asyncSource = FilterBehavior == null ? filterBehavior.GetMatchingItemsAsync(this, filterInfo) : FilterBehavior.GetMatchingItemsAsync(this, filterInfo);
                // If no task is returned, the list receives a null ItemsSource and shows no items.
                object filterItems = null;
                if(asyncSource != null)
                {
                    // A faulted or cancelled filter task throws at the await. The method then
                    // returns without touching the list, the presenters or the open state.
                    try
                    {
                        await asyncSource;
                        if(asyncSource.Status == System.Threading.Tasks.TaskStatus.RanToCompletion) 
                        {
                            filterItems = asyncSource.Result;
                        }
                    }
                    catch(Exception) 
                    {
                        return;
                    }
                }

                if (DropDownListHost?.Items != null)
                {
                    // IsFiltering Flag is added to avoid invoking the TextChanged while the DropDownListHost ItemsSource set in UpdateHighlightedItem method,
                    //so that the selectedText and selectedItem of the DropDownListHost will be reset while UpdateHighlightedItem because of the following reasons:
                    //Reason: 1) In inter levels of autocomplete, on setting the DropDownListHost.ItemsSource property while performing the search, the 
                    //IsInternalFocusMovement property is set to true and on hitting tab key to move the focus to next control does not work properly so need to
                    //avoid setting the DropDownListHost.ItemsSource.
                    //2) There is scenario when the result is collapsed by clearing the search text completely, on again entering the search text and then if user presses 
                    //enter key is getting crashed. So as a fix, this scenario is handled by using this IsFiltering property.
                    IsFiltering = true;
                    // Both flags stay set only while ItemsSource is replaced and the open state is
                    // decided. The selection change caused by swapping the source is therefore
                    // marked as internal.
                    IsDropDownSelectionUpdatedInternally = true;
                    // Replacing ItemsSource drops the list's previous selection. The highlight is
                    // restored afterwards by UpdateAppendText.
                    DropDownListHost.ItemsSource = filterItems;
                    // When search text is entered, which having no matching items, need to hidden the drop - down
                    if (dropDownPresenter != null && noResultPresenter != null)
                    {
                        // An empty search text never opens the list. With no matches, the
                        // no-results presenter is shown only if content or a template exists for
                        // it; otherwise the drop-down closes. If either presenter is missing, the
                        // open state is left as it was.
                        if (DropDownListHost.Items.Any() && !string.IsNullOrEmpty(searchText))
                        {
                            dropDownPresenter.Visibility = Visibility.Visible;
                            noResultPresenter.Visibility = Visibility.Collapsed;
                            IsDropDownOpen = true;
                        }
                        else if (!DropDownListHost.Items.Any() && !string.IsNullOrEmpty(searchText) &&
                            (NoResultsFoundContent != null || NoResultsFoundTemplate != null))
                        {
                            dropDownPresenter.Visibility = Visibility.Collapsed;
                            noResultPresenter.Visibility = Visibility.Visible;
                            IsDropDownOpen = true;
                        }
                        else
                        {
                            IsDropDownOpen = false;
                        }
                    }
                    // The flags are cleared before UpdateAppendText, so the highlight it sets is
                    // not marked as internal.
                    IsDropDownSelectionUpdatedInternally = false;
                    IsFiltering = false;

                    // This must run after ItemsSource and IsDropDownOpen are settled, because the
                    // append branch depends on IsDropDownOpen.
                    UpdateAppendText(searchText, DropDownListHost.Items);
                }
            }
        }

        private void UpdateAppendText(string searchText, IList<object> list)
        {
            var searchInfo = new AutoCompleteSearchInfo
            {
                Text = searchText,
                FilteredItems = new ReadOnlyCollection<object>(list)
            };

            // When no SearchBehavior is set, a fresh default behavior is created for each call and
            // supplies the highlight index.
            int highlightIndex = SearchBehavior == null ? new AutoCompleteSearchBehavior().GetHighlightIndex(this, searchInfo) : SearchBehavior.GetHighlightIndex(this, searchInfo);

            if (AppendType == AutoCompleteAutoAppendType.TextWithSelection && IsDropDownOpen && DropDownListHost != null)
            {
                // when we delete the text by backspace or delete key,the first item shouldn't be highlighted.Only while typing text,the first item should be highlighted.
                if (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Back).HasFlag(CoreVirtualKeyStates.Down) ||
                    DateTimeHandler.GetVirtualKeyStates(VirtualKey.Delete).HasFlag(CoreVirtualKeyStates.Down))
                {
                    // While Backspace or Delete is held, the index is forced to -1. That leaves
                    // `item` null, so nothing is appended and the list highlight is cleared.
                    // Deleting characters then does not immediately re-append them.
                    highlightIndex = -1;
                }

                object item = null;
                // The index may come from a user SearchBehavior, so it is range-checked against
                // the filtered list before use. Anything out of range is treated as no highlight.
                if (highlightIndex >= 0 && highlightIndex < list.Count)
                {
                    item = list[highlightIndex];
                    // Text is appended only in StartsWith mode, because the appended part has to
                    // continue the typed prefix. In Contains mode the match may sit in the middle
                    // of the item text.
                    if (TextSearchMode == AutoCompleteTextSearchMode.StartsWith)
                    {
                        AppendSuggestedText(item, searchText);
                    }
                }
                // This is assigned even when `item` is null, so a highlight from an earlier search
                // never survives a search with no valid index.
                DropDownListHost.SelectedItem = item;
                DropDownListHost.ScrollIntoView(item);
            }
            else
            {
                var uIElement = IsSingleSelectionMode ? singleSelectionSuggestionTextBlock : multiSelectionSuggestionTextBlock;

                // This branch runs for TextOnly append mode, or when the drop-down is closed. Here
                // the highlighted item is shown through the suggestion overlay rather than by
                // writing into the text box.
                if (DropDownListHost != null && highlightIndex >= 0 && highlightIndex < list.Count)
                {
                    object filterItem = list[highlightIndex];
                    // Get the match from the DropDownListHost.Items if the list item add or remove happens to align the suggestion text with entered text.
                    var matchingItemPath = string.IsNullOrEmpty(TextMemberPath) ? DisplayMemberPath : TextMemberPath;
                    // The match text comes from TextMemberPath if set, otherwise from
                    // DisplayMemberPath. A null item gives an empty string, which only starts with
                    // an empty search text.
                    var filterText = filterItem != null ? GetStringFromMemberPath(filterItem, matchingItemPath) : string.Empty;

                    object matchingItem = list[highlightIndex];
                    // set the selected item based on the search string.
                    if (filterText.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // In StartsWith mode the overlay takes the item's full text. The typed
                        // prefix of it is masked later by the transparent Run.
                        if (TextSearchMode == AutoCompleteTextSearchMode.StartsWith && (uIElement != null))
                        {
                            // while suggesting the suggestion text provided for start with mode.
                            //so while suggesting the suggestion text, need to append the text without providing the hyphen as started with mode does.
                            uIElement.Text = GetMemberValue(filterText);
                        }
                        DropDownListHost.SelectedItem = matchingItem;
                        DropDownListHost.ScrollIntoView(matchingItem);
                    }
                    else
                    {
                        // The item is still highlighted when its text does not start with the
                        // search text (Contains mode or a custom index). The overlay is emptied
                        // and the method returns, because a prefix overlay cannot line up with a
                        // mid-string match.
                        DropDownListHost.SelectedItem = matchingItem;
                        DropDownListHost.ScrollIntoView(matchingItem);
                        // text string value is assigned to TextBox.Text,before string comparison we need to check the string value with empty value for avoiding the crash.
                        if (uIElement != null)
                        {
                            uIElement.Text = string.Empty;
                        }
                        return;
                    }
                }

                if (uIElement != null)
                {
                    // The overlay is only rebuilt while the drop-down is open with at least one
                    // item. Otherwise its text is cleared.
                    if (IsDropDownOpen && DropDownListHost?.Items != null && DropDownListHost.Items.Any())
                    {
                        var suggestionText = uIElement.Text;
                        // In right-to-left layout the overlay is hidden. The code below still
                        // updates its text.
                        if (FlowDirection == FlowDirection.RightToLeft)
                        {
                            uIElement.Visibility = Visibility.Collapsed;
                        }
                        // An empty `enteredText` clears the overlay and stops here, so no leftover
                        // suggestion stays visible over an empty box.
                        if (enteredText == string.Empty)
                        {
                            uIElement.Text = string.Empty;
                            return;
                        }
                        // If the typed text is longer than the current suggestion, there is
                        // nothing left to suggest. Returning here also keeps the Substring(0,
                        // enteredText.Length) calls below within range.
                        if (enteredText != null && uIElement.Text != null && enteredText.Length > uIElement.Text.Length)
                        {
                            return;
                        }
                        // Substring needs suggestionText to be at least as long as enteredText.
                        // The length check above guarantees this whenever the TextBlock text is
                        // not null.
                        if (enteredText != null && suggestionText != null && enteredText.Equals(suggestionText.Substring(0, enteredText.Length), StringComparison.CurrentCultureIgnoreCase))
                        {
                            // This keeps the suggestion's tail but replaces its prefix with the
                            // user's own casing. For example, entered "ba" and suggestion
                            // "Bangalore" give "ngalore" after Remove and then "bangalore" after
                            // Insert. The transparent prefix Run then matches the typed text
                            // character for character.
                            suggestionText = suggestionText.Remove(0, enteredText.Length).Insert(0, enteredText);

                            // This only runs while Backspace or Delete is physically held down. In
                            // that case the tail is rebuilt from the highlighted item's own text
                            // rather than from the old suggestion.
                            if (((DropDownListHost?.Items != null) && highlightIndex >= 0 && ((DateTimeHandler.GetVirtualKeyStates(VirtualKey.Back).HasFlag(CoreVirtualKeyStates.Down) ||
                                DateTimeHandler.GetVirtualKeyStates(VirtualKey.Delete).HasFlag(CoreVirtualKeyStates.Down)))))
                            {
                                object selectedItem = DropDownListHost.Items[highlightIndex];
                                var selectedItemPath = string.IsNullOrEmpty(TextMemberPath) ? DisplayMemberPath : TextMemberPath;
                                var selectedText = selectedItem != null ? GetStringFromMemberPath(selectedItem, selectedItemPath) : string.Empty;
                                // When the highlighted item still contains the search text, the
                                // tail is taken from the item. For example, entered "Ch" and item
                                // "Chennai" give the tail "ennai". If the typed text is as long as
                                // the item text, there is no tail, and the overlay is collapsed
                                // instead.
                                if (selectedText.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // if enteredText length is less than selected text length then remove the  selected level element from selected text based on search text found index.
                                    if (enteredText.Length < selectedText.Length)
                                    {
                                        suggestionText = suggestionText.Replace(suggestionText.Substring(enteredText.Length), selectedText.Remove(0, enteredText.Length));
                                    }
                                    else if (enteredText.Length == selectedText.Length)
                                    {
                                        uIElement.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }

                            // The typed prefix goes into a Run with zero alpha, so it is drawn
                            // transparent and takes up the same width as the text already in the
                            // box. Only the remaining tail shows, and it lines up right after the
                            // caret. Without the invisible prefix the tail would start at the left
                            // edge over the typed characters.
                            if (enteredText.Equals(suggestionText.Substring(0, enteredText.Length), StringComparison.CurrentCultureIgnoreCase))
                            {
                                uIElement.Inlines.Clear();
                                uIElement.Inlines.Add(new Run() { Text = suggestionText.Substring(0, enteredText.Length), Foreground = new SolidColorBrush(Color.FromArgb(0, 255, 0, 0)) });
                                uIElement.Inlines.Add(new Run() { Text = suggestionText.Substring(enteredText.Length) });
                            }
                        }
                    }
                    else
                    {
                        uIElement.Text = string.Empty;
                    }
                }
            }
        }

        #endregion

        #region Key Handling Methods

        private void HandleArrowKey(KeyRoutedEventArgs e)
        {
            // Arrow keys do nothing unless the drop-down is open with at least one item.
            if (!IsDropDownOpen || DropDownListHost?.Items == null || !DropDownListHost.Items.Any())
                return;

            // Up stops at index 0 and Down stops at the last index. From -1, Down moves to 0,
            // while Up stays at -1 and changes nothing.
            var selectedIndex = DropDownListHost.SelectedIndex;
            if (e.Key == VirtualKey.Up)
            {
                if (selectedIndex > 0)
                {
                    selectedIndex--;
                }
            }
            else
            {
                if (DropDownListHost.Items != null && selectedIndex < DropDownListHost.Items.Count - 1)
                {
                    selectedIndex++;
                }
            }
            if (selectedIndex >= 0)
            {
                DropDownListHost.SelectedIndex = selectedIndex;
                if (TokenEditTextBox != null && multiSelectionSuggestionTextBlock != null && SelectionMode == AutoCompleteSelectionMode.Multiple)
                {
                    // The box gets the highlighted item's full text, with the caret at its end.
                    // TextWithSelection then selects it all, so typing replaces it.
                    TokenEditTextBox.Text = GetMemberValue(DropDownListHost.SelectedItem);
                    TokenEditTextBox.SelectionStart = GetMemberValue(DropDownListHost.SelectedItem).Length;
                    if(AppendType == AutoCompleteAutoAppendType.TextWithSelection)
                        TokenEditTextBox.SelectAll();
                    // The overlay is hidden because the box now holds the whole item text.
                    multiSelectionSuggestionTextBlock.Visibility = Visibility.Collapsed;
                }
                else if (EditTextBox != null && singleSelectionSuggestionTextBlock != null)
                {
                    EditTextBox.Text = GetMemberValue(DropDownListHost.SelectedItem);
                    EditTextBox.SelectionStart = GetMemberValue(DropDownListHost.SelectedItem).Length;
                    if(AppendType == AutoCompleteAutoAppendType.TextWithSelection)
                        EditTextBox.SelectAll();
                    singleSelectionSuggestionTextBlock.Visibility = Visibility.Collapsed;
                }
            }

            if ((!IsKeyboardFocusWithInControl() || SelectionMode == AutoCompleteSelectionMode.Single ||
                SelectionMode == AutoCompleteSelectionMode.Multiple) && AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                AutoCompleteAutomationPeer itemParent = (FrameworkElementAutomationPeer.FromElement(this) as AutoCompleteAutomationPeer);
                if (itemParent != null)
                {
                    itemParent.RaiseSelectedItemChangedEvent();
                }
            }
        }

        #endregion

        #region Event Handling Methods

        private void OnPopupOpened(object sender, object e)
        {
            // Focus cannot be requested with FocusState.Unfocused, so an unfocused control asks
            // for Programmatic focus instead.
            FocusState focusState = FocusState == FocusState.Unfocused ? FocusState.Programmatic : FocusState;
            if (SelectionMode == AutoCompleteSelectionMode.Multiple)
                TokenContainerFocus(focusState);
            else
                EditTextBox.Focus(focusState);

            if ((!IsKeyboardFocusWithInControl() || SelectionMode == AutoCompleteSelectionMode.Single ||
                 SelectionMode == AutoCompleteSelectionMode.Multiple) && AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                AutoCompleteAutomationPeer itemParent = (FrameworkElementAutomationPeer.FromElement(this) as AutoCompleteAutomationPeer);
                if (itemParent != null)
                {
                    itemParent.RaiseSuggestionEvent();
                }
            }
        }

        private void OnPopupGridPointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // do not handle it if e.OrignalSource is null.
            if (e != null && e.OriginalSource != null && e.OriginalSource is DependencyObject)
            {
                // The click source is walked up to the SfAutoCompleteItem that contains it. Clicks
                // outside an item find nothing and are ignored.
                var item = (VisualTree.FindAscendant(e.OriginalSource as DependencyObject, typeof(SfAutoCompleteItem))) as SfAutoCompleteItem;

                // When the drop-down item is clicked, the RingItem is obtained the FocusState property as unfocused
                if (item != null && item.FocusState != FocusState.Unfocused)
                    UpdateSelectionOnItemPointerClick(item);
            }
        }

        private void OnPopupClosed(object sender, object e)
        {
            // While closing the dropdown due to the scenario, the VisualState will be changed to normal only when the keyboard is
            //not in focus.
            if(!IsKeyboardFocusWithInControl())
                VisualStateManager.GoToState(this, NormalState, true);

            // Closing the popup empties the overlay of the active mode, so no stale suggestion
            // remains.
            TextBlock textBlock = IsSingleSelectionMode ? singleSelectionSuggestionTextBlock : multiSelectionSuggestionTextBlock;
            if (textBlock != null)
                textBlock.Text = string.Empty;
        }

        private void OnClearbuttonClick(object sender, RoutedEventArgs e)
        {
            // IsFiltering stays true while the text and selection are cleared, and is reset after
            // the clear button's visibility is updated.
            IsFiltering = true;
            if (this.IsSingleSelectionMode && EditTextBox != null)
            {
                EditTextBox.Text = string.Empty;
                EditTextBox.Focus(FocusState.Pointer);
            }
            else if (TokenEditTextBox != null && SelectedItems != null)
            {
                // In Multiple mode clearing removes every selected item as well as the partly
                // typed token text.
                SelectedItems.Clear();
                TokenEditTextBox.Text = string.Empty;
                this.TokenContainerFocus(FocusState.Pointer);
            }

            UpdateClearButtonVisibility();
            IsFiltering = false;
        }

        private void UpdateClearButtonVisibility()
        {
            if (clearButton == null)
                return;

            /// The clear button in EditableComboBox wasn't cleared completely if it loses focus when the text isn't equal to any item in ComboBox.
            ///This bug in EditableComboBox leads to breaking change in autocomplete when clear button is clicked -
            ///the text exists in the edit textbox after clearing the edit textbox.
            bool visibility = ShowClearButton && IsKeyboardFocusWithInControl() &&
                ((IsSingleSelectionMode && !string.IsNullOrEmpty(EditTextBox?.Text)) ||
                (!IsSingleSelectionMode && IsTokenMode && ((TokenEditTextBox != null && !string.IsNullOrEmpty(TokenEditTextBox.Text)) || (SelectedItems != null && SelectedItems.Count > 0))));

            // The button shows only when ShowClearButton is set, focus is inside the control, and
            // there is something to clear. In Single mode that means edit text; in Multiple mode
            // it means token text or at least one selected item.
            clearButton.Visibility = visibility ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion
    }
}
