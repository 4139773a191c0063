/*
 * Lets the user pick a SQL Server authentication method and enter a user name and password, and
 * exposes the choice and the encryption and trust-certificate checkboxes as read-only flags. The
 * control is its own DataContext, so its XAML binds to members such as
 * ServerAuthenticationMethods. Assigning AuthenticationMethod enables or disables the credential
 * boxes to suit the method, while the three events forward the text, password and selection
 * changes of the inner controls to the host.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;

namespace ControlLib
{
    public partial class ServerCredentials : System.Windows.Controls.UserControl
    {
        // Server Authentication method
        public static string WindowsAuthentication = "Windows Authentication";
        public static string SqlAuthentication = "SQL Server Authentication";
        /// <summary>
        /// The Active Directory names are the enum members' names, for example
        /// "ActiveDirectoryIntegrated", so they compare equal only to that exact spelling.
        /// </summary>
        public static string ActiveDirectoryIntegrated = SqlAuthenticationMethod.ActiveDirectoryIntegrated.ToString();
        public static string ActiveDirectoryPassword = SqlAuthenticationMethod.ActiveDirectoryPassword.ToString();
        public static string ActiveDirectoryInteractive = SqlAuthenticationMethod.ActiveDirectoryInteractive.ToString();

        public event EventHandler UserNameTextBoxChange;
        public event EventHandler PasswordTextBoxChange;
        public event EventHandler AuthenticationChange;

        public string Username
        {
            get
            {
                return tbUsername.Text;
            }
            set
            {
                tbUsername.Text = value;
            }
        }

        public string PasswordCrypt
        {
            get
            {
                return tbPassword.Password;
            }
            set
            {
                tbPassword.Password = value;
            }
        }

        /// <summary>
        /// Filled once in the constructor with the five method names, Windows first.
        /// </summary>
        public List<string> ServerAuthenticationMethods { get; }

        // holds Authentication Method
        private string authenticationMethod;
        /// <summary>
        /// A null or empty value is stored but leaves every control as it was. Otherwise both
        /// checkboxes are enabled and the credential boxes follow the method: Windows and Active
        /// Directory Integrated disable both, SQL Server and Active Directory Password enable both,
        /// and Active Directory Interactive enables only the user name. Any other string is
        /// replaced by Windows Authentication, so assigning "Kerberos" stores "Windows
        /// Authentication" and disables both boxes.
        /// </summary>
        public string AuthenticationMethod { 
            get => authenticationMethod; 
            set
            {
                authenticationMethod = value;

                if (!string.IsNullOrEmpty(authenticationMethod))
                {
                    this.checkEncryption.SetValue(IsEnabledProperty, true);
                    this.checkTrustServer.SetValue(IsEnabledProperty, true);

                    if (authenticationMethod.Equals(ServerCredentials.WindowsAuthentication))
                    {
                        this.tbUsername.SetValue(IsEnabledProperty, false);
                        this.tbPassword.SetValue(IsEnabledProperty, false);
                    }
                    else if (authenticationMethod.Equals(ServerCredentials.SqlAuthentication))
                    {
                        this.tbUsername.SetValue(IsEnabledProperty, true);
                        this.tbPassword.SetValue(IsEnabledProperty, true);
                    }
                    else if (authenticationMethod.Equals(ServerCredentials.ActiveDirectoryIntegrated))
                    {
                        this.tbUsername.SetValue(IsEnabledProperty, false);
                        this.tbPassword.SetValue(IsEnabledProperty, false);
                    }
                    else if (authenticationMethod.Equals(ServerCredentials.ActiveDirectoryPassword))
                    {
                        this.tbUsername.SetValue(IsEnabledProperty, true);
                        this.tbPassword.SetValue(IsEnabledProperty, true);
                    }
                    else if (authenticationMethod.Equals(ServerCredentials.ActiveDirectoryInteractive))
                    {
                        this.tbUsername.SetValue(IsEnabledProperty, true);
                        this.tbPassword.SetValue(IsEnabledProperty, false);
                    }
                    else //default by windows authentication
                    {
                        authenticationMethod = ServerCredentials.WindowsAuthentication;
                        this.tbUsername.SetValue(IsEnabledProperty, false);
                        this.tbPassword.SetValue(IsEnabledProperty, false);
                    }
                }
            }
        }        

        /// <summary>
        /// Requires AuthenticationMethod to be set first: while it is null the Equals call throws
        /// NullReferenceException.
        /// </summary>
        public bool IsWindowsAuthentication
        {
            get
            {
                if (AuthenticationMethod.Equals(ServerCredentials.WindowsAuthentication))
                {
                    // "this.AuthenticationMethod" is "Windows Authentication";
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True for every method except Windows and SQL Server; since the setter maps unknown
        /// strings to Windows, a non-empty value reaching here is one of the three Active Directory
        /// methods. Like IsWindowsAuthentication it throws while AuthenticationMethod is null.
        /// </summary>
        public bool IsActiveDirectoryAuthentication
        {
            get
            {
                if (AuthenticationMethod.Equals(ServerCredentials.WindowsAuthentication)
                    || AuthenticationMethod.Equals(ServerCredentials.SqlAuthentication))
                {
                    // If this.AuthenticationMethod is either:
                    // SQL Server Authentication:
                    // or
                    // Windows
                    return false;
                    
                }

                // Otherwise it is Active Directory Authentication
                return true;

            }
        }

        /// <summary>
        /// IsChecked is a nullable bool, so an indeterminate checkbox counts as false, the same as
        /// unchecked.
        /// </summary>
        public bool IsEncryptedData
        {
            get
            {
                if (this.checkEncryption.IsChecked == true)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsTrustServerCertificate
        {
            get
            {
                if (this.checkTrustServer.IsChecked == true)
                {
                    return true;
                }

                return false;
            }
        }

        public ServerCredentials()
        {
            InitializeComponent();
            // DataContext is the control itself, so bindings in its XAML resolve against its own
            // properties rather than the host's data.
            this.DataContext = this;
            this.ServerAuthenticationMethods = new List<string>(new string[] {
            ServerCredentials.WindowsAuthentication,
            ServerCredentials.SqlAuthentication,
            ServerCredentials.ActiveDirectoryIntegrated,
            ServerCredentials.ActiveDirectoryPassword,
            ServerCredentials.ActiveDirectoryInteractive
            });

        }

        /// <summary>
        /// These handlers pass no data; a listener reads Username or PasswordCrypt back from the
        /// control.
        /// </summary>
        private void tbUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
            UserNameTextBoxChange?.Invoke(this, new EventArgs());
        }

        private void tbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordTextBoxChange?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Selects whatever item is first in the combo box once it loads; if that changes the
        /// selection, SelectionChanged follows and AuthenticationChange reaches the host during
        /// load.
        /// </summary>
        private void CbAuthentication_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb.Items.Count > 0)
            {
                cb.SelectedItem = cb.Items[0];
            }
        }

        private void CbAuthentication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AuthenticationChange?.Invoke(this, new EventArgs());
        }
    }// class
}
