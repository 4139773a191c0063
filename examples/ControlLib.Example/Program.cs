/*
 * Builds a demo window that stacks each ControlLib control in a StackPanel and runs a WPF
 * application on it. Change events from the credentials control and SpinnerEx retitle the window,
 * the metadata control's view model is filled through its DataContext, and a TextBox checks its
 * own text with a range rule.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ControlLib.Example
{
    /// <summary>
    /// A window that hosts each control of ControlLib as a program would.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs the UI thread to be a single-threaded apartment, so creating the Window
        /// without this attribute throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var window = new Window { Title = "ControlLib example", Width = 420, SizeToContent = SizeToContent.Height };
            var panel = new StackPanel { Margin = new Thickness(8) };

            var credentials = new ServerCredentials();
            var spinnerEx = new SpinnerEx { SpinnerValueMin = 1, SpinnerValueMax = 10, SpinnerValue = 5 };
            // One local handler serves both events, and the title shows the sender's runtime type,
            // for example "SpinnerEx changed".
            void ShowChange(object sender, EventArgs e) => window.Title = sender.GetType().Name + " changed";
            credentials.AuthenticationChange += ShowChange;
            spinnerEx.SpinnerValueChanged += ShowChange;

            var metadata = new ConnectionMetadata();
            var model = (ConnectionMetadataViewModel)metadata.DataContext;
            model.DatabaseName = "Sales";
            model.IsDefault = true;
            model.MegaBytesFree = 512.25;
            model.ServerName = "localhost";
            model.TotalCases = 1200;
            model.CurrentDbSizeMb = 1234.5;
            model.GrowByValue = 10;
            model.GrowByUom = "MB";

            var rangeBox = new TextBox();
            // Binds Text to the box's own Tag, so each keystroke pushes the text into Tag and runs
            // the ValueRange rule (1 to 99) on it.
            var rangeBinding = new Binding(nameof(TextBox.Tag)) { RelativeSource = RelativeSource.Self, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            rangeBinding.ValidationRules.Add(new ValueRange { Min = 1, Max = 99 });
            rangeBox.SetBinding(TextBox.TextProperty, rangeBinding);

            panel.Children.Add(credentials);
            panel.Children.Add(new ServerCredentialsEx());
            panel.Children.Add(new Spinner { SpinnerValueMax = 20 });
            panel.Children.Add(spinnerEx);
            panel.Children.Add(new SpinnerUnderline { SpinnerValueMin = 0, SpinnerValueMax = 50 });
            panel.Children.Add(metadata);
            panel.Children.Add(rangeBox);
            window.Content = panel;

            // Run blocks until the window closes.
            new Application().Run(window);
        }
    }
}
