/*
 * A UserControl wrapping an inner control named TheSpinner that holds an int value with a minimum
 * and maximum, raising PropertyChanged on every assignment, even of an unchanged value. The three
 * properties are copied into TheSpinner when the control loads, and text changes in the TextBox
 * wired to TbValue_TextChanged are parsed back into SpinnerValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace ControlLib
{
    public partial class Spinner : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private int _spinnerValue;
        public int SpinnerValue
        {
            get { return _spinnerValue; }
            set
            {
                _spinnerValue = value;
                OnPropertyChanged("SpinnerValue");
            }
        }

        private int _spinnerValueMin;
        public int SpinnerValueMin
        {
            get { return _spinnerValueMin; }
            set
            {
                _spinnerValueMin = value;
                OnPropertyChanged("SpinnerValueMin");
            }
        }

        private int _spinnerValueMax;
        public int SpinnerValueMax
        {
            get { return _spinnerValueMax; }
            set
            {
                _spinnerValueMax = value;
                OnPropertyChanged("SpinnerValueMax");
            }
        }

        public Spinner()
        {
            InitializeComponent();
            TheSpinner.DataContext = this;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TheSpinner.Value = SpinnerValue;
            TheSpinner.Maximum = SpinnerValueMax;
            TheSpinner.Minimum = SpinnerValueMin;
        }

        private void TbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Text that isn't an int, such as "", "12a" or the overflowing "99999999999", resets
            // both to 0; writing "0" re-enters this handler once, which parses and sets 0 again.
            // Parsed values aren't clamped to the minimum or maximum here, so "-5" is stored.
            int value = 0;
            if (int.TryParse(tb.Text, out value))
            {
                SpinnerValue = value;
            }
            else
            {
                SpinnerValue = 0;
                tb.Text = "0";
            }
        }
    }
}
