/*
 * Shows and edits a database connection's metadata through a view model that raises a
 * property-change notification on every assignment. The control makes a fresh
 * ConnectionMetadataViewModel its DataContext, so callers fill that instance after construction.
 * The grow-by value is the one field carried by hand between the model and the Spinner control,
 * because the spinner holds an int while the model holds a double.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ControlLib
{
    public partial class ConnectionMetadata : System.Windows.Controls.UserControl
    {
        public ConnectionMetadata()
        {
            InitializeComponent();
            // A new, empty view model replaces any inherited DataContext; callers reach it by
            // casting DataContext, as the handlers below do.
            DataContext = new ConnectionMetadataViewModel();
            // The grow-by spinner is joined to the view model: the model's value is shown on load,
            // and every change of the spinner's value is written back.
            Loaded += (sender, e) => tbGrowByValue.SpinnerValue = (int)((ConnectionMetadataViewModel)DataContext).GrowByValue;
            // The cast on load truncates toward zero, and the Loaded assignment to SpinnerValue
            // raises this event too, so the model is written back with the truncated value: a
            // GrowByValue of 10.7 becomes 10 once the control loads.
            tbGrowByValue.PropertyChanged += (sender, e) =>
            {
                // The spinner raises PropertyChanged for its minimum and maximum as well; only
                // value changes are copied.
                if (e.PropertyName == nameof(Spinner.SpinnerValue))
                {
                    ((ConnectionMetadataViewModel)DataContext).GrowByValue = tbGrowByValue.SpinnerValue;
                }
            };
        }
    }

    /// <summary>
    /// Each public setter stores the value, raises PropertyChanged with the property's name and
    /// then calls its own On…Changed hook; there is no equality check, so assigning the same value
    /// notifies again.
    /// </summary>
    public class ConnectionMetadataViewModel : NotifyPropertyChanged
    {
        private string _databaseName;
        private bool _isDefault;
        private double _megaBytesFree;
        private string _growByUom;
        private double _growByValue;
        private double _currentDbSizeMb;
        private long _totalCases;
        private string _serverInfo;
        private string _connectionStirngEnc;
        private string _serverName;
        public ConnectionMetadataViewModel()
        {            
        }

        /// <summary>
        /// Data is a plain auto-property: assigning it raises no notification, and nothing here
        /// copies its contents into the other properties.
        /// </summary>
        public DbMain.DataModel.ConnectionInfo Data { get; set; }
        public string DatabaseName { get => _databaseName; set { _databaseName = value; OnPropertyChanged(nameof(DatabaseName)); OnDatabaseNameChanged(); } }
        private void OnDatabaseNameChanged()
        {
        }
        public bool IsDefault { get => _isDefault; set { _isDefault = value; OnPropertyChanged(nameof(IsDefault)); OnIsDefaultChanged(); } }
        private void OnIsDefaultChanged()
        {
        }
        public double MegaBytesFree { get => _megaBytesFree; set { _megaBytesFree = value; OnPropertyChanged(nameof(MegaBytesFree)); OnMegaBytesFreeChanged(); } }
        private void OnMegaBytesFreeChanged()
        {
        }
        /// <summary>
        /// A static field shared by every instance, holding the three choices offered for
        /// GrowByUom; GrowByUom itself is not checked against it.
        /// </summary>
        public static List<string> GrowByUomList = new List<string> { "%", "KB", "MB" };
        public string GrowByUom { get => _growByUom; set { _growByUom = value; OnPropertyChanged(nameof(GrowByUom)); OnGrowByUomChanged(); } }
        private void OnGrowByUomChanged()
        {
        }
        public double GrowByValue { get => _growByValue; set { _growByValue = value; OnPropertyChanged(nameof(GrowByValue)); OnGrowByValueChanged(); } }
        private void OnGrowByValueChanged()
        {
        }
        public double CurrentDbSizeMb { get => _currentDbSizeMb; set { _currentDbSizeMb = value; OnPropertyChanged(nameof(CurrentDbSizeMb)); OnCurrentDbSizeMbChanged(); } }
        private void OnCurrentDbSizeMbChanged()
        {
        }
        public long TotalCases { get => _totalCases; set { _totalCases = value; OnPropertyChanged(nameof(TotalCases)); OnTotalCasesChanged(); } }
        private void OnTotalCasesChanged()
        {
        }
        public string ServerInfo { get => _serverInfo; set { _serverInfo = value; OnPropertyChanged(nameof(ServerInfo)); OnServerInfoChanged(); } }
        private void OnServerInfoChanged()
        {
        }
        public string ConnectionStirngEnc { get => _connectionStirngEnc; set { _connectionStirngEnc = value; OnPropertyChanged(nameof(ConnectionStirngEnc)); OnConnectionStirngEncChanged(); } }
        private void OnConnectionStirngEncChanged()
        {
        }
        public string ServerName { get => _serverName; set { _serverName = value; OnPropertyChanged(nameof(ServerName)); OnServerNameChanged(); } }
        private void OnServerNameChanged()
        {
        }
    }
}
