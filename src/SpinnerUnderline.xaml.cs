/*
 * Underlined variant of the spinner control, with the same logic: an int SpinnerValue kept within
 * SpinnerValueMin..SpinnerValueMax and shown through TheSpinner, whose DataContext is this
 * control. Values are coerced on every set, and an actual change becomes a bubbling
 * SpinnerValueChanged routed event with the old and new values. The two commands add or subtract
 * one and wrap at the bounds. The text box handlers keep only digits, push non-empty text to the
 * binding source on Enter or focus loss, and surface validation state as HasError.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ControlLib.Commands;

namespace ControlLib;

public partial class SpinnerUnderline : UserControl
{
    #region Dependency Properties

    /// <summary>
    /// Default 0. Coercion runs on every set, and the change callback runs only if the clamped
    /// value differs from the previous one.
    /// </summary>
    public static readonly DependencyProperty SpinnerValueProperty =
        DependencyProperty.Register("SpinnerValue", typeof(int), typeof(SpinnerUnderline),
                                    new FrameworkPropertyMetadata(0, OnSpinnerValueChanged, CoerceSpinnerValue));

    /// <summary>
    /// No callbacks here or on Max, so narrowing the range leaves a stored SpinnerValue as it is
    /// until SpinnerValue is set again.
    /// </summary>
    public static readonly DependencyProperty SpinnerValueMinProperty =
        DependencyProperty.Register("SpinnerValueMin", typeof(int), typeof(SpinnerUnderline),
                                    new FrameworkPropertyMetadata(0, null));

    public static readonly DependencyProperty SpinnerValueMaxProperty =
        DependencyProperty.Register("SpinnerValueMax", typeof(int), typeof(SpinnerUnderline),
                                    new FrameworkPropertyMetadata(100, null));

    #endregion Dependency Properties

    #region Routed Events

    public static readonly RoutedEvent SpinnerValueChangedEvent =
        EventManager.RegisterRoutedEvent("SpinnerValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<int>), typeof(SpinnerUnderline));

    #endregion Routed Events

    /// <summary>
    /// Constructor
    /// </summary>
    public SpinnerUnderline()
    {
        InitializeComponent();
        TheSpinner.DataContext = this; // otherwise {Binding Path=SpinnerValue} not work
    }


    #region Public Interface

    /// <summary>
    /// via DependencyProperty
    /// </summary>
    public int SpinnerValue
    {
        get => (int)GetValue(SpinnerValueProperty);
        set => SetValue(SpinnerValueProperty, value);
    }

    private static object CoerceSpinnerValue(DependencyObject obj, object value)
    {
        var spinnerValue        = (int)value;
        var spinnerUnderline = (SpinnerUnderline)obj;
        // Clamps by applying Max first, then Min, so Min wins when Min exceeds Max. With 0..100:
        // 200 gives 100, -3 gives 0, and 7 stays 7.
        return Math.Max(spinnerUnderline.SpinnerValueMin, Math.Min(spinnerUnderline.SpinnerValueMax,     spinnerValue));
    }


    /// <summary>
    /// via DependencyProperty
    /// </summary>
    public int SpinnerValueMin
    {
        get => (int)GetValue(SpinnerValueMinProperty);
        set => SetValue(SpinnerValueMinProperty, value);
    }

    /// <summary>
    /// via DependencyProperty
    /// </summary>
    public int SpinnerValueMax
    {
        get => (int)GetValue(SpinnerValueMaxProperty);
        set => SetValue(SpinnerValueMaxProperty, value);
    }

    /// <summary>
    /// use this command to force the spinner to increase
    /// </summary>
    public ICommand IncreaseLargeCommand => new RelayCommandWith(arg => IncreaseLarge(arg));

    /// <summary>
    /// use this command to force the spinner to decrease
    /// </summary>
    public ICommand DecreaseLargeCommand => new RelayCommandWith(arg => DecreaseLarge(arg));

    #endregion Public Interface

    #region Private Interface

    /// <summary>
    /// Pushes the current value and bounds into TheSpinner on every Loaded event; later bound
    /// changes do not pass through here.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        TheSpinner.Value    = SpinnerValue;
        TheSpinner.Maximum = SpinnerValueMax;
        TheSpinner.Minimum = SpinnerValueMin;
    }

    /// <summary>
    /// large increase function
    /// </summary>
    /// <param name="arg"></param>
    private void IncreaseLarge(object arg)
    {
        // With 0..100, 99 becomes 100, and 100 becomes 101, which exceeds Max and resets to Min,
        // 0.
        var v = SpinnerValue;

        if (v <= SpinnerValueMax)
        {
            ++v;
        }

        if (v > SpinnerValueMax)
        {
            v = SpinnerValueMin;
        }

        // The setter coerces again. With Min equal to Max, the value cannot change, so no event is
        // raised.
        SpinnerValue = v;
    }

    /// <summary>
    /// large decrease function
    /// </summary>
    /// <param name="arg"></param>
    private void DecreaseLarge(object arg)
    {
        // With 0..100, 1 becomes 0, and 0 becomes -1, which drops below Min and resets to Max,
        // 100.
        var v = SpinnerValue;

        if (v >= SpinnerValueMin)
        {
            --v;
        }

        if (v < SpinnerValueMin)
        {
            v = SpinnerValueMax;
        }

        SpinnerValue = v;
    }

    /// <summary>
    /// Static change callback; it wraps the old and new ints in routed event args and calls the
    /// overridable instance method.
    /// </summary>
    private static void OnSpinnerValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
        var spinnerUnderline = (SpinnerUnderline)obj;

        var e = new RoutedPropertyChangedEventArgs<int>((int)args.OldValue, (int)args.NewValue,
            SpinnerValueChangedEvent);

        spinnerUnderline.OnSpinnerValueChanged(e);
    }

    protected virtual void OnSpinnerValueChanged(RoutedPropertyChangedEventArgs<int> args)
    {
        RaiseEvent(args);
    }

    /// <summary>
    /// bubbling routed event;
    /// </summary>
    public event RoutedPropertyChangedEventHandler<int> SpinnerValueChanged
    {
        add => AddHandler(SpinnerValueChangedEvent, value);
        remove => RemoveHandler(SpinnerValueChangedEvent, value);
    }

    /// <summary>
    /// Strips every non-digit, which also removes a minus sign, so negative values cannot be typed.
    /// Setting Text raises TextChanged again; the second pass finds nothing to strip. Setting Text
    /// also moves the caret to the start, so it is put back after the same digit.
    /// </summary>
    private void TbNumericOnly_TextChanged(object sender, TextChangedEventArgs e)
    {
        var tb   = (TextBox)sender;
        var oldS = tb.Text;
        // Keeps the caret after the same digit: for text 4x5|6 with caret 3, the prefix 4x5 has
        // digits 45, so the caret becomes 2.
        var caret = Regex.Replace(oldS.Substring(0, tb.CaretIndex), @"[^0-9]", "").Length;

        var s       = Regex.Replace(oldS, @"[^0-9]", "");
        tb.Text = s;
        tb.CaretIndex = caret;
    }

    private void TbValue_KeyDown(object sender, KeyEventArgs e)
    {
        // On Enter, the text is committed and focus moves to the next element. OriginalSource must
        // be a TextBox, or the cast throws.
        if (e.Key == Key.Return && e.OriginalSource != null)
        {
            var tb = (TextBox)e.OriginalSource;
            if (!string.IsNullOrEmpty(tb.Text))
            {
                // Empty text is skipped, so the source keeps its old value when the box is
                // cleared. Text must be bound, and UpdateSource runs the binding's validation
                // rules.
                tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }

            tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }

    private void TbValue_LostFocus(object sender, RoutedEventArgs e)
    {
        // Commits on focus loss under the same non-empty rule as Enter.
        if (e.OriginalSource != null)
        {
            var ctrl = (TextBox)e.OriginalSource;
            if (!string.IsNullOrEmpty(ctrl.Text))
            {
                ctrl.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }
    }

    /// <summary>
    /// The Error event fires on both added and removed errors, so reading the attached HasError
    /// flag keeps the property current either way.
    /// </summary>
    private void TbValue_Error(object sender, ValidationErrorEventArgs e)
        => HasError = Validation.GetHasError(sender as TextBox);

    /// <summary>
    /// Exposes the inner text box's validation state, so outside code can bind to whether the typed
    /// value is invalid.
    /// </summary>
    public bool HasError
    {
        get => (bool)GetValue(HasErrorProperty);
        set => SetValue(HasErrorProperty, value);
    }

    public static readonly DependencyProperty HasErrorProperty =
        DependencyProperty.Register("HasError", typeof(bool), typeof(SpinnerUnderline),
                                    new FrameworkPropertyMetadata(false));

    #endregion Private Interface
} // class SpinnerUnderline
